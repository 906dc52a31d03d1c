    /*
     * Marks a commodity so that its exported tuning sets "_add_if_not_in_tracker" to False. The
     * component has no properties, so adding it is the whole setting.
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
        public class CommodityNoAddIfNotInTracker : StandardCompoPlug, IExportableTuningCompo
        {
            #region Public

            /// <summary>
            /// Writes the value as the literal text "False" through TunableBasic. Nothing in this
            /// component ever writes True.
            /// </summary>
            public void OnExport(ExportScriptParams args, object parameter)
            {
                args.Tun.Set<TunableBasic>("_add_if_not_in_tracker", "False");
            }

            #endregion

            #region Properties

            public override string GroupLabel { get; } = "Special Cases";
            public override string Label { get; } = "Do Not Add if Not in Tracker";
            /// <summary>
            /// The help text keeps "&amp;#xA;" XML line-feed escapes inside the C# string. Its
            /// closing note states that adding the component forces the value to FALSE.
            /// </summary>
            public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
                "TDESC Description: If True, when we try to add or set the commodity, we will add&#xA;" +
                "the commodity to the tracker if the tracker doesn't already have&#xA;it.&#xA;&#xA;" +
                "e.g If a sim uses the toilet and we update bladder when that sim&#xA;" +
                "doesn't have the bladder commodity in his/her tracker, we will&#xA;" +
                "add the bladder commodity to that sim. &#xA;&#xA;" +
                "Set this to false for the case of NPC behavior commodities like&#xA;" +
                "Being a Maid or Being a Burglar. (NOTE: Adding this component will set the value to FALSE)");

            #endregion
        }
    }
