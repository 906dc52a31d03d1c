/*
 * Build script for social outcome components that generates the elements their properties refer
 * to. It first builds the BalloonCategory element, set up with Balloons and SpeechBalloons
 * components, then every Loot collection entry, then each name in ExtraPropsToBuild.
 */
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Elements;
using System.Collections.Generic;
using Constructor.Components;
using Constructor.PropertyNodes;
using Constructor.Registry;
using StandardContent.Interactions.Balloons;

namespace StandardContent.Interactions.Social.Templates.Bases
{
    public class SocialBuildScript : BuildScript
    {
        /// <summary>
        /// Run enumerates this directly, so it must be assigned before Run;
        /// SocialOutcome.GetBuildScript sets it.
        /// </summary>
        public IEnumerable<string> ExtraPropsToBuild { get; set; }
        protected override void Run()
        {
            this.Compo.GenerateElement("BalloonCategory", SetupBalloonCategory);

            this.BuildCollectionCompos("Loot");

            foreach (string name in this.ExtraPropsToBuild)
            {
                this.Compo.GenerateElement(name);
            }
        }

        private void SetupBalloonCategory(ObjectProp property, Element element)
        {
            element.GetUnownedCompo(true, CompoPlugReg.Get<Balloons.Balloons>());
            element.GetUnownedCompo(true, CompoPlugReg.Get<SpeechBalloons>());
        }
    }
}
