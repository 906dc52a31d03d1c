/*
 * Gives a Situation a single main goal: a goal reference whose schema comes from RefHandler,
 * exported as main_goal. When the handler builds the goal element, the callback in OnBuild
 * attaches an AudioOnGoalComplete component to that element and fills its Value with a fixed sound
 * key.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Registry;
using Constructor.Tuning;
using Constructor.Elements;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Utilities;
using StandardContent.Shared.Utilities;
using StandardContent.Situations.Goals.General;

namespace StandardContent.Situations.Base.Goals
{
    [AcceptedByElement(typeof(Situation),0)]
    public class MainGoal : StandardCompoPlug,
        IExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Goals";
        public override string Label { get; } = "Main Goal";

        /// <summary>
        /// The handler's DefaultScore is 100. OnSetup adds this handler's schema, and OnBuild
        /// passes it the callback that decorates the goal element.
        /// </summary>
        public SituationGoalRefHandler RefHandler { get; } = new SituationGoalRefHandler()
        {
            DefaultScore = 100
        };

        public void OnExport(ExportScriptParams args, object parameter)
        {
            var tun = args.Tun;
            var comp = args.Compo;

            tun.Set(@"main_goal", PropGetter.GetObject(comp, "Value"));
        }

        protected override void OnBuild(Component compo, object parameter)
        { 
            // The callback receives the built goal element. It gets that element's
            // AudioOnGoalComplete component through GetUnownedCompo, and SetGenValue writes the
            // sting key into the component's Value property.
            RefHandler.OnBuild(compo, (prop, elem) => 
            {
                PropGetter.SetGenValue(
                    CompoCreatorUtil.GetUnownedCompo(elem, true,
                        CompoPlugReg.Get<AudioOnGoalComplete>()),
                    "Value",@"39b2aa4a:00000000:ed52c39bcc2a7111"
                );
            });
        }

        protected override void OnSetup(Constructor.PropertyNodes.Plugs.Schemas.PropSchema schema)
        {
            schema.Add(RefHandler.OnSetupSchema());
        }

    }
}
