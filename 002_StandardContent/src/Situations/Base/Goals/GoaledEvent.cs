/*
 * Adds goals to a Situation element: this component holds a list of goal-set references plus
 * bronze, silver and gold score thresholds and rewards, and writes them into the situation's
 * tuning. OnSetup declares the Goals list, the three Delta integers and each tier's reward
 * properties. OnBuild then builds the listed goal-set components and has each reward handler build
 * its reward. OnExport reads those same property ids back, so the ids used in OnSetup, the
 * handlers' PropId values and the export lookups must stay in step.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Careers.Base;
using StandardContent.Situations.GoalSet;
using StandardContent.Shared.Utilities;

namespace StandardContent.Situations.Base.Goals
{
    [AcceptedByElement(typeof(Situation),0)]
    public class GoaledEvent : StandardCompoPlug,
        IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex(
            @"If this component exists, the event will have goals.",
            @"GoaledEvents", 
            @"More About Goaled Events");
        public override string GroupLabel { get; } = "Goals";
        public override string Label { get; } = "Goaled Event";
        
        /// <summary>
        /// Each medal tier has its own handler. Its PropId is the key OnExport passes to PropGetter
        /// for the reward, so renaming BronzeReward here without renaming it in OnExport leaves the
        /// bronze reward unexported. IncludeRewardObject and IsHouseholdReward are set the same way
        /// on all three tiers.
        /// </summary>
        public RewardRefHandler BronzeRefHandler { get; } = new RewardRefHandler()
        {
            PropId = "BronzeReward",
            PropLabel = "Bronze Reward",
            
            DefaultRefType = RefTypes.Input,
            IncludeRewardObject = true,
            
            AutoNotificationTitle = @"0xF01CDC0E",
            AutoName = @"0x7BAE84B7",
            AutoIcon = new ImagePropValue()
            {
                InstanceKeyString = @"2f7d0004:00000000:a48de2be8a7a25fc",
                DisplayPath = @"Icons/BG Events/EventGoal_RewardBronze a48de2be8a7a25fc.png"
            },
            IsHouseholdReward = true
        };
        
        /// <summary>
        /// Same setup as the bronze handler except for the property id, label, name string and
        /// icon. When you change one tier's handler, keep the three in parallel.
        /// </summary>
        public RewardRefHandler SilverRefHandler { get; } = new RewardRefHandler()
        {
            PropId = "SilverReward",
            PropLabel = "Silver Reward",
            
            DefaultRefType = RefTypes.Input,
            IncludeRewardObject = true,
            
            AutoNotificationTitle = @"0xF01CDC0E",
            AutoName = @"0x9EE3B64F",
            AutoIcon = new ImagePropValue()
            {
                InstanceKeyString = @"2f7d0004:00000000:d194f1042cab4b2f",
                DisplayPath = @"Icons/BG Events/EventGoal_RewardSilver d194f1042cab4b2f.png"
            },
            IsHouseholdReward = true
        };
        
        public RewardRefHandler GoldRefHandler { get; } = new RewardRefHandler()
        {
            PropId = "GoldReward",
            PropLabel = "Gold Reward",
            
            DefaultRefType = RefTypes.Input,
            IncludeRewardObject = true,
            
            AutoNotificationTitle = @"0xF01CDC0E",
            AutoName = @"0x85BAD94B",
            AutoIcon = new ImagePropValue()
            {
                InstanceKeyString = @"2f7d0004:00000000:5b5e8aec109cc09e",
                DisplayPath = @"Icons/BG Events/EventGoal_RewardGold 5b5e8aec109cc09e.png"
            },
            IsHouseholdReward = true
        };

        
        /// <summary>
        /// List item plug for the Goals list. Each entry holds a single reference named Value to a
        /// SituationGoalSet, and ShouldAutoBuild is set on that reference.
        /// </summary>
        public class Value : ListValueComponentPlug
        {
            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(SituationGoalSet))
                {
                    ShouldAutoBuild = true
                });
            }
        }
        
        
        /// <summary>
        /// args.Compo is the component being exported and args.Tun is the tuning being written. The
        /// goal sets go out first, as minor_goal_chains. Then each medal tier under _level_data
        /// gets its fixed audio sting and description, its reward property, and a score_delta only
        /// when one is needed.
        /// </summary>
        public void OnExport(ExportScriptParams args, object parameter)
        {
            var tun = args.Tun;
            var comp = args.Compo;

            // Every entry of the Goals collection is exported as a reference string into the
            // minor_goal_chains list.
            tun.ListReferenceExportStrings(@"minor_goal_chains", comp.GetCollection(@"Goals"));

            var levelData = tun.Get<TunableTuple>("_level_data"); 
            {
                var bronze = levelData.Get<TunableTuple>(@"bronze");
                {
                    bronze.Set(@"audio_sting_on_end", @"39b2aa4a:00000000:ab5a46da20a9933e");
                    bronze.Set(@"level_description", @"0x9224E9B0");
                    
                    bronze.Set(@"reward", PropGetter.GetObject(comp, @"BronzeReward"));
 
                    // score_delta is written only when the value is not 30; at 30 it is left out
                    // of the tuning. For example, BronzeDelta at its default of 100 is written,
                    // but if set to 30 it is skipped.
                    if(comp.GetValueAsInt32("BronzeDelta") != 30)
                        bronze.Set(@"score_delta", PropGetter.GetObject(comp, @"BronzeDelta"));
                }
                
                var silver = levelData.Get<TunableTuple>(@"silver");
                {
                    silver.Set(@"audio_sting_on_end", @"39b2aa4a:00000000:764f258591d31291");
                    silver.Set(@"level_description", @"0x20CAEAD3");
                    
                    silver.Set(@"reward", PropGetter.GetObject(comp, @"SilverReward"));    
                    
                    // SilverDelta defaults to 30 in OnSetup, so an untouched silver tier writes no
                    // score_delta. A value of 40 would be written.
                    if(comp.GetValueAsInt32("SilverDelta") != 30)
                        silver.Set(@"score_delta", PropGetter.GetObject(comp, @"SilverDelta")); 
                }
                
                var gold = levelData.Get<TunableTuple>(@"gold");
                {
                    gold.Set(@"audio_sting_on_end", @"39b2aa4a:00000000:d8c1e87a034f9d7c");
                    gold.Set(@"level_description", @"0x82AD9EEA");
                    
                    gold.Set(@"reward", PropGetter.GetObject(comp, @"GoldReward"));
                    
                    // GoldDelta also defaults to 30, so it follows the same rule as silver.
                    if(comp.GetValueAsInt32("GoldDelta") != 30)
                        gold.Set(@"score_delta", PropGetter.GetObject(comp, @"GoldDelta")); 
                }

                // This component has no reward or score property for the tin tier, so only its
                // audio sting is set.
                var tin = levelData.Get<TunableTuple>(@"tin");
                {
                    tin.Set(@"audio_sting_on_end", @"39b2aa4a:00000000:2bc6622e0da945df");
                }
            }
        }

        /// <summary>
        /// Builds the goal-set components listed in Goals first, then each tier's reward through
        /// its handler, all against the same component.
        /// </summary>
        protected override void OnBuild(Component compo, object parameter)
        {
            PropertyMethods.BuildCollectionCompos(compo, "Goals");
            
            BronzeRefHandler.OnBuild(compo);
            SilverRefHandler.OnBuild(compo);
            GoldRefHandler.OnBuild(compo);
        }

        /// <summary>
        /// Declares every property the rest of the class reads by id: Goals, the three Delta
        /// integers, and each handler's reward schema. The Delta plugs step by 10 and cannot go
        /// below 0.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Goals",
                ListPlug.Create(typeof(Value),
                    typeof(SituationGoalSet)));

            schema.Add("BronzeDelta", new IntegarPlug()
            {
                Label = @"Score Required for Bronze",
                DefaultValue = 100,
                Increment = 10,
                Minimum = 0
            });
            schema.Add(BronzeRefHandler.OnSetupSchema());
            
            schema.Add("SilverDelta", new IntegarPlug()
            {
                Label = @"Score Required for Silver",
                DefaultValue = 30,
                Increment = 10,
                Minimum = 0
            });
            schema.Add(SilverRefHandler.OnSetupSchema());
            
            schema.Add("GoldDelta", new IntegarPlug()
            {
                Label = @"Score Required for Gold",
                DefaultValue = 30,
                Increment = 10,
                Minimum = 0
            });
            schema.Add(GoldRefHandler.OnSetupSchema());
        }
    }
}
