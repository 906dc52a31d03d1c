/*
 * Describes a SituationGoal reference property. OnSchema offers name, tooltip and icon fields
 * (ShowInfo), a score (ShowScore) and an iteration count (ShowScoredIterations).
 * OnElementCreateBeforeBuild copies the chosen values into SituationGoalInfo, SituationGoalScore,
 * SituationGoalIterations and ScoreOnIterationComplete components on the new element. A score of
 * -1 leaves the score component out. The iteration table writes SituationGoalScore after the score
 * step, so its value replaces any score set earlier.
 */
using System;
using StandardContent.Situations.Goals;
using StandardContent.Situations.Goals.General;
using Constructor.Utilities;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;

namespace StandardContent.Shared.Utilities {
    public class SituationGoalRefHandler : RefPropHandler {
        
        protected override Type PlugOption { get; } = typeof(SituationGoal);
        public Type ObjectivePlugType { get; set; }
        /// <summary>
        /// A value of -1 stands for an automatic score. It serves as the schema default and, when
        /// the score field is hidden, as the fixed score unless changed.
        /// </summary>
        public int DefaultScore { get; set; } = -1;
        public bool ShowInfo { get; set; } = true;
        public bool ShowScore { get; set; } = true;
        public bool ShowScoredIterations { get; set; }

        public string GenerateLabel(Component component) {
            var prop = component.GetObject(PropId);
            return prop.GetValueAsString("Name") ?? RefPlug.GenerateLabel(prop);
        }

        protected override PropSchemaItemCollection OnSchema() {
            PropSchemaItemCollection col = new PropSchemaItemCollection();
            if (ShowInfo) {
                col.AddChild("Name", new TextPlug("Name") {CheckVisibility = CommonRefVisActions.MustBeNew});
                col.AddChild("Tooltip", new TextPlug("Tooltip") {CheckVisibility = CommonRefVisActions.MustBeNew});
                col.AddChild("Icon", new ImagePlug {Label = "Icon", CheckVisibility = CommonRefVisActions.MustBeNew});
            }

            if (ShowScore) {
                col.AddChild("Score", new IntegarPlug() {Label = "Score (-1 = Auto)", DefaultValue = DefaultScore, CheckVisibility = CommonRefVisActions.MustBeNew});
            }
            if (ShowScoredIterations) {
                // The range 1 to 6 matches the cases of the score table in
                // OnElementCreateBeforeBuild.
                col.AddChild("Iterations", new IntegarPlug() {Label = "Iterations", DefaultValue = 1, Minimum = 1, Maximum = 6, CheckVisibility = CommonRefVisActions.MustBeNew});
            }
            return col;
        }

        protected override void OnElementCreateBeforeBuild(IScriptParams args, ObjectProp prop, Element element) {

            if (ShowInfo) {
                var infoCompo = element.GetUnownedCompo<SituationGoalInfo>();
                infoCompo.SetGenValue("Name", prop.GetValueAsObject("Name"));
                infoCompo.SetGenValue("Tooltip", prop.GetValueAsObject("Tooltip"));
                infoCompo.SetGenValue("Icon", prop.GetValueAsObject("Icon"));
            }
            

            if (ShowScore) {
                long val = prop.GetValueAsInt64("Score");
                // A score of -1 leaves the score component unset, while a score of 80 is stored as
                // the string "80".
                if (val != -1) {
                    element.GetUnownedCompo<SituationGoalScore>().SetGenValue("Value", val.ToString());    
                }    
            }
            else if (DefaultScore != -1) {
                element.GetUnownedCompo<SituationGoalScore>().SetGenValue("Value", DefaultScore.ToString());
            }

            if (ShowScoredIterations) {
                long val = prop.GetValueAsInt64("Iterations");
                // The iteration count is passed as a long, while the earlier score steps convert
                // their values to strings.
                element.GetUnownedCompo<SituationGoalIterations>().SetGenValue("Value", val);

                int completeScore = 0;
                int oftenScore = 0;
                // Splits points between completion and per-iteration scoring. For example, 3
                // iterations give 40 for completion and 30 per iteration. A value outside 1 to 6
                // leaves both at 0, so neither component below is written.
                switch (val) {
                    case 1:
                        completeScore = 100;
                        break;
                    case 2:
                        completeScore = 50;
                        oftenScore = 50;
                        break;
                    case 3:
                        completeScore = 40;
                        oftenScore = 30;
                        break;
                    case 4:
                        completeScore = 25;
                        oftenScore = 25;
                        break;
                    case 5:
                        completeScore = 20;
                        oftenScore = 20;
                        break;
                    case 6:
                        completeScore = 25;
                        oftenScore = 15;
                        break;
                }

                // Replaces any value written by the Score step above, and passes an int rather
                // than a string.
                if (completeScore != 0) {
                    element.GetUnownedCompo<SituationGoalScore>().SetGenValue("Value", completeScore);
                }

                // With one iteration this stays 0, so a single-iteration goal gets no
                // ScoreOnIterationComplete component.
                if (oftenScore != 0) {
                    element.GetUnownedCompo<ScoreOnIterationComplete>().SetGenValue("Value", oftenScore);
                }
            }


        }


    }
}
