/// <summary>
/// The one description whose item keeps the promo codes the player has claimed.
/// </summary>
public class PromoCodesDescription : Description
{
	public PromoCodesDescription()
	{
		this.limitCount = 1;
	}

	public override Item.BaseItem CreateItem()
	{
		return new PromoCodesItem(this);
	}
}
