/*
 * Declares Autobuild, which takes the Property to act on and returns nothing.
 */
using Constructor.PropertyNodes;

namespace Constructor.Scripts {

    public interface IAutobuildableProp {

        void Autobuild(Property property);
    }
}
