namespace Constructor.PropertyNodes.Plugs.Schemas
{
    /// <summary>
    ///     A helper class for <see cref="PropSchema"/> that allows creating
    ///     a property and its child properties at once.
    /// </summary>
    public class PropSchemaItem
    {
        public PropSchemaItem(string id, PropPlugBase plug) 
        {
            Id = id;
            Plug = plug;
        }

        /// <summary>
        /// Null means no child props. CreateProps skips it.
        /// </summary>
        public PropSchemaItemCollection Children { get; set; }
        public string Id { get; }
        public PropPlugBase Plug { get; }
    }
}
