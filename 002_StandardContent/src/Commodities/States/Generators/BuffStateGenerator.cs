/*
 * Generates commodity states from an ordered list of buffs. The outer build script reads the start
 * value, step and last-length settings into one BuffGeneratorInfo and builds each Values entry
 * with it as the parameter. Each entry's ValueBuildScript walks the buffs or input strings its
 * reference yields. For each one it fetches a CommodityStates value, gives it the running Current
 * as its threshold, attaches the buff and reason, and then advances Current by IncreaseBy. An
 * extra final state is added only when LengthOfLastValue is not 0.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Utilities;
using StandardContent.Buffs;
using StandardContent.Shared.Utilities;

namespace StandardContent.Commodities.States.Generators
{
    [AcceptedByElement(typeof(Commodity), 1)]
    public class BuffStateGenerator : SelfGeneratorCompoBase
    {
        public int CurrentStateValue { get; set; }

        public override BuildScript GetBuildScript(Component component, object parameter)
        {
            return new RelayBuildScript(script =>
            {
                // The start value seeds both Current, which ValueBuildScript advances, and
                // StartStateValue, which keeps the original.
                var startStateValue = PropGetter.GetValueAsInt32(script.Compo, "StartStateValue");

                // The info object made here is the build parameter for the list entries.
                // ValueBuildScript casts it back and changes its Current as it assigns thresholds.
                script.BuildCollectionCompos("Values", new BuffGeneratorInfo()
                {
                    Current = startStateValue,
                    StartStateValue = startStateValue,
                    IncreaseBy = PropGetter.GetValueAsInt32(script.Compo, "IncreaseBy"),
                    IncreaseByMultiplier = PropGetter.GetValueAsDouble(script.Compo, "IncreaseByMultiplier"),
                    LengthOfLastValue = PropGetter.GetValueAsInt32(script.Compo, "LengthOfLastValue")
                });
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            // Each Values entry is a Value component referencing Buff elements. One entry can
            // yield several buffs, and each buff gets its own state.
            schema.Add("Values", ListPlug.Create(typeof(Value), typeof(Buff)));

            schema.Add("StartStateValue", new IntegarPlug()
            {
                Label = "Start State Value",
                Minimum = 0,
                Increment = 60,
                DefaultValue = 0
            });

            schema.Add("IncreaseBy", new IntegarPlug()
            {
                Label = "Increase By",
                Minimum = 0,
                Increment = 60,
                DefaultValue = 240
            });

            schema.Add("IncreaseByMultiplier", new DoublePlug()
            {
                Label = "Increase By Multiplier Per State",
                Minimum = 0.0,
                DefaultValue = 1,
                Increment = 0.2,
            });
            schema.Add("LengthOfLastValue", new IntegarPlug()
            {
                Label = "Length of Last Value",
                Minimum = 0,
                Increment = 60,
                DefaultValue = 0,
            });
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Automatically generates states at incremental values using a list of buffs. This works with buffs that use the \"Is Snippet\" feature.");

        public override string Label { get; } = "Buff State Generator";

        /// <summary>
        /// One list entry. Its build script turns the entry's buff reference into generated states
        /// on the commodity's CommodityStates component.
        /// </summary>
        protected class Value : ListValueComponentPlug
        {
            /// <summary>
            /// The handler defines the Value prop in OnSetup and creates it in the build script.
            /// Its flags add Reason and Emotion, and Reason is later copied onto every state this
            /// entry generates.
            /// </summary>
            protected RefPropHandler Handler { get; } = new BuffRefHandler()
            {
                IncludeOptions = BuffRefHandlerFlags.IncludeReason | BuffRefHandlerFlags.IncludeEmotion,
                PropId = "Value",
                PropLabel = "Value"
            };

            public override BuildScript GetBuildScript(Component component, object parameter)
            {
                // The parameter must be the BuffGeneratorInfo from the outer build script; an
                // object of any other type makes this cast throw InvalidCastException.
                return new ValueBuildScript()
                {
                    Handler = Handler,
                    BuffGeneratorInfo = (BuffGeneratorInfo)parameter
                };
            }

            public static int CurrentStateValue { get; set; }

            public override string Label { get; }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(Handler.OnSetupSchema());
            }

            protected class ValueBuildScript : BuildScript
            {
                public BuffGeneratorInfo BuffGeneratorInfo { get; set; }

                public RefPropHandler Handler { get; set; }

                protected override void Run()
                {
                    Handler.OnBuild(this, null); //add the "Value" prop

                    var ValueProp = Compo.GetObject("Value");
                    int i = 0;

                    // Null items are skipped before i or Current moves, so they use neither a slot
                    // nor a threshold. For example, with start 0, step 240 and three buffs, the
                    // states get 0, 240 and 480, and Current ends at 720.
                    foreach (var obj in SnippetSupportedElementGetter.GetElementsOrInputString(ValueProp))
                    {
                        if (obj == null)
                            continue;

                        var stateComponent = GetStateComponent(i);
                        stateComponent.GetObject("Value").SetGenValue(BuffGeneratorInfo.Current);

                        // An Element is stored as an existing-element reference; any other item is
                        // taken as a typed input string.
                        if (obj is Element)
                            ExistingRefType.SetGenElement(stateComponent.GetObject("Buff"), (Element)obj);
                        else
                            InputRefType.SetGeneratedInput(stateComponent.GetObject("Buff"), (string)obj);

                        // Reason comes from the entry's Value prop, so every state generated from
                        // one entry shares it.
                        stateComponent.GetObject("Buff").SetGenValue("Reason", ValueProp.GetValueAsObject("Reason"));

                        i++;
                        BuffGeneratorInfo.Current += BuffGeneratorInfo.IncreaseBy;
                    }

                    if (BuffGeneratorInfo.LengthOfLastValue == 0) //this means we don't need to make another state  because the last one will be used when we don't want the buff anymore
                        return;

                    // Subtracting the step recovers the last threshold assigned. In the example,
                    // 720 − 240 = 480, and a LengthOfLastValue of 120 puts a final state at 600 in
                    // slot 3, with no buff set by this code.
                    var lastValue = BuffGeneratorInfo.Current - BuffGeneratorInfo.IncreaseBy;
                    GetStateComponent(i).GetObject("Value").SetGenValue(lastValue + BuffGeneratorInfo.LengthOfLastValue);
                }

                /// <summary>
                /// Gets the commodity's CommodityStates component from the parent element, then the
                /// state value in its Values collection owned by this entry's Value prop and the
                /// slot number. Each pair of entry and slot therefore names one state.
                /// </summary>
                private IHasProps GetStateComponent(int slot)
                {
                    return CompoCreatorUtil.GetOwnedCompo(
                          CompoCreatorUtil.GetUnownedCompo(Compo.GetParentElement(), true, CompoPlugReg.Get<CommodityStates>()).GetCollection("Values"),
                          new CompoOwner(Compo.GetObject("Value"), slot),
                          true,
                          CompoPlugReg.Get<CommodityStates.Value>());
                }
            }
        }
    }
    
    /// <summary>
    /// Carries the generator settings and the running threshold Current from the outer build script
    /// to each entry's build script. ValueBuildScript changes only Current.
    /// </summary>
    public class BuffGeneratorInfo
    {
        public int Current { get; set; }

        public int IncreaseBy { get; set; }

        public double IncreaseByMultiplier { get; set; }

        public int StartStateValue { get; set; }

        public int LengthOfLastValue { get; set; }
        
    }
}
