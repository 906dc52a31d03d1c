/*
 * A configurable Sim Info test condition covering age, ability to age up, gender, played state,
 * selection, NPC status, species and participant. OnSetup declares checkboxes and Any/Yes/No style
 * options. Run calls one helper per concern, and each helper reads its keys back and writes a
 * field only when the setting narrows the test. The result is a sparse "sim_info" variant, where
 * untouched defaults mostly produce no field. The element is accepted in both TestConditionSet and
 * HolidayTestConditionSet.
 */
using Constructor.Attributes;
using Constructor.Utilities;
using Constructor.Interfaces;
using Constructor.Tuning;
using Constructor.Scripts;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using StandardContent.Shared;

namespace StandardContent.TestConditions.SimInfo
{
    [AcceptedByElement(typeof(TestConditionSet))]
    [AcceptedByElement(typeof(HolidayTestConditionSet))]
    public class SimInfoTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        /// <summary>
        /// The values are compared as uint in TuneYesNoAny: Any is 0, Yes is 1 and No is 2. Because
        /// 0 is also the schema default, untouched options export nothing.
        /// </summary>
        public enum YesNoAny : uint
        {
            Any,
            Yes,
            No,
        }

        /// <summary>
        /// The values are Any 0, Male 1 and Female 2, and only Male and Female produce a gender
        /// field.
        /// </summary>
        public enum Genders : uint
        {
            Any,
            Male,
            Female,
        }

        public override bool AllowMultiple => true;

        public override string GroupLabel => "Sim Info";

