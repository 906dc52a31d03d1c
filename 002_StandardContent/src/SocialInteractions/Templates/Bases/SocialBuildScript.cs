/*
 * Builds the child elements of a social interaction compo. It first generates the BalloonCategory
 * element and gives it Balloons and SpeechBalloons compos. It then builds the compos of the Loot
 * collection, and finally generates one element for each id in ExtraPropsToBuild.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.PropertyNodes;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.Balloons;

namespace StandardContent.SocialInteractions.Templates.Bases
{
    /// <summary>
    /// Handles the business of building a social compo.
    /// </summary>
    public class SocialBuildScript : BuildScript
    {
        #region Properties
        /// <summary>
        /// SocialTemplate.GetBuildScript sets this before Run. It must not be null, because Run
        /// enumerates it without a check.
        /// </summary>
        public IEnumerable<string> ExtraPropsToBuild { get; set; }
        #endregion

        #region Methods
        protected override void Run()
        {
            base.Compo.GenerateElement("BalloonCategory", this.SetupBalloonCategory);

            this.BuildCollectionCompos("Loot");

            foreach (string placement in this.ExtraPropsToBuild)
            {
                base.Compo.GenerateElement(placement);
            }
        }

        private void SetupBalloonCategory(ObjectProperty property, Element element)
        {
            element.GenerateCompo(true, CompoPlugReg.Get<Balloons.Balloons>());
            element.GenerateCompo(true, CompoPlugReg.Get<SpeechBalloons>());
        }
        #endregion
    }
}
