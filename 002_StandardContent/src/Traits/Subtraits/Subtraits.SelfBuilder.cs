/*
 * Builds the outer subtraits compo by handing it to SubtraitsBuilder; the parameter argument is
 * not used.
 */
using Constructor.Components;
using Constructor.Registry;
using StandardContent.Traits.General;

namespace StandardContent.Traits.Subtraits
{
    public partial class Subtraits
    {

        protected override void OnBuild(Component compo, object parameter)
        {
            new SubtraitsBuilder
            {
                Compo = compo
            }.OnBuild();
        }
    }
}
