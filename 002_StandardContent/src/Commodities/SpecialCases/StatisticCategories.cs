    /*
     * Gives a commodity a list of statistic tag strings, each exported as an enum entry in the
     * tuning's "_categories" list. The outer component owns a "Values" list of nested Value
     * components and hands its export to the collection helper. Each Value then appends its own
     * string. The structure matches CommodityCategories, but presets and the picker use
     * "StatisticTag" and the list is not auto-built.
     */
    using System.Collections.Generic;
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
    using Constructor.Tuning;
    using Constructor.Utilities;

    namespace StandardContent.Commodities.SpecialCases
    {
        [AcceptedByElement(typeof(Commodity))]
        public class StatisticCategories : StandardCompoPlug, ILegacyExportableTuningCompo
        {
            #region Public

            public ExportScript GetExportScript(Component component, object parameter = null)
            {
                return new Constructor.Scripts.StandardExportScripts.RelayExportScript(script =>
                {
                    Constructor.Scripts.StandardMethods.PropertyMethods.ExportCollectionCompos(script, "Values");
                });
            }

            #endregion

            #region Protected

            protected override void OnSetup(PropSchema schema)
            {
                // Batch-add presets come from the "StatisticTag" directory. Unlike
                // CommodityCategories, ShouldAutoBuild is not set here.
                schema.Add("Values",
                    ListPlug.Create(typeof(Value),
                    new ListPlugBuildOptions { BatchAddPresetDirectories = new List<string> { @"StatisticTag" }, Label = "Values" }));
            }

            #endregion

            #region Properties

            public override string GroupLabel { get; } = "Special Cases";
            public override string Label { get; } = "Statistic Categories";

            #endregion

            /// <summary>
            /// One tag entry, labelled in the list with its own stored text.
            /// </summary>
            public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
            {
                #region Public

                public ExportScript GetExportScript(Component component, object parameter)
                {
                    return new Constructor.Scripts.StandardExportScripts.RelayExportScript(
                         script =>
                         {
                             // Adds to "_categories", the same list name that
                             // CommodityCategories.Value writes to, so both components feed a list
                             // of that name.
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
                    // New tags default to "Happy_Buffs". The picker name "StatisticTag" matches
                    // the batch preset directory used by the outer list.
                    schema.Add("Value", new StringPlug("Tag", "StatisticTag")
                    {
                        DefaultValue = "Happy_Buffs"
                    });
                }

                #endregion
            }
        }
    }
