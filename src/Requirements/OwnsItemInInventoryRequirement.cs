/*
 * Passes when the item with the configured id was collected in the current main game or is owned
 * by the local player; the id comes from a given description or the XML "itemId" attribute.
 */
using System.Xml;


namespace Requirements
{
	public class OwnsItemInInventoryRequirement : Requirement
	{
		public int itemDescriptionId;
		public Description _itemDescription = null;

		public OwnsItemInInventoryRequirement(Description itemDescription) 
		{
			this._itemDescription = itemDescription;
			this.itemDescriptionId = itemDescription.id;
		}

		public OwnsItemInInventoryRequirement()
		{
		}

		/// <summary>
		/// Looks the description up only for positive ids that have none cached yet, so an id of 0
		/// yields null.
		/// </summary>
		public Description itemDescription
		{
			get
			{
				if( itemDescriptionId > 0 && _itemDescription == null )
				{
					_itemDescription = DescriptionDatabase.FindDescription( itemDescriptionId );
				}
				return _itemDescription;
			}
		}

		#region implemented abstract members of Requirement
		public override void InitializeFromXml (XmlElement element)
		{
			base.InitializeFromXml (element);
			itemDescriptionId = ParseIntXmlAttribute( element, "itemId", 0 );
		}

		public override bool IsSatisfied (LevelContext levelContext)
		{
			return MainGame.instance.HasCollectedItem( itemDescriptionId ) || MainController.instance.localPlayer.OwnsItem( itemDescriptionId );
		}
		#endregion
	}
}
