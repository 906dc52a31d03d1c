/*
 * Career event component that holds a linked situation, the owning career and per-medal rewards.
 * OnSetup declares a situation reference, an automatically filled career reference, and for each
 * of four medal tiers a text, a performance value and a payout multiplier. OnExport writes these
 * under the main_event branch of scorable_situation, one tuple per tier. OnBuild generates the
 * referenced situation element and fills it in: it links its ActiveCareerSituation to this career,
 * copies a name and a track description from a CareerInfo found two parents up, and gives its
 * GoaledEvent equal medal deltas.
 */
namespace StandardContent.Careers.Events.General
{
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.HelpPages;
    using Constructor.Interfaces;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.References;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Registry;
    using Constructor.Scripts;
    using Constructor.Tuning;
    using Constructor.Utilities;
    using StandardContent.Careers.Base;
    using StandardContent.Careers.Base.General;
    using StandardContent.Careers.Tracks.General;
    using StandardContent.Situations.Base;
    using StandardContent.Situations.Base.General;
    using StandardContent.Situations.Base.Goals;
    using StandardContent.Situations.Base.Types;

    [AcceptedByElement(typeof(CareerEvent))]
    public class CareerEventInfo : StandardCompoPlug, IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;

        public override string GroupLabel { get; } = "■ General";

