/*
 * Extends RefPropHandler for SituationJob references. Five Show flags each toggle a group of
 * schema fields: info, hire cost, Sim count range, auto-invite range and Sim filter.
 * SetupNewElement reads the same keys under the same flags to attach matching components to a
 * newly created job element. Some groups create their component whenever they are shown, while
 * hire cost and auto-invite are skipped when their tested value is 0. The Sim filter is a nested
 * reference whose element is generated and then cloned into the job's filter component.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.SituationJobs;
using StandardContent.SituationJobs.General;
using StandardContent.SimFilters;
using System;
using System.Collections.Generic;

namespace StandardContent.Utilities
{
    public class SituationJobRefHandler : RefPropHandler
    {
        public bool ShowInfo { get; set; } = true;
        public bool ShowCost { get; set; } = true;
        public bool ShowSimCount { get; set; } = true;
        public bool ShowAutoInvite { get; set; } = true;
        public bool ShowFilter { get; set; } = true;
        public Type ObjectivePlugType { get; set; }
        protected override Type PlugOption { get; } = typeof(SituationJob);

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
                items.Add(new("Name", new TextPlug() { 
                    Label = "Name",
                    CheckVisibility = CommonRefVisActions.MustBeNew
                }));
                items.Add(new("Description", new TextPlug() {
                    Label = "Description",
                    CheckVisibility = CommonRefVisActions.MustBeNew
                }));
                items.Add(new("Icon", new ImagePlug() {
                    Label = "Icon",
                    CheckVisibility = CommonRefVisActions.MustBeNew
                }));
            }

            if (ShowCost)
            {
                items.Add(new("HireCost", new IntegarPlug() {
                    Label = "Hire Cost",
                    DefaultValue = 0,
                    Minimum = 0,
                    CheckVisibility = CommonRefVisActions.MustBeNew,
                    Increment = 50
                }));
            }

            if(ShowSimCount)
            {
                // Min and max are independent fields, each floored at 0. SetupNewElement copies
                // both as entered into LowerBound and UpperBound.
                items.Add(new("SimCountMin", new IntegarPlug()
                {
                    Label = "Sim Count Minimum",
                    DefaultValue = 0,
                    Minimum = 0,
                    CheckVisibility = CommonRefVisActions.MustBeNew
                }));
                items.Add(new("SimCountMax", new IntegarPlug()
                {
                    Label = "Sim Count Maximum",
                    DefaultValue = 1,
                    Minimum = 0,
                    CheckVisibility = CommonRefVisActions.MustBeNew
                }));

            }
            if (ShowAutoInvite)
            {
                // Both default to 0, which under SetupNewElement's test means no auto-invite
                // component unless the maximum is raised.
                items.Add(new("AutoInviteMin", new IntegarPlug()
                {
                    Label = "Auto Invite Minimum",
                    DefaultValue = 0,
                    Minimum = 0,
                    CheckVisibility = CommonRefVisActions.MustBeNew
                }));
                items.Add(new("AutoInviteMax", new IntegarPlug()
                {
                    Label = "Auto Invite Maximum",
                    DefaultValue = 0,
                    Minimum = 0,
                    CheckVisibility = CommonRefVisActions.MustBeNew
                }));
            }

            if(ShowFilter)
            {
                // A nested SimFilter reference, built through RefSchemaItemCreator and turned into
                // a schema item by Create().
                items.Add(new RefSchemaItemCreator("SimFilter", typeof(SimFilter))
                {
                    Label = "Sim Filter",
                    CheckVisibility = CommonRefVisActions.MustBeNew,
                    DefaultInput = "30732 <<< filter_ages_ctyae",
                    DefaultType = RefTypes.Inherit,
                    HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("The filter all Sims in the job must meet.")
                }.Create());
            }

            return items;
        }

        protected override void SetupNewElement(BuildScript script, ObjectProperty property, Element element)
        {
            if (ShowInfo)
            {
                // Name, Description and Icon are copied together, whatever each of them holds.
                var comp = ComponentMethods.GenerateCompo(element, false, CompoPlugReg.Get<SituationJobInfo>());
                comp.SetProp("Name", property.GetObjectValue("Name"));
                comp.SetProp("Description", property.GetObjectValue("Description"));
                comp.SetProp("Icon", property.GetObjectValue("Icon"));
            }

            if (ShowCost)
            {
                var cost = property.GetInt64Value("HireCost");

                // A cost of 0, the default, adds no hire-cost component. Other values are stored
                // as strings.
                if (cost != 0)
                {
                    var comp = ComponentMethods.GenerateCompo(element, false, CompoPlugReg.Get<SituationJobHireCost>());
                    comp.SetProp("Value", cost.ToString());
                }
            }

            if(ShowSimCount)
            {
                // Created whenever the group is shown, so the defaults of 0 and 1 still produce a
                // component.
                var comp = ComponentMethods.GenerateCompo(element, false, CompoPlugReg.Get<SituationJobSimCount>());

                comp.SetProp("LowerBound", property.GetObjectValue("SimCountMin"));
                comp.SetProp("UpperBound", property.GetObjectValue("SimCountMax"));
            }

            // Only the maximum is tested. For example, min 2 with max 0 adds nothing, while min 0
            // with max 3 adds a component with bounds 0 and 3.
            if(ShowAutoInvite && property.GetInt64Value("AutoInviteMax") != 0)
            {
                var comp = ComponentMethods.GenerateCompo(element, false, CompoPlugReg.Get<SituationJobAutoInvite>());

                comp.SetProp("LowerBound", property.GetObjectValue("AutoInviteMin"));
                comp.SetProp("UpperBound", property.GetObjectValue("AutoInviteMax"));
            }

            if(ShowFilter)
            {
                // Runs before the clone, so the SimFilter property copied into the component's
                // Value is the one after GenerateElement has handled it.
                ElementMethods.GenerateElement(property, "SimFilter");
                CompoCloner.CloneProp(
                    property.GetObjectProp("SimFilter"),
                    ComponentMethods.GenerateCompo(element, false, CompoPlugReg.Get<SituationJobSimFilter>()),
                    "Value");
            }
        }
    }
}
