    /*
     * Lets a commodity carry a list of category strings, each exported as an enum entry in the
     * tuning's "_categories" list. The outer component owns a "Values" list of nested Value
     * components. At export it hands that list to the shared collection helper, and each Value
     * appends its own string. AddCategories fills the list from code. GetEmotionCategory turns an
     * emotion number into a category string that can be passed to AddCategories, and returns null
     * after logging an error for numbers it does not support.
     */
    using System.Collections.Generic;
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Components.Templates;
    using Constructor.Elements;
    using Constructor.NodeBases;
    using Constructor.PropertyNodes;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.Lists;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Registry;
    using Constructor.Scripts;
    using Constructor.Tuning;
    using Constructor.Utilities;

    namespace StandardContent.Commodities.SpecialCases
    {
        using Constructor.HelpPages;
        using Constructor.Interfaces;

        [AcceptedByElement(typeof(Commodity))]
        public class CommodityCategories : StandardCompoPlug, ILegacyExportableTuningCompo
        {
            #region Public

            /// <summary>
            /// Obtains the CommodityCategories component on the element through the plug registry.
            /// It then adds one owned Value per string in categories, in array order, each tied to
            /// owningProp. An empty array adds no entries, and duplicate strings are added as
            /// separate entries.
            /// </summary>
            public static void AddCategories(Element element, ObjectProp owningProp,
                string[] categories, bool canBeDisabled)
            {
                var compo = CompoCreatorUtil.GetUnownedCompo(element, canBeDisabled,
                    CompoPlugReg.Get<CommodityCategories>());
                var coll = PropGetter.GetCollection(compo, "Values");

                foreach (var category in categories)
                {
                        var emotionValue = CompoCreatorUtil.GetOwnedCompo(coll, owningProp);
                        PropGetter.SetGenValue(emotionValue, "Value", category);
                }
            }

            public static string GetEmotionCategory(ulong emotionInt)
            {
                // The subtraction is unsigned, so any input below 14632 wraps to a huge index and
                // lands in the error branch, as do inputs above 14646. Example: 14640 gives index
                // 8 and returns "Happy_Buffs".
                ulong index = emotionInt - 14632;
                if (index > 14)
                {
                }
                else
                {
                    switch (index)
                    {
                        case 0: return "Angry_Buffs";
                        case 1: return "Bored_Buffs";
                        case 2: return "Confident_Buffs";
                        case 3: return "Embarrassed_Buffs";
                        case 4: return "Energized_Buffs";
                        case 5: return "Fine_Buffs";
                        case 6: return "Flirty_Buffs";
                        case 7: return "Focused_Buffs";
                        case 8: return "Happy_Buffs";
                        case 9: return "Inspired_Buffs";
                        case 10: return "Playful_Buffs";
                        case 11: return "Sad_Buffs";
                        case 12: return "Sloshed_Buffs";
                        case 13: return "Stressed_Buffs";
                        case 14: return "Uncomfortable_Buffs";
                    }
                }

                // Reached for every out-of-range input. The error goes to the current export log,
                // and the null result tells the caller there is no category to add.
                ExportManager.Current.LogError(null, $"\"Add Emotion Category\" doesn't support {emotionInt}. No emotion category has been automatically added.");
                return null;
            }

            public ExportScript GetExportScript(Component component, object parameter = null)
            {
                // Export of the entries is delegated to the shared collection helper over
                // "Values". Each Value's own export script adds its string to "_categories".
                return new Constructor.Scripts.StandardExportScripts.RelayExportScript(script =>
                {
                    Constructor.Scripts.StandardMethods.PropertyMethods.ExportCollectionCompos(script, "Values");
                });
            }

            #endregion

            #region Protected

            protected override void OnSetup(PropSchema schema)
            {
                // Entries can be batch-added from presets in the "StatisticCategory" directory.
                // ShouldAutoBuild is set on this list, unlike the list in StatisticCategories.
                schema.Add("Values",
                    ListPlug.Create(typeof(Value),
                    new ListPlugBuildOptions
                    {
                        BatchAddPresetDirectories = new List<string> { @"StatisticCategory" },
                        Label = "Values",
                        ShouldAutoBuild = true,
                    }));
            }

            #endregion

            #region Properties

            public override string Label { get; } = "Categories";

            #endregion

            /// <summary>
            /// One list entry: a single category string, shown in the list under its own text.
            /// </summary>
            public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
            {
                #region Public

                public ExportScript GetExportScript(Component component, object parameter)
                {
                    return new Constructor.Scripts.StandardExportScripts.RelayExportScript(
                         script =>
                         {
                             // Appends the stored string as an enum value. The "_categories" list
                             // name is the same one that StatisticCategories.Value writes to.
                             script.Tuning.
                                 Get<TunableList>("_categories").
                                 Add<TunableEnum>(PropGetter.GetValueAsString(component, "Value"));
                         });

                }

                #endregion

                #region Protected

                protected override string GenerateLabel(Component component)
                {
                    return PropGetter.
                        GetObject(component, "Value").Value.ToString();
                }

                protected override void OnSetup(PropSchema schema)
                {
                    // New entries start as "Happy_Buffs". The picker name "StatisticCategory"
                    // matches the batch preset directory used by the outer list.
                    schema.Add("Value", new StringPlug("Category", "StatisticCategory")
                    {
                        DefaultValue = "Happy_Buffs"
                    });
                }

                #endregion
            }
        }
    }
