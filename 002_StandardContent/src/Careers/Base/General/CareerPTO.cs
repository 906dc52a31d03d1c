/*
 * Career component for paid time off. Export writes only the starting day count, which defaults to
 * 3, to "initial_pto". Build generates two linked elements. The first is a hidden phone loot that
 * lowers this career's PTO balance by one and books a day off. The second is a phone super
 * interaction that runs that loot and points at the same career. It takes the career's icon when a
 * Career Info component exists, is named after the career, and is kept from running autonomously.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Actions.Loot.Career;
using StandardContent.Buffs;
using StandardContent.Careers;
using StandardContent.Careers.Base;
using StandardContent.Interactions.Shared;
using StandardContent.Interactions.Super;
using StandardContent.Interactions.Super.Outcomes;

namespace StandardContent.Careers.Base.General
{
    [AcceptedByElement(typeof(Career), 0)]
    public class CareerPTO : StandardCompoPlug, IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("This component allows Sims to accumulate paid time off.");
        public override string Label { get; } = "Paid Time Off";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("initial_pto", PropGetter.GetObject(args.Compo, "InitialPTO", true));
        }
        protected override void OnBuild(Component compo, object parameter)
        {
            // The loot is generated before the interaction, whose copy of the reference needs its
            // element. Phone loot holds two actions in order: slot 0 lowers the balance, slot 1
            // books the day off.
            PropGetter.GetObject(compo, "PhoneLoot", true).GenerateElement(delegate (Element element, ObjectProp intProp)
            {
                Component ownedCompo1 = CompoCreatorUtil.GetOwnedCompo(element, intProp, CompoPlugReg.Get<ChangeCareerPTOLoot>(), false);
                // The career reference is the element that owns this component, so the loot
                // changes the balance of this career only.
                ExistingRefType.SetGenElement(PropGetter.GetObject(ownedCompo1, "Career", true), compo.GetParentElement());
                // Amount is -1, so each use of the loot takes away one day.
                PropGetter.SetGenValue(ownedCompo1, "Amount", -1);
                Component ownedCompo2 = CompoCreatorUtil.GetOwnedCompo(element, new CompoOwner(intProp, 1), false, CompoPlugReg.Get<CareerDayOffLoot>());
                ExistingRefType.SetGenElement(PropGetter.GetObject(ownedCompo2, "Career", true), compo.GetParentElement());
                PropGetter.SetGenValue(ownedCompo2, "Reason", 1U);
            });
            PropGetter.GetObject(compo, "PhoneInteraction", true).GenerateElement(delegate (Element element)
            {
                // This lookup returns null when the career has no Career Info component. The steps
                // below handle that case.
                Component firstCompo1 = CompoFinderUtil.GetFirstCompo(compo.GetParentElement(), CompoPlugReg.Get<CareerInfo>());
                Component unownedCompo1 = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<TakePTOInteraction>());
                // Without Career Info, the balloon icon is left unset rather than failing.
                if (firstCompo1 != null)
                    PropGetter.SetGenValue(unownedCompo1, "BalloonIcon", PropGetter.GetValueAsObject(firstCompo1, "Icon", true));
                // The interaction gets the same PhoneLoot reference that was generated above, so
                // it runs that loot.
                PropGetter.SetGenValue(unownedCompo1, "Loot", PropGetter.GetObject(compo, "PhoneLoot", true));
                ExistingRefType.SetGenElement(PropGetter.GetObject(unownedCompo1, "Career", true), compo.GetParentElement());
                // With Career Info named Doctor, the name becomes "Take Vacation Day (Doctor)".
                // Without Career Info, ?. yields null, string concatenation treats it as empty,
                // and the name becomes "Take Vacation Day ()".
                PropGetter.SetGenValue(CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<InteractionName>()), "Name", "Take Vacation Day (" + firstCompo1?.GetValueAsString("Name", true) + ")");
                CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<DisableAutonomous>());
            });
        }
        protected override void OnSetup(PropSchema schema)
        {
            // The value is a count of days and is exported unchanged.
            schema.Add("InitialPTO", new IntegarPlug() { Label = "Initial PTO", DefaultValue = 3, HelpInfo = HelpInfo.CreateSimple("The amount of days off the Sim will have available when they join the career.") });
            schema.Add(new RefSchemaItemCreator("PhoneInteraction", typeof(SuperInteraction)) { Label = "Phone Interaction" });
            // The loot stays hidden because build fills it in and the interaction reaches it
            // through PhoneLoot.
            schema.Add(new RefSchemaItemCreator("PhoneLoot", typeof(StandardContent.Actions.Loot.Loot)) { Label = "Phone Loot", IsHidden = true });
        }
    }
}
