/*
 * Collects schema items for a node and turns them into properties. Each item becomes an object or
 * collection property on the node that carries the item's plug, and each item's children are
 * created recursively on that new property. Items can be added directly, from an id and a plug, or
 * through a factory such as the reference creator.
 */
using Constructor.Interfaces;
using Constructor.MiscNodes;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.Utilities;
using System;
using System.Collections.Generic;

namespace Constructor.PropertyNodes.Plugs.Schemas
{
    public class PropSchema
    {
        public PropSchema()
        {
            Items = new PropSchemaItemCollection();
        }
        public PropSchema(IHasProps node)
        {
            Node = node;
            Items = new PropSchemaItemCollection();
        }
        public PropSchema(IHasProps node, PropSchemaItemCollection items)
        {
            Node = node;
            Items = items;
        }

        public PropSchemaItemCollection Items { get; }
        public IHasProps Node { get; set; }

        public PropSchemaItem Add(string id, PropPlugBase plug, PropSchemaItemCollection children = null)
        {
            return Add(new PropSchemaItem(id, plug) { Children = children });
        }
        public PropSchemaItem Add(ISchemaItemFactory factory)
        {
            return Add(factory.Create());
        }
        /// <summary>
        /// A plug without a label takes the item id as its label; an existing label is kept.
        /// </summary>
        public PropSchemaItem Add(PropSchemaItem item)
        {
            Items.Add(item);
            if (item.Plug != null && item.Plug.Label == null)
            {
                item.Plug.Label = item.Id;
            }
            return item;
        }
        /// <summary>
        /// Children appear in the result before their parent. For example, item P with child C
        /// gives [C, P]. The recursion uses the new property as the node for its children, so that
        /// property must implement IHasProps.
        /// </summary>
        internal IEnumerable<Property> CreateProps()
        {
            var result = new List<Property>();
            foreach (var item in Items)
            {
                var prop = CreateProp(item);
                if (item.Children != null)
                {
                    result.AddRange(new PropSchema((IHasProps)prop, item.Children).CreateProps());
                }
                result.Add(prop);
            }
            return result;
        }

        private Property CreateProp(PropSchemaItem item)
        {
            Property prop;
            // The plug's base type decides which getter creates the property; any other plug type
            // throws.
            switch (item.Plug)
            {
                case ObjectPropPlug _:
                    prop = PropGetter.InitialGetObjectProp(Node, item.Id);
                    break;
                case CollectionPropPlug _:
                    prop = PropGetter.InitialGetCollectionProp(Node, item.Id);
                    break;
                default:
                    throw new InvalidOperationException("The plug does not inherit either ObjectPropertyPlug or CollectionPropertyPlug.");
            }
            prop.Plug = item.Plug;
            return prop;
        }
    }
}
