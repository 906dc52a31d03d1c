/*
 * Lists a career track's levels and generates their tuning defaults from each level's position.
 * The container's build first generates the default performance statistic element with a minimum
 * of -100. It then builds every level entry with one shared LevelData that starts at StartLevel.
 * Each entry's build script configures the level it references, reading per-level tables for base
 * performance and emotion modifiers, then increments the shared counter so the next entry gets the
 * next number. On export each entry appends its reference strings to "career_levels".
 */
using System;
using System.Linq;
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
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Careers.Levels.General;
using StandardContent.Shared.Utilities;
using StandardContent.Statistics;
using StandardContent.Statistics.General;

namespace StandardContent.Careers.Tracks.General
{
	[AcceptedByElement(typeof(CareerTrack))]
	public class CareerTrackLevels : StandardCompoPlug, ILegacyExportableTuningCompo
    {
		/// <summary>
		/// The Statistic element is generated before the level entries are built, so
		/// AdditionalSetup can clone it into each level.
		/// </summary>
		public override BuildScript GetBuildScript(Component component, object parameter) => new RelayBuildScript(script =>
		{
			Constructor.Scripts.StandardMethods.ElementMethods.GenerateElement(
				script.Compo, "Statistic",
				(property, element) =>
				{
					var generalMinValue = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<StatisticMinValue>());
					// The generated statistic gets a minimum of -100.
					PropGetter.SetGenValue(generalMinValue, "MinValue", -100);
				});
			// One LevelData instance is shared by every entry's build script; ValueBuildScript.Run
			// increments it after each entry.
			var elementData = new LevelData
			{
				Level = PropGetter.GetValueAsInt32(script.Compo, "StartLevel")
			};
			Constructor.Scripts.StandardMethods.PropertyMethods.BuildCollectionCompos(script.Compo, "Values",
				elementData);
		});

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript(script => Constructor.Scripts.StandardMethods.PropertyMethods.ExportCollectionCompos((IHasProps)component, "Values", script.Tuning, script.SimDataHandler, (object)null));
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add("Values", ListPlug.Create(typeof(CareerTrackLevels.Value)), null);
			schema.Add(new RefSchemaItemCreator("Statistic", typeof(Statistic))
			{
				Label = "Default Performance Statistic",
				HelpInfo = HelpInfo.CreateSimple("The statistic to track career performance for all levels generated using \"New Element\". This is automatically managed by the career system, but more advanced users can also make manual changes from loot actions or other parts of the mod.")
			});
			// Minimum 1 keeps Data.Level - 1 at zero or above for the table lookups. Branch tracks
			// get this value set by CareerTrackBranches.
			schema.Add("StartLevel", new IntegarPlug
			{
				Label = "Number to consider for first level",
				DefaultValue = 1,
				Minimum = 1,
				HelpInfo = HelpInfo.CreateSimple("When generating Career Level elements with \"New Element\", Mod Constructor will automatically set certain components, such as performance gain, to their ideal values based on how high the level is. This value determines the level to start counting from. If this track is a branch, the value will automatically be set based on the number of levels its parent has. It's usually best not to manually change this.")
			});
		}

		public override string Label { get; } = "Levels";

		public class LevelData
        {
            public int Level { get; set; }
        }

        public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public CareerLevelRefHandler RefHandler { get; } = new CareerLevelRefHandler();

            /// <summary>
            /// The parameter is expected to be the LevelData passed by the container's
            /// BuildCollectionCompos; the cast fails for any other type.
            /// </summary>
            public override BuildScript GetBuildScript(Component component, object parameter) => (BuildScript)new ValueBuildScript()
            {
                RefHandler = RefHandler,
                Data = (LevelData)parameter
            };

            public ExportScript GetExportScript(Component component, object parameter = null)
            {
                // Entries append to one shared "career_levels" list in the order they are
                // exported.
                return new RelayExportScript(script => script.Tuning.Get<TunableList>("career_levels")
                    .AddRange<TunableBasic>(RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value"))));
            }

            protected override string GenerateLabel(Component component) => RefHandler.GenerateLabel(component);

            protected override void OnSetup(PropSchema schema) => schema.Add(RefHandler.OnSetupSchema());
            
            public class ValueBuildScript : BuildScript
            {
                public LevelData Data { get; set; }
                public CareerLevelRefHandler RefHandler { get; set; }
                
                protected override void Run()
                {
                    // The level is incremented after the handler builds this entry. With
                    // StartLevel 1 and three entries, the levels are configured as 1, 2 and 3, and
                    // Data ends at 4.
                    RefHandler.OnBuild(this, AdditionalSetup);
                    Data.Level++;
                }

                private void AdditionalSetup(Property property, Element element)
                {
                    // Base performance comes from the level table in GetBasePerformance.
                    var levelComponent = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<CareerBasePerformance>());
                    PropGetter.SetGenValue(levelComponent, "Value", GetBasePerformance());

                    var modifierComponent = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<CareerEmotionModifiers>());
                    PropGetter.SetGenValue(modifierComponent, "StandardModifier", GetStandardModifier());
                    PropGetter.SetGenValue(modifierComponent, "IdealModifier", GetIdealModifier());

                    var statGain = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<CareerStatistic>());
                    // The parent component's Statistic is cloned into the level's statistic
                    // "Value", so each generated level tracks the track's default statistic.
                    Constructor.Scripts.StandardMethods.PropertyMethods.CloneProp((Property)PropGetter.GetObject(Compo.GetParentCompo(), "Statistic"), statGain, "Value");
                }

                /// <summary>
                /// Lookup by level: level 1 gives index 0 and 10, and level 4 gives 5. Level 12 or
                /// higher goes past the 11 entries and falls back to the last value, 3.
                /// </summary>
                private int GetIdealModifier()
                {
                    var gainArray = new [] { 10, 10, 10, 5, 5, 4, 4, 4, 3, 3, 3 };
                    var levelIndex = Data.Level - 1;
                    return levelIndex < gainArray.Length ? gainArray[levelIndex] : gainArray.Last();
                }

                /// <summary>
                /// Uses the same table and lookup as GetIdealModifier, so both modifiers get equal
                /// values at every level.
                /// </summary>
                private int GetStandardModifier()
                {
                    var gainArray = new [] { 10, 10, 10, 5, 5, 4, 4, 4, 3, 3, 3 };
                    var levelIndex = Data.Level - 1;
                    return levelIndex < gainArray.Length ? gainArray[levelIndex] : gainArray.Last();
                }

                /// <summary>
                /// Base performance falls as the level rises: level 1 gives 60, level 6 gives 15
                /// and level 11 gives 5. Any level past 11 stays at the last entry, 5.
                /// </summary>
                private int GetBasePerformance()
                {
                    var startingLevel = new []
                    {
                        60,
                        50,
                        40,
                        30,
                        20,
                        15,
                        10,
                        8,
                        7,
                        6,
                        5
                    };

                    var levelIndex = Data.Level - 1;
                    return levelIndex < startingLevel.Length ? startingLevel[levelIndex] : startingLevel.Last();
                }
            }
        }
    }
}
