/*
 * An ordered collection of schema items, with a shortcut that creates an item from an id and a
 * plug, adds it, and returns it.
 */
using System.Collections.ObjectModel;

namespace Constructor.PropertyNodes.Plugs.Schemas
{
    public class PropSchemaItemCollection : Collection<PropSchemaItem>
    {
        public PropSchemaItem AddChild(string id, PropPlugBase plug)
        {
            var item = new PropSchemaItem(id, plug);
            Add(item);
            return item;
        }
    }
}
