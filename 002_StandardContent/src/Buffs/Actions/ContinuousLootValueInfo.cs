/*
 * Finds the loot list stored for one commodity, inside the commodity-states data of the element
 * that CommodityProperty points to.
 */
using Constructor.Components;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.Commodities.States;

namespace StandardContent.Buffs.Actions
{
	public class ContinuousLootValueInfo
	{
		public ObjectProp CommodityProperty { get; set; }

		public CollectionProp GetLootCollection()
		{
			// Path: the referenced element, then its CommodityStates compo, then "Values", then
			// the entry owned by CommodityProperty, then that entry's "Loot".
			return CommodityProperty.GetReferencedElement().GetUnownedCompo(false, CompoPlugReg.Get<CommodityStates>()).
				GetCollection("Values", true).GetOwnedCompo(CommodityProperty).
				GetCollection("Loot", true);
		}
	}
}
