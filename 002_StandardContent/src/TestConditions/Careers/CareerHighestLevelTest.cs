/*
 * Defines a career test condition that checks the highest level a Sim has ever reached, either in
 * any career or only in careers chosen through a whitelist and a blacklist. SetupCareerSchema adds
 * two lists of career entries, a required count of careers and a level threshold. At export,
 * GetExportScript returns a NewExportScript. That script selects the highest_level_achieved test
 * type and writes each property into the tuple it gets back. Each list entry is a nested component
 * with its own export script. That script casts its parameter to TunableTuple, so it depends on
 * being handed the career test tuple that RunCareer passes along.
 */
using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.TestConditions.Careers;

[AcceptedByElement(typeof(TestConditionSet))]
public class CareerHighestLevelTest : CareerTestBase, ILegacyExportableTuningCompo
{
    public override bool AllowMultiple { get; } = true;

    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests for the highest level the Sim has ever had in a career, a list of careers or in general, even if the Sim has quit or been demoted.");

    public override string GroupLabel { get; } = "Careers";

    public override string Label { get; } = "Career Highest Level Test";

    /// <summary>
    /// Casts the parameter straight to TestConExportParams, so a parameter of another type throws
    /// on the cast and a null one throws when AutoParticipant is read. The AutoParticipant value is
    /// carried into the script for the participant export done in the shared Run.
    /// </summary>
    public ExportScript GetExportScript(Component component, object parameter = null)
    {
        return new NewExportScript
        {
            AutoParticipant = ((TestConExportParams)parameter).AutoParticipant
        };
    }

    protected override void SetupCareerSchema(PropSchema schema)
    {
        // Whitelist entries are WhitelistValue components. The batch-add presets come from the
        // Career directory, so several careers can be added at once.
        schema.Add("Whitelist", ListPlug.Create(typeof(WhitelistValue), new ListPlugBuildOptions
        {
            BatchAddPresetDirectories = new List<string> { "Career" },
            Label = "Whitelist",
            HelpInfo = HelpInfo.CreateSimple("If not empty, only careers in this list will be checked.")
        }));

        // Blacklist entries are BlacklistValue components. At export they accumulate into one
        // career_blacklist list in the same tuple.
        schema.Add("Blacklist", ListPlug.Create(typeof(BlacklistValue), new ListPlugBuildOptions
        {
            BatchAddPresetDirectories = new List<string> { "Career" },
            Label = "Blacklist",
            HelpInfo = HelpInfo.CreateSimple("Any career in this list will not be checked.")
        }));

        // Has a minimum of 1, so the exported careers_to_find is never zero. For example, a value
        // of 2 means two careers must meet the level requirement at the same time.
        schema.Add("NumberOfCareers", new IntegarPlug
        {
            Label = "Number of Careers",
            DefaultValue = 1,
            Minimum = 1,
            HelpInfo = HelpInfo.CreateSimple("The number of careers that must meet the requirements at the same time.")
        });

        // The comparison and value items are exported together as the passing_threshold tuple in
        // RunCareer, so their names must match the ones read there.
        schema.Add(Shared.ThresholdUtil.CreateComparisonItem("LevelComparison", 1U, "Level Comparison"));
        schema.Add(Shared.ThresholdUtil.CreateValueItem("LevelValue", 10, "Level", 1, int.MinValue));
    }

    protected class NewExportScript : CareerTestExportScriptBase
    {
        /// <summary>
        /// Sets the test_type variant of the test tuple to highest_level_achieved and returns that
        /// variant's inner tuple, which RunCareer fills.
        /// </summary>
        protected override TunableTuple GetCareerTestTunable(TunableTuple testTunable)
        {
            return testTunable
                .SetVariant<TunableTuple>("test_type", "highest_level_achieved");
        }

        /// <summary>
        /// Exports the list entries first, then the count, then the threshold. Only a whitelist
        /// entry sets careers_to_check to its enabled variant, so an empty whitelist leaves that
        /// field untouched by this code.
        /// </summary>
        protected override void RunCareer(TunableTuple careerTestTunable)
        {
            this.ExportCollectionCompos("Whitelist", careerTestTunable);
            this.ExportCollectionCompos("Blacklist", careerTestTunable);
            careerTestTunable.Set("careers_to_find", PropGetter.GetObject(Compo, "NumberOfCareers", true));
            Shared.ThresholdUtil.HandleTupleExport(careerTestTunable, "passing_threshold", PropGetter.GetObject(Compo, "LevelValue", true), PropGetter.GetObject(Compo, "LevelComparison", true));
        }
    }

    /// <summary>
    /// One blacklist entry. Its export appends the chosen career's reference strings to the
    /// career_blacklist list of the tuple passed as the parameter.
    /// </summary>
    protected class BlacklistValue : ListValueComponentPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new Constructor.Scripts.StandardExportScripts.RelayExportScript(script =>
            {
                ((TunableTuple)parameter).Get<TunableList>("career_blacklist").AddRange(PropGetter.GetObject(component, "Value", true).GetExportStrings());
            });
        }

        /// <summary>
        /// Value is a Career reference that defaults to an input reference and is built
        /// automatically.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Value")
            {
                PresetDirs = { "Career" },
                DefaultType = RefTypes.Input,
                ShouldAutoBuild = true
            });
        }
    }

    protected class WhitelistValue : ListValueComponentPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // Each whitelist entry sets careers_to_check to its enabled variant and adds its
            // career reference strings to the list that call returns.
            return new Constructor.Scripts.StandardExportScripts.RelayExportScript(script =>
            {
                ((TunableTuple)parameter).SetVariant<TunableList>("careers_to_check", "enabled").AddRange(PropGetter.GetObject(component, "Value", true).GetExportStrings());
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Value")
            {
                PresetDirs = { "Career" },
                DefaultType = RefTypes.Input,
                ShouldAutoBuild = true
            });
        }
    }
}
