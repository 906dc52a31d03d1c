/*
 * Exports a festival-running test as a festival_running tuple variant. Run writes, in order, the
 * optional festival-street check, the drama node reference, the negate flag, and the pre-festival
 * and running entries of the valid_time_blocks tuple, each from a schema item registered in
 * OnSetup. The three-way AnyYesNo option lets the festival-street check be left out entirely, set
 * to True or set to False.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.TestConditions.Misc
{
    [AcceptedByElement(typeof(TestConditionSet))]
    public class FestivalRunningTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        #region Unique
        public override string Label { get; } = "Festival Running Test";
        public override string GroupLabel { get; } = "Misc";

        public override bool AllowMultiple { get; } = true;
        public override string Notice { get; } = "Note: This only tests if a festival is running. To test if a Sim is AT the festival, use a buff instead. The closest you can get is to test if the Sim is in the same area as the festival.";
        #endregion


        public ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable() => Tuning.AddVariant<TunableTuple>("festival_running");

            protected override void Run(TunableTuple testTunable)
            {
                TuneInFestivalArea(testTunable);

                // The drama_node variant is set to enabled on every export, using whatever
                // GetRefString returns for SpecificDramaNode.
                testTunable.SetVariant<TunableBasic>("drama_node", "enabled", Compo.GetRefString("SpecificDramaNode"));

                if (Compo.GetValueAsBool("Inverted"))
                    testTunable.Set<TunableBasic>("negate", "True");

                // valid_time_blocks is fetched with Get rather than added, and each of its two
                // flags is written only as False when its box is unchecked. With the defaults,
                // JustBeforeFestival off and DuringFestival on, only pre_festival is set to False
                // and running is left untouched.
                var validTimeBlocks = testTunable.Get<TunableTuple>("valid_time_blocks");

                if (!Compo.GetValueAsBool("JustBeforeFestival"))
                    validTimeBlocks.Set<TunableBasic>("pre_festival", "False");
                if (!Compo.GetValueAsBool("DuringFestival"))
                    validTimeBlocks.Set<TunableBasic>("running", "False");
            }

            private void TuneInFestivalArea(TunableTuple testTunable)
            {
                // The stored option value is cast to AnyYesNo, and mustExist is true, so a
                // PlayerInFestivalArea value has to be present. Yes writes True and No writes
                // False. Any, the default, matches no case, so check_if_on_festival_street is not
                // set at all.
                switch ((AnyYesNo)Compo.GetObject("PlayerInFestivalArea", mustExist: true).Value)
                {
                    case AnyYesNo.Yes:
                        testTunable.SetVariant<TunableBasic>("check_if_on_festival_street", "enabled", "True");
                        break;
                    case AnyYesNo.No:
                        testTunable.SetVariant<TunableBasic>("check_if_on_festival_street", "enabled", "False");
                        break;
                }
            }
        }

        /// <summary>
        /// Backed by uint so that OptionPlug.CreateFromEnum and the cast in TuneInFestivalArea
        /// share the same numbers: Any is 0, Yes is 1 and No is 2. Reordering the members changes
        /// which stored value maps to which choice.
        /// </summary>
        protected enum AnyYesNo : uint
        {
            Any,
            Yes,
            No
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("PlayerInFestivalArea", OptionPlug.CreateFromEnum("Player In Festival Area?", typeof(AnyYesNo), (uint)AnyYesNo.Any), null);

            schema.Add(new RefSchemaItemCreator("SpecificDramaNode")
            {
                PresetDirs = { "DramaNode" },
                Label = "Specific Drama Node (Optional)",
                DefaultType = RefTypes.Input
            });

            schema.Add("JustBeforeFestival", new BooleanPlug("Pass Just Before Festival", false), null);
            schema.Add("DuringFestival", new BooleanPlug("Pass During Festival", true), null);

            schema.Add("Inverted", new BooleanPlug("Inverted", false) { HelpInfo = HelpInfo.CreateSimple("If checked, the test will pass if a festival with the conditions is NOT running.") }, null);
        }
    }
}
