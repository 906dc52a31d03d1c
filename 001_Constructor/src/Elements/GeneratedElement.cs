/*
 * Creates an element marked as generated. Plug and label are set first, then the plug's OnCreate
 * runs with isGenerated true. The label lands in UserLabel through the Label setter.
 */
using Constructor.Projects;

namespace Constructor.Elements
{
    public class GeneratedElement : Element
    {
        public static GeneratedElement Create(ElementPlug plug, string label = null)
        {
            var element = new GeneratedElement
            {
                Plug = plug,
                Label = label
            };

            element.Plug.OnCreate(element, true);

            return element;
        }
    }
}
