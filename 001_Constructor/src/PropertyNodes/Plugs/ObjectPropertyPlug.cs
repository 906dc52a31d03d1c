/*
 * Base for object property plugs, adding a notice text and a default value every subclass must
 * provide.
 */
namespace Constructor.PropertyNodes.Plugs
{
	public abstract class ObjectPropertyPlug : PropertyPlug, IObjectPropertyPlug
	{
		public string Notice { get; set; }
		public abstract object DefaultValue { get; set; }
	}
}
