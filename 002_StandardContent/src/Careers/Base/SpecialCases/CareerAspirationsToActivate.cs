/*
 * Career component that lists objective sets to track while a Sim holds the career, together with
 * the pieces that display them. Three static handlers describe its reference properties: the
 * viewing interaction, the objective set entries, and a screen slam. Build wires these up in
 * order. The screen slam takes the career's icon. Each objective set gets a screen slam component
 * pointing at this component's slam. A generated view loot shows an aspiration dialog over the
 * Values entries. The view interaction is added to objects, limited to the active Sim, and runs
 * that loot. Export writes the Values references as "aspirations_to_activate".
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Utilities;
using StandardContent.Actions.Loot.Dialogs;
using StandardContent.Aspirations.ObjectiveSets;
using StandardContent.Aspirations.ObjectiveSets.General;
using StandardContent.Careers;
using StandardContent.Careers.Base.General;
using StandardContent.Interactions.Immediate;
using StandardContent.Interactions.Shared;
using StandardContent.ScreenSlams;
using StandardContent.Shared.Utilities;

namespace StandardContent.Careers.Base.SpecialCases
{
    [AcceptedByElement(typeof(Career), 0)]
    public class CareerAspirationsToActivate : StandardCompoPlug, IExportableTuningCompo
    {
        /// <summary>
        /// Static, so one handler configuration is shared by every instance of this component.
        /// Changing it affects them all.
        /// </summary>
        public static InteractionRefHandler InteractionRefHandler { get; } = new InteractionRefHandler()
        {
            PropId = "ViewInteraction",
            PropLabel = "Interaction to View",
            DefaultRefType = RefTypes.New,
            InteractionPlug = typeof(ImmediateInteraction),
        };
        /// <summary>
        /// Used both by the Value list entries, for their schema and label, and by the build loop
        /// below. The override makes each entry reference a career objective set element.
        /// </summary>
        public static ObjectiveSetRefHandler RefHandler { get; } = new ObjectiveSetRefHandler()
        {
            PlugTypeOverride = typeof(CareerObjectiveSetElement),
            ShowName = true,
            ShowDisplayInfo = true,
            ShowSingleObjective = true
        };
        public static ScreenSlamRefHandler ScreenSlamRefHandler { get; } = new ScreenSlamRefHandler()
        {
            PropId = "ScreenSlam",
            PropLabel = "Screen Slam",
            ShowTitle = false,
            ShowIcon = false
        };
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Sets a list of objective sets to track while the Sim has the career. This can be used to create a badge system like the one used for the Scout afterschool activity.");
        public override string GroupLabel { get; } = "Special Cases";
        public override string Label { get; } = "Career Objective Sets to Track";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Writes the references held in Values as the "aspirations_to_activate" list.
            args.RefListExport("aspirations_to_activate",  "Values");
        }
        protected override void OnBuild(Component compo, object parameter)
        {
            // Looked up once for the whole build. It may be null, so each use below checks it
            // first.
            Component careerInfo = CompoFinderUtil.GetFirstCompo(compo.GetParentElement(), CompoPlugReg.Get<CareerInfo>());
            ScreenSlamRefHandler.OnBuild(compo, (prop, element) =>
            {
                if (careerInfo != null)
                {
                    // The slam's info component shows the career's icon. This step is skipped
                    // without Career Info.
                    element.GetUnownedCompo(false, CompoPlugReg.Get<ScreenSlamInfo>()).SetGenValue("Icon", careerInfo.GetObject("Icon", true));
                }
            });
            // Each set in Values is built on its own. An empty list produces no per-set work.
            foreach (Component sets in CompoFinderUtil.GetComposInCollection(compo, "Values", true))
            {
                RefHandler.OnBuild(sets, (prop, element) =>
                {
                    // Every set points at this component's single ScreenSlam property, so all the
                    // sets share one slam.
                    element.GetUnownedCompo(true, CompoPlugReg.Get<ObjectiveSetScreenSlam>()).SetGenValue(compo.GetObject("ScreenSlam", true));
                });
            } 
            // The view loot is generated before the interaction handler runs, because the
            // interaction's loot collection takes this ViewLoot reference.
            compo.GenerateElement("ViewLoot", element =>
            {
                var showDialogLoot = element.GetUnownedCompo(false, CompoPlugReg.Get<ShowAspirationDialog>());
                // The dialog lists the same objective sets as Values, so the player views exactly
                // the tracked sets.
                showDialogLoot.CopyCollectionFrom("ObjectiveSets", compo.GetCollection("Values", true));
                if (careerInfo != null)
                {
                    showDialogLoot.SetGenValue("Icon", careerInfo.GetObject("Icon", true));
                }
            });
            InteractionRefHandler.OnBuild(compo, (prop, element) =>
            {
                // These three components put the interaction on objects, allow only the active Sim
                // to use it, and have it run the view loot as its single outcome.
                element.GetUnownedCompo(true, CompoPlugReg.Get<AddInteractionToObjects>());
                element.GetUnownedCompo(true, CompoPlugReg.Get<ActiveSimOnlyInteraction>());
                element.GetUnownedCompo(true, CompoPlugReg.Get<SingleOutcomeInteraction>()).AddToCollection("Loot", compo.GetObject("ViewLoot", true), compo.GetObject("ViewLoot", true));
            });
        }
        protected override void OnSetup(PropSchema schema)
        {
            // Each list entry is a Value plugged to a career objective set element, and the list
            // builds automatically.
            schema.Add("Values", ListPlug.Create(typeof(Value), typeof(CareerObjectiveSetElement), ListPlugBuildOptions.AutoBuild));
            schema.Add(new RefSchemaItemCreator("ViewLoot", typeof(StandardContent.Actions.Loot.Loot))
            {
                Label = "Loot to View",
                DefaultType = RefTypes.New,
                Mode = RefSchemaItemCreator.TypeMode.NoInput,
            });
            // The interaction and screen slam properties come from their static handlers, so
            // schema and build use the same property ids.
            schema.Add(InteractionRefHandler.OnSetupSchema());
            schema.Add(ScreenSlamRefHandler.OnSetupSchema());
        }
        /// <summary>
        /// A list entry whose schema and label both come from the shared RefHandler.
        /// </summary>
        public class Value : ListValueComponentPlug
        {
            protected override string GenerateLabel(Component compo)
            {
                return RefHandler.GenerateLabel(compo);
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(RefHandler.OnSetupSchema());
            }
        }
    }
}
