/*
 * Extends RefPropHandler for SituationGoal references. The Show flags and DefaultScore decide
 * which fields GetAdditionalSchemaItems offers. SetupNewElement reads back those same keys under
 * the same flags to attach info, score and iteration components to a newly created goal element.
 * When the score field is hidden, DefaultScore can still apply a fixed score. With scored
 * iterations enabled, the chosen iteration count picks a first-completion score and a bonus score
 * from a fixed table.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.SituationGoals;
using StandardContent.SituationGoals.General;
using System;
using System.Collections.Generic;

namespace StandardContent.Utilities
{
    public class SituationGoalRefHandler : RefPropHandler
    {
        public bool ShowInfo { get; set; } = true;
        public bool ShowScore { get; set; } = true;
        public int DefaultScore { get; set; } = -1; // A value of -1 will indicate that they wish for it to automatically score the goal the first time it is completed.
        public bool ShowScoredIterations { get; set; }
        public Type ObjectivePlugType { get; set; }
        protected override Type PlugOption { get; } = typeof(SituationGoal);

        /// <summary>
        /// Labels by the entered Name and falls back to the general reference label when that
        /// lookup returns null.
        /// </summary>
        public string GenerateLabel(Component component)
        {
            var prop = component.GetObjectProp(PropertyId);
            return prop.GetStringValue("Name", false) ?? GeneralRefUtil.GenerateLabel(prop);
        }

        /// <summary>
        /// The keys added here must match the names SetupNewElement reads under the same flags.
        /// Every field uses MustBeNew visibility.
        /// </summary>
        protected override IEnumerable<PropSchemaItem> GetAdditionalSchemaItems()
        {
            var items = new List<PropSchemaItem>();

            // -------
            // GENERAL
            // -------

            if (ShowInfo)
            {
                items.Add(new("Name", new TextPlug()
                {
                    Label = "Name",
                    CheckVisibility = CommonRefVisActions.MustBeNew
                }));
                items.Add(new("Tooltip", new TextPlug()
                {
                    Label = "Tooltip",
                    CheckVisibility = CommonRefVisActions.MustBeNew
                }));
                items.Add(new("Icon", new ImagePlug()
                {
                    Label = "Icon",
                    CheckVisibility = CommonRefVisActions.MustBeNew
                }));
            }
            if (ShowScore)
            {
                // Starts at DefaultScore and allows -1, which SetupNewElement treats as adding no
                // score component.
                items.Add(new("Score", new IntegarPlug()
                {
                    Label = "Score (-1 = Auto)",
                    DefaultValue = DefaultScore,
                    Minimum = -1,
                    CheckVisibility = CommonRefVisActions.MustBeNew
                }));
            }
            if (ShowScoredIterations)
            {
                // The 1 to 6 range matches the cases handled by the switch in SetupNewElement.
                items.Add(new("Iterations", new IntegarPlug()
                {
                    Label = "Iterations",
                    DefaultValue = 1,
                    Minimum = 1,
                    Maximum = 6,
                    CheckVisibility = CommonRefVisActions.MustBeNew
                }));
            }
            return items;
        }

        protected override void SetupNewElement(BuildScript script, ObjectProperty property, Element element)
        {
            if (ShowInfo)
            {
                var comp = ComponentMethods.GenerateCompo(element, false, CompoPlugReg.Get<SituationGoalInfo>());
                comp.SetProp("Name", property.GetObjectValue("Name"));
                comp.SetProp("Tooltip", property.GetObjectValue("Tooltip"));
                comp.SetProp("Icon", property.GetObjectValue("Icon"));
            }
            if (ShowScore)
            {
                var score = property.GetInt64Value("Score");

                // A value of -1 leaves the element without a SituationGoalScore component. Any
                // other value, including 0, is stored as a string.
                if (score != -1)
                {
                    var comp = ComponentMethods.GenerateCompo(element, false, CompoPlugReg.Get<SituationGoalScore>());
                    comp.SetProp("Value", score.ToString());
                }
            }
            else if (DefaultScore != -1)
            {
                // Reached only when the Score field is hidden. A DefaultScore other than -1 is
                // applied directly: for example, DefaultScore 20 gives a score component with
                // Value "20".
                var comp = ComponentMethods.GenerateCompo(element, false, CompoPlugReg.Get<SituationGoalScore>());
                comp.SetProp("Value", DefaultScore.ToString());
            }

            if(ShowScoredIterations)
            {
                var iterations = property.GetInt64Value("Iterations");
                var comp = ComponentMethods.GenerateCompo(element, false, CompoPlugReg.Get<SituationGoalIterations>());

                comp.SetProp("Value", iterations);

                var firstScore = 0;
                var bonusScore = 0;

                // Each pair satisfies first + bonus × (iterations − 1) = 100. For example, 3
                // iterations give 40 + 30 × 2 = 100, and 6 iterations give 25 + 15 × 5 = 100.
                switch(iterations)
                {
                    case 1:
                        firstScore = 100;
                        break;
                    case 2:
                        firstScore = 50;
                        bonusScore = 50;
                        break;
                    case 3:
                        firstScore = 40;
                        bonusScore = 30;
                        break;
                    case 4:
                        firstScore = 25;
                        bonusScore = 25;
                        break;
                    case 5:
                        firstScore = 20;
                        bonusScore = 20;
                        break;
                    case 6:
                        firstScore = 25;
                        bonusScore = 15;
                        break;
                }

                // A count outside 1 to 6 leaves both values at 0, so only the iterations component
                // is created. With 1 iteration, no bonus component is added.
                if(firstScore != 0)
                {
                    ComponentMethods.GenerateCompo(element, false, CompoPlugReg.Get<SituationGoalScore>()).SetProp("Value", firstScore);
                }

                if (bonusScore != 0)
                {
                    ComponentMethods.GenerateCompo(element, false, CompoPlugReg.Get<ScoreOnIterationComplete>()).SetProp("Value", bonusScore);
                }
            }
        }
    }
}