        public override string Label { get; } = "Career Event Info";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Selects the main_event branch of the scorable_situation variant. Every value below
            // is written inside that branch's tuple.
            var eventTun = args.Tun.Set<TunableVariant>("scorable_situation", "main_event", default);
            var main = eventTun.Get<TunableTuple>("main_event");
            var bronzeTun = main.Get<TunableTuple>("medal_payout_bronze");
            var moneyTun = bronzeTun.Get<TunableTuple>("money");
            // Each tier follows the same three-step pattern: the payout multiplier goes to
            // money.base_value, the text goes to text, and performance goes to
            // work_performance.base_value. The tiers are written in the order bronze, gold,
            // silver, tin; each one targets its own named tuple, so the order does not change the
            // result.
            moneyTun.Set<TunableBasic>("base_value", args.Compo.GetObject("BronzePayout"));
            bronzeTun.Set<TunableBasic>("text", args.Compo.GetObject("BronzeText"));
            var bronzePerformanceTun = bronzeTun.Get<TunableTuple>("work_performance");
            bronzePerformanceTun.Set<TunableBasic>("base_value", args.Compo.GetObject("BronzePerformance"));
            var goldTun = main.Get<TunableTuple>("medal_payout_gold");
            var goldMoneyTun = goldTun.Get<TunableTuple>("money");
            goldMoneyTun.Set<TunableBasic>("base_value", args.Compo.GetObject("GoldPayout"));
            goldTun.Set<TunableBasic>("text", args.Compo.GetObject("GoldText"));
            var goldPerformanceTun = goldTun.Get<TunableTuple>("work_performance");
            goldPerformanceTun.Set<TunableBasic>("base_value", args.Compo.GetObject("GoldPerformance"));
            var silverTun = main.Get<TunableTuple>("medal_payout_silver");
            var money = silverTun.Get<TunableTuple>("money");
            money.Set<TunableBasic>("base_value", args.Compo.GetObject("SilverPayout"));
            silverTun.Set<TunableBasic>("text", args.Compo.GetObject("SilverText"));
            var silverPerformanceTun = silverTun.Get<TunableTuple>("work_performance");
            silverPerformanceTun.Set<TunableBasic>("base_value", args.Compo.GetObject("SilverPerformance"));
            var tinTun = main.Get<TunableTuple>("medal_payout_tin");
            var tinMoneyTun = tinTun.Get<TunableTuple>("money");
            tinMoneyTun.Set<TunableBasic>("base_value", args.Compo.GetObject("TinPayout"));
            tinTun.Set<TunableBasic>("text", args.Compo.GetObject("TinText"));
            var tinPerformanceTun = tinTun.Get<TunableTuple>("work_performance");
            tinPerformanceTun.Set<TunableBasic>("base_value", args.Compo.GetObject("TinPerformance"));
            // The situation reference is exported as a plain value next to the medal tuples, using
            // whatever the Situation property holds.
            main.Set<TunableBasic>("situation", args.Compo.GetObject("Situation"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Situation", typeof(Situation)));
            // Unlike Situation, this reference uses Automatic mode with Input as its default type.
            // OnBuild copies its value into the generated situation's ActiveCareerSituation.
            schema.Add(new RefSchemaItemCreator("Career", typeof(Career))
            {
                Label = "Career",
                Mode = RefSchemaItemCreator.TypeMode.Automatic,
                DefaultType = RefTypes.Input
            });

            // The text defaults are kept as raw strings. Bronze and Gold share the same default,
            // so they display the same text until one is changed.
            schema.Add("TinText", new StringPlug("Tin Text")
            {
                DefaultValue = "0x82BA6D7E"
            });
            schema.Add("TinPerformance", new DoublePlug
            {
                Label = "Tin Performance",
                DefaultValue = 0.15
            });
            // Tin is the only tier with a negative default multiplier. With the defaults, a tin
            // result exports money base_value -0.5, compared with 0.8, 1.0 and 1.3 for bronze,
            // silver and gold.
            schema.Add("TinPayout", new DoublePlug
            {
                Label = "Tin Payout Multiplier",
                DefaultValue = -0.5
            });

            schema.Add("BronzeText", new StringPlug("Bronze Text")
            {
                DefaultValue = "0xF9525A1D"
            });
            schema.Add("BronzePerformance", new DoublePlug
            {
                Label = "Bronze Performance",
                DefaultValue = 0.8
            });
            schema.Add("BronzePayout", new DoublePlug
            {
                Label = "Bronze Payout Multiplier",
                DefaultValue = 0.8
            });

            schema.Add("SilverText", new StringPlug("Silver Text")
            {
                DefaultValue = "0xFBE6CCB4"
            });
            schema.Add("SilverPerformance", new DoublePlug
            {
                Label = "Silver Performance",
                DefaultValue = 1.1
            });
            schema.Add("SilverPayout", new DoublePlug
            {
                Label = "Silver Payout Multiplier",
                DefaultValue = 1.0
            });

            schema.Add("GoldText", new StringPlug("Gold Text")
            {
                DefaultValue = "0xF9525A1D"
            });
            schema.Add("GoldPerformance", new DoublePlug
            {
                Label = "Gold Performance",
                DefaultValue = 3.0
            });
            schema.Add("GoldPayout", new DoublePlug
            {
                Label = "Gold Payout Multiplier",
                DefaultValue = 1.3
            });
        }

        protected override void OnBuild(Component compo, object parameter)
        {
            // The null-forgiving operator means the Situation property must exist on this
            // component. The callback receives the generated situation element and fills it in.
            PropGetter.GetObject(compo, "Situation")!.GenerateElement(element =>
            {
                var careerSituation = element
                    .GetUnownedCompo(false, CompoPlugReg.Get<ActiveCareerSituation>());
                // Passes this component's Career reference through unchanged, so the situation
                // points at the same career the event does.
                PropGetter.SetGenValue(careerSituation, "Career", PropGetter.GetObject(compo, "Career"));
                // Looks for a CareerInfo two parent levels above the component. If any step is
                // missing, the null-conditional chain yields null and the name and description
                // copy below is skipped.
                var career = compo.GetParentElement()?.GetParentElement()
                    ?.GetFirstCompo(CompoPlugReg.Get<CareerInfo>());
                if (career is not null)
                {
                    var situationInfo = element.GetUnownedCompo(true, CompoPlugReg.Get<SituationInfo>());
                    PropGetter.SetGenValue(situationInfo, "Name", career.GetValueAsString("Name"));
                    // The description is set only when CareerTrack resolves to an element. If that
                    // element has no CareerTrackInfo, null is passed as the description.
                    var trackElement = RefPlug.GetReferencedElement(career.GetObject("CareerTrack"));
                    if (trackElement is not null)
                    {
                        PropGetter.SetGenValue(situationInfo, "Description", trackElement.GetFirstCompo(CompoPlugReg.Get<CareerTrackInfo>())?.GetObject("Description"));
                    }
                }
                var stateMachine = element
                    .GetUnownedCompo(false, CompoPlugReg.Get<GoaledEvent>());
                stateMachine.IsGeneratorExpanded = true;
                // All three medal deltas get the same value, 33.
                PropGetter.SetGenValue(stateMachine, "BronzeDelta", 33);
                PropGetter.SetGenValue(stateMachine, "SilverDelta", 33);
                PropGetter.SetGenValue(stateMachine, "GoldDelta", 33);
            });
        }
    }
}
