/*
 * Declares a single Create method that returns a PropSchemaItem.
 */
namespace Constructor.PropertyNodes.Plugs.Schemas {
    public interface ISchemaItemFactory {

        PropSchemaItem Create();
    }
}
