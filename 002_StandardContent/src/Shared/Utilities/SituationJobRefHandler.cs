/*
 * Builds the editor schema for a situation job reference and then copies the entered values onto
 * the generated SituationJob element. SituationJobRefHandler's Show* switches gate both steps the
 * same way. OnSchema adds a group of input plugs under string keys, and OnElementCreateBeforeBuild
 * reads those same keys back from the ObjectProp. So a key renamed or a switch changed in one
 * method must match in the other. GenerateLabel gives a display label from the Name value when
 * there is one.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts.StandardMethods;
using Constructor.Utilities;
using StandardContent.Careers.Base;
using StandardContent.Situations.Jobs.General;
using StandardContent.Situations.Jobs.SpecialCases;
using StandardContent.Situations.SimFilters;
using StandardContent.Situations.Jobs;
using System;

namespace StandardContent.Shared.Utilities
{
    /// <summary>
    /// Reference handler for SituationJob. ShowReplace and ShowCareerEvent default to false, so
    /// those groups appear only when a caller turns them on.
    /// </summary>
    public class SituationJobRefHandler : RefPropHandler
    {
        public bool ShowAutoInvite { get; set; } = true;
        public bool ShowCost { get; set; } = true;
        public bool ShowFilter { get; set; } = true;
        public bool ShowInfo { get; set; } = true;
        public bool ShowSimCount { get; set; } = true;
        public Type ObjectivePlugType { get; set; }

        public bool ShowReplace { get; set; }
        public bool ShowCareerEvent { get; set; }

        /// <summary>
        /// Restricts the reference plug to SituationJob elements.
        /// </summary>
        protected override Type PlugOption { get; } = typeof(SituationJob);

        /// <summary>
        /// Every item except Career gets CommonRefVisActions.MustBeNew as its visibility check. The
        /// keys given here are the ones OnElementCreateBeforeBuild later reads.
        /// </summary>
        protected override PropSchemaItemCollection OnSchema()
        {
            var schema = new PropSchemaItemCollection();

            if (ShowInfo)
            {
                schema.Add(new PropSchemaItem("Name", new TextPlug("Name") { CheckVisibility = CommonRefVisActions.MustBeNew }));
                schema.Add(new PropSchemaItem("Description", new TextPlug("Description") { CheckVisibility = CommonRefVisActions.MustBeNew, IsMultiLine = true }));
                schema.Add(new PropSchemaItem("Icon", new ImagePlug { Label = "Icon", CheckVisibility = CommonRefVisActions.MustBeNew }));
            }

            if (ShowCost)
                schema.Add(new PropSchemaItem("HireCost", new IntegarPlug { Label = "Hire Cost", DefaultValue = default(int), Minimum = 0, CheckVisibility = CommonRefVisActions.MustBeNew, Increment = 50 }));

            if (ShowSimCount)
            {
                schema.Add(new PropSchemaItem("SimCountMin", new IntegarPlug { Label = "Sim Count Minimum", DefaultValue = default(int), Minimum = 0, CheckVisibility = CommonRefVisActions.MustBeNew }));
                // The maximum defaults to 1 and the minimum to 0, so an untouched job asks for
                // between 0 and 1 Sims.
                schema.Add(new PropSchemaItem("SimCountMax", new IntegarPlug { Label = "Sim Count Maximum", DefaultValue = 1, Minimum = 0, CheckVisibility = CommonRefVisActions.MustBeNew }));
            }

            if (ShowAutoInvite)
            {
                schema.Add(new PropSchemaItem("AutoInviteMin", new IntegarPlug { Label = "Auto Invite Minimum", DefaultValue = default(int), Minimum = 0, CheckVisibility = CommonRefVisActions.MustBeNew }));
                // Both bounds default to 0, which leaves auto invite off unless the maximum is
                // raised.
                schema.Add(new PropSchemaItem("AutoInviteMax", new IntegarPlug { Label = "Auto Invite Maximum", DefaultValue = default(int), Minimum = 0, CheckVisibility = CommonRefVisActions.MustBeNew }));
            }

            if (ShowFilter)
                schema.Add(new RefSchemaItemCreator("SimFilter", typeof(SimFilter)) { Label = "Sim Filter", CheckVisibility = CommonRefVisActions.MustBeNew, DefaultInput = "30732 <<< filter_ages_ctyae", DefaultType = RefTypes.Input, HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("The filter all Sims in the job must meet.") }.Create());

            if (ShowReplace)
            {
                schema.AddChild("ReplaceOnLeave", new BooleanPlug("Replace on Leave", true) { CheckVisibility = CommonRefVisActions.MustBeNew });
                schema.AddChild("ReplaceOnNoShow", new BooleanPlug("Replace on No Show", true) { CheckVisibility = CommonRefVisActions.MustBeNew });
            }

            if (ShowCareerEvent)
            {
                schema.AddChild("IsCareerEvent", new BooleanPlug("Is Career Situation Job", false) { CheckVisibility = CommonRefVisActions.MustBeNew });
                schema.Add(new RefSchemaItemCreator("Career", typeof(Career)) { Mode = RefSchemaItemCreator.TypeMode.NoNewElements, Notice = "This will be used for coworker tooltips.", DefaultType = RefTypes.Input }.Create());
            }

            return schema;
        }

        /// <summary>
        /// Returns the entered Name when GetValueAsString gives a non-null value, and otherwise
        /// falls back to RefPlug.GenerateLabel on the same prop.
        /// </summary>
        public string GenerateLabel(Component component)
        {
            var prop = PropGetter.GetObject(component, this.PropId);
            return PropGetter.GetValueAsString(prop, "Name") ?? RefPlug.GenerateLabel(prop);
        }

        /// <summary>
        /// Each block runs only when its matching Show* switch is on, which keeps it in step with
        /// the items OnSchema added.
        /// </summary>
        protected override void OnElementCreateBeforeBuild(IScriptParams args, ObjectProp prop, Element element)
        {
            if (ShowInfo)
            {
                var component = element.GetUnownedCompo<SituationJobInfo>();
                component.SetGenValue("Name", prop.GetValueAsObject("Name"));
                component.SetGenValue("Description", prop.GetValueAsObject("Description"));
                component.SetGenValue("Icon", prop.GetValueAsObject("Icon"));
            }

            if (ShowCost)
            {
                long cost = prop.GetValueAsInt64("HireCost");
                // A zero cost adds no SituationJobHireCost component, so the element carries one
                // only for a nonzero price. The value is stored as text, for example 150 becomes
                // "150".
                if (cost != 0)
                    element.GetUnownedCompo<SituationJobHireCost>().SetGenValue("Value", cost.ToString());
            }

            if (ShowSimCount)
            {
                var component = element.GetUnownedCompo<SituationJobSimCount>();
                component.SetGenValue("LowerBound", prop.GetValueAsObject("SimCountMin"));
                component.SetGenValue("UpperBound", prop.GetValueAsObject("SimCountMax"));
            }

            // Only the maximum is checked. Min 2 with max 0 adds no auto invite component, while
            // min 0 with max 3 adds one with bounds 0 and 3.
            if (ShowAutoInvite && prop.GetValueAsInt64("AutoInviteMax") != 0)
            {
                var component = element.GetUnownedCompo<SituationJobAutoInvite>();
                component.SetGenValue("LowerBound", prop.GetValueAsObject("AutoInviteMin"));
                component.SetGenValue("UpperBound", prop.GetValueAsObject("AutoInviteMax"));
            }

            if (ShowFilter)
            {
                // The filter element is generated first so that the following CloneProp copies a
                // built SimFilter into the component's Value.
                prop.GenerateElement("SimFilter");
                prop.GetObject("SimFilter").CloneProp(element.GetUnownedCompo<SituationJobSimFilter>(), "Value");
            }

            if (ShowReplace)
            {
                // Each flag defaults to true in the schema. A component is added only for flags
                // left on, and nothing is added for false.
                if (prop.GetValueAsBool("ReplaceOnLeave"))
                    element.GetUnownedCompo<ReplaceOnLeave>(true);
                if (prop.GetValueAsBool("ReplaceOnNoShow"))
                    element.GetUnownedCompo<ReplaceOnNoShow>(true);
            }

            // Both ShowCareerEvent and the IsCareerEvent box must be on. The tags component then
            // gets Role_Career and Role_Coworker entries, and the tooltip component gets the
            // chosen Career.
            if (ShowCareerEvent && prop.GetValueAsBool("IsCareerEvent"))
            {
                var component = element.GetUnownedCompo<SituationJobTags>(true);
                component.AddToCollection("Values", prop, "Role_Career");
                component.AddToCollection("Values", new CompoOwner(prop, 1), "Role_Coworker");
                element.GetUnownedCompo<SituationJobCareerTooltip>().SetGenValue("Career", prop.GetObject("Career"));
            }
        }
    }
}