        public override string Label => "Sim Info";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            TestConExportParams par = (TestConExportParams)parameter;
            return new NewExportScript()
            {
                AutoParticipant = par.AutoParticipant,
            };
        }

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.AddVariant<TunableTuple>("sim_info");
            }
            protected override void Run(TunableTuple testTunable)
            {
                TuneAges(testTunable);
                // CanAgeUp is the only yes/no option written under the "specified" variant. The
                // others use the default "enabled".
                TuneYesNoAny(testTunable, "CanAgeUp", "can_age_up", "specified");
                TuneGenders(testTunable);
                TuneYesNoAny(testTunable, "HasBeenPlayed", "has_been_played");
                TuneYesNoAny(testTunable, "IsSelectedSim", "is_active_sim");
                TuneYesNoAny(testTunable, "IsNPC", "npc");
                TuneSpecies(testTunable);
                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "who", "Participant", AutoParticipant);
            }

            /// <summary>
            /// When all seven ages are ticked there is no age filter, so the ages field is left
            /// unset rather than listing every age. Otherwise the ticked ages go into a "specified"
            /// list in life-stage order. Ticking only Teen and Adult gives TEEN, ADULT, and ticking
            /// none gives an empty specified list.
            /// </summary>
            private void TuneAges(TunableTuple testTunable)
            {
                bool allowBaby = PropGetter.GetValueAsBool(Compo, "AllowBaby");
                bool allowToddler = PropGetter.GetValueAsBool(Compo, "AllowToddler");
                bool allowChild = PropGetter.GetValueAsBool(Compo, "AllowChild");
                bool allowTeen = PropGetter.GetValueAsBool(Compo, "AllowTeen");
                bool allowYoungAdult = PropGetter.GetValueAsBool(Compo, "AllowYoungAdult");
                bool allowAdult = PropGetter.GetValueAsBool(Compo, "AllowAdult");
                bool allowElder = PropGetter.GetValueAsBool(Compo, "AllowElder");
                if (allowBaby && allowToddler && allowChild && allowTeen && allowYoungAdult && allowAdult && allowElder)
                    return;
                TunableList list = testTunable.SetVariant<TunableList>("ages", "specified");
                if (allowBaby)
                    list.Add<TunableEnum>("BABY");
                if (allowToddler)
                    list.Add<TunableEnum>("TODDLER");
                if (allowChild)
                    list.Add<TunableEnum>("CHILD");
                if (allowTeen)
                    list.Add<TunableEnum>("TEEN");
                if (allowYoungAdult)
                    list.Add<TunableEnum>("YOUNGADULT");
                if (allowAdult)
                    list.Add<TunableEnum>("ADULT");
                if (allowElder)
                    list.Add<TunableEnum>("ELDER");
            }

            /// <summary>
            /// Reads the raw option value. If it is not a uint, or it is Any (0), no gender field
            /// is written. A value of 2 writes gender as specified FEMALE.
            /// </summary>
            private void TuneGenders(TunableTuple testTunable)
            {
                object genders = PropGetter.GetValueAsObject(Compo, "Gender");
                if (genders is uint u)
                {
                    switch (u)
                    {
                        case (uint)Genders.Male:
                            testTunable.SetVariant<TunableBasic>("gender", "specified", "MALE");
                            break;
                        case (uint)Genders.Female:
                            testTunable.SetVariant<TunableBasic>("gender", "specified", "FEMALE");
                            break;
                        default:
                            break;
                    }
                }
            }

            /// <summary>
            /// As in TuneAges, all three boxes ticked means no filter. With the schema defaults
            /// (human only) the result is a species list holding just HUMAN. Here the list is
            /// fetched from inside the tuple that the "specified" variant returns, whereas ages
            /// uses the variant itself as the list.
            /// </summary>
            private void TuneSpecies(TunableTuple testTunable)
            {
                bool human = PropGetter.GetValueAsBool(Compo, "AllowHuman");
                bool cat = PropGetter.GetValueAsBool(Compo, "AllowCat");
                bool dog = PropGetter.GetValueAsBool(Compo, "AllowDog");
                if (human && cat && dog)
                    return;
                TunableList list = testTunable.SetVariant<TunableTuple>("species", "specified").Get<TunableList>("species");
                if (human)
                    list.Add<TunableEnum>("HUMAN");
                if (cat)
                    list.Add<TunableEnum>("CAT");
                if (dog)
                    list.Add<TunableEnum>("DOG");
            }

            /// <summary>
            /// Maps an option to a "True" or "False" basic value under the given variant name, and
            /// Any or a non-uint value leaves the field out. For example, IsNPC set to No (2)
            /// writes npc as enabled "False".
            /// </summary>
            private void TuneYesNoAny(TunableTuple testTunable, string propertyId, string tunableName, string variantName = "enabled")
            {
                object yesNoAny = PropGetter.GetValueAsObject(Compo, propertyId);
                if (yesNoAny is uint u)
                {
                    switch (u)
                    {
                        case (uint)YesNoAny.No:
                            testTunable.SetVariant<TunableBasic>(tunableName, variantName, "False");
                            break;
                        case (uint)YesNoAny.Yes:
                            testTunable.SetVariant<TunableBasic>(tunableName, variantName, "True");
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Every key registered here must match a PropGetter key in the export script. Ages default
        /// to all ticked, so a fresh component writes no age filter. Species default to human only,
        /// so a fresh component does write a species list.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("AllowBaby", new BooleanPlug("Allow Baby", true));
            schema.Add("AllowToddler", new BooleanPlug("Allow Toddler", true));
            schema.Add("AllowChild", new BooleanPlug("Allow Child", true));
            schema.Add("AllowTeen", new BooleanPlug("Allow Teen", true));
            schema.Add("AllowYoungAdult", new BooleanPlug("Allow Young Adult", true));
            schema.Add("AllowAdult", new BooleanPlug("Allow Adult", true));
            schema.Add("AllowElder", new BooleanPlug("Allow Elder", true));
            schema.Add("CanAgeUp", OptionPlug.CreateFromEnum("Can Age Up", typeof(YesNoAny), 0u));
            schema.Add("Gender", OptionPlug.CreateFromEnum("Gender", typeof(Genders), 0u));
            schema.Add("HasBeenPlayed", OptionPlug.CreateFromEnum("Has Been Played", typeof(YesNoAny), 0u));
            schema.Add("IsSelectedSim", OptionPlug.CreateFromEnum("Is the Selected Sim", typeof(YesNoAny), 0u));
            schema.Add("IsNPC", OptionPlug.CreateFromEnum("Is NPC", typeof(YesNoAny), 0u));
            schema.Add("AllowHuman", new BooleanPlug("Allow Human", true));
            schema.Add("AllowDog", new BooleanPlug("Allow Dog", false));
            schema.Add("AllowCat", new BooleanPlug("Allow Cat", false));
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
        }
    }
}
