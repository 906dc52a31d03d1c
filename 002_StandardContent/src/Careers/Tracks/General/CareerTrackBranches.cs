/*
 * Lists the branch tracks of a career track, with each list entry holding a reference to another
 * career track. When an entry builds a referenced track, AdditionalSetup gives that track a levels
 * component whose start level continues after the parent's levels. The component also copies the
 * parent's performance statistic and, if the parent has one, its overmax component. On export the
 * container delegates to every entry, and each entry appends its reference strings to the track's
 * "branches" list.
 */
using System;
using System.Linq;
using StandardContent.Shared.Utilities;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Utilities;
using Constructor.Tuning;

namespace StandardContent.Careers.Tracks.General
{
    [AcceptedByElement(typeof(CareerTrack))]
    public class CareerTrackBranches : StandardCompoPlug, ILegacyExportableTuningCompo    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // Every entry in "Values" exports into the same tuning and simdata handler, so their
            // strings accumulate in one "branches" list.
            return new RelayExportScript((Action<ExportScript>)(script => Constructor.Scripts.StandardMethods.PropertyMethods.ExportCollectionCompos((IHasProps)component, "Values", script.Tuning, script.SimDataHandler, null)));
        }

        protected override void OnSetup(PropSchema schema) => schema.Add("Values", (PropPlugBase)ListPlug.Create(typeof(CareerTrackBranches.Value), new ListPlugBuildOptions()
        {
            ShouldAutoBuild = true
        }), (PropSchemaItemCollection)null);

        public override string Label { get; } = "Branches";

        public class LevelData
        {
            public int Level { get; set; }
        }

        public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo        {
            public CareerTrackRefHandler RefHandler { get; } = new CareerTrackRefHandler();

            /// <summary>
            /// Each call returns a new build script, but all of them share this plug's RefHandler
            /// instance.
            /// </summary>
            public override BuildScript GetBuildScript(Component component, object parameter) => (BuildScript)new CareerTrackBranches.Value.ValueBuildScript()
            {
                RefHandler = this.RefHandler
            };
            
            public ExportScript GetExportScript(Component component, object parameter = null)
            {
                // The referenced value's export strings are appended, so several entries add to a
                // single list rather than replacing it.
                return new RelayExportScript(script => script.Tuning.Get<TunableList>("branches")
                    .AddRange<TunableBasic>(RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value"))));
            }

            protected override string GenerateLabel(Component component) => RefHandler.GenerateLabel(component);

            protected override void OnSetup(PropSchema schema) => schema.Add(this.RefHandler.OnSetupSchema());

            public class ValueBuildScript : BuildScript
            {
                public CareerTrackRefHandler RefHandler { get; set; }

                /// <summary>
                /// AdditionalSetup is passed to the reference handler as a callback taking the
                /// property and element.
                /// </summary>
                protected override void Run()
                => RefHandler.OnBuild(this, AdditionalSetup);

                private void AdditionalSetup(Property property, Element element)
                {
                    // Without a levels component on the parent track nothing is set up, and the
                    // overmax copy below is skipped as well.
                    var parentLevels = CompoFinderUtil.GetFirstCompo(Compo.GetParentElement(), CompoPlugReg.Get<CareerTrackLevels>());
                    if (parentLevels == null) return;

                    var levelComponent = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<CareerTrackLevels>());
                    // Sets IsGeneratorExpanded to true on the branch's levels component.
                    levelComponent.IsGeneratorExpanded = true;

                    // The branch continues numbering from its parent. For example, a parent with 4
                    // level entries and StartLevel 1 gives the branch StartLevel 5.
                    var startLevel = CompoFinderUtil.GetAllCompos(PropGetter.GetCollection(parentLevels, "Values"), true, null).Count() + PropGetter.GetValueAsInt64(parentLevels, "StartLevel");
                    PropGetter.SetGenValue(levelComponent, "StartLevel", startLevel);
                    // The branch's levels reuse the parent's performance statistic, so generated
                    // branch levels copy the same one.
                    Constructor.Scripts.StandardMethods.PropertyMethods.CloneProp(parentLevels, "Statistic", levelComponent, "Statistic");

                    // This copy pairs with CareerTrackOvermax's export, which writes nothing on a
                    // track that has a Branches component.
                    var parentOvermax = CompoFinderUtil.GetFirstCompo(Compo.GetParentElement(), CompoPlugReg.Get<CareerTrackOvermax>());
                    if (parentOvermax == null) return;

                    CompoCloner.CloneCompo(element, parentOvermax);
                }
            }
        }
    }
}
