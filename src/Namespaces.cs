// Namespaces that files name in a using directive and that hold nothing the game calls.

namespace Game
{
}

namespace Layout.Elements
{
}

namespace Attributes
{
}

namespace Ads
{
}

namespace DeJSON.Extensions
{
}

namespace Amazon.Device.Iap
{
}
