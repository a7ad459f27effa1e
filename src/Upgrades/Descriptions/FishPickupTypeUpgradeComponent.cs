using System.Xml;

namespace Upgrades.Descriptions
{
	/// <summary>
	/// Lets a kind of fish appear, with its chance in percent, once the run has gone the distance.
	/// </summary>
	public class FishPickupTypeUpgradeComponent : UpgradeComponent
	{
		public int fishPickupDescriptionId;
		public float chancePercent;
		public float distance;

		private FishPickupDescription _fishPickupDescription;

		/// <summary>
		/// The registered fish description, looked up on first use.
		/// </summary>
		public FishPickupDescription fishPickupDescription
		{
			get
			{
				if (this._fishPickupDescription == null)
				{
					this._fishPickupDescription = DescriptionDatabase.FindDescription<FishPickupDescription>(this.fishPickupDescriptionId);
				}
				return this._fishPickupDescription;
			}
		}

		/// <summary>
		/// Reads the attributes fish (the fish description id), chancePercent and distance.
		/// </summary>
		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			this.fishPickupDescriptionId = ParseIntXmlAttribute(element, "fish");
			this.chancePercent = ParseFloatXmlAttribute(element, "chancePercent");
			this.distance = ParseFloatXmlAttribute(element, "distance");
		}
	}
}
