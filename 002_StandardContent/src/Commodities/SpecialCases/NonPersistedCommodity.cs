    /*
     * Marks a commodity as non-persisted: when this component is present, export sets
     * "persisted_tuning" to False. It holds no properties, so its presence alone decides the
     * setting.
     */
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.HelpPages;
    using Constructor.Interfaces;
    using Constructor.Scripts;
    using Constructor.Tuning;

    namespace StandardContent.Commodities.SpecialCases
    {
        [AcceptedByElement(typeof(Commodity))]
        public class NonPersistedCommodity : StandardCompoPlug, IExportableTuningCompo
        {
            #region Public

            /// <summary>
            /// The value is written as the literal text "False". The component offers no way to
            /// write True.
            /// </summary>
            public void OnExport(ExportScriptParams args, object parameter)
            {
                args.Tun.Set<TunableBasic>("persisted_tuning", "False");
            }

            #endregion

            #region Properties

            public override string GroupLabel { get; } = "Special Cases";
            public override string Label { get; } = "Non-Persisted";
            public override HelpInfo CompoHelp { get; } =
                HelpInfo.CreateSimple("If this component is added, the " +
                "commodity will NOT persist when saving and reloading or " +
                "changing lots. If the commodity is part of a buff, as opposed " +
                "to being added using a loot action, it will be reset to the " +
                "default value.");

            #endregion
        }
    }
