/*
 * Adds a "skill" term to a Sim filter, holding a skill reference, a level range and the shared
 * inverted flag. The editor defaults are 0 and 10. On export the skill is always written. Each
 * level bound is written only when it differs from its editor default.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.SimFilters.Types
{
	[AcceptedByElement(typeof(SimFilter))]
	public class SkillFilter : StandardCompoPlug, IExportableTuningCompo
	{
		public override bool AllowMultiple => true;
		public override string GroupLabel => "■ Filter Types";
		public override string Label => "Skill Filter";

		public ExportScript GetExportScript(Component component, object parameter = null) =>
			new NewExportScript();

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(
				new RefSchemaItemCreator("Skill")
				{
					DefaultType = RefTypes.Build | RefTypes.InPackage,
					PresetDirs = { "Skill" }
				});

			schema.Add(
				"MinLevel",
				new IntegarPlug()
				{
					Label = "Min Level",
					Minimum = 0,
					DefaultValue = 0
				});

			// The export compares against 10, so if this default changes, the check in Run must
			// change with it.
			schema.Add(
				"MaxLevel",
				new IntegarPlug()
				{
					Label = "Max Level",
					Minimum = 0,
					DefaultValue = 10
				});

			schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
		}

		public class NewExportScript : SimFilterExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return Tuning
					.Get<TunableList>("_filter_terms")
					.AddVariant<TunableTuple>("skill");
			}

			protected override void Run(TunableTuple testTunable)
			{
				testTunable.Set<TunableBasic>("skill", PropertyMethods.GetObjectProp(Compo, "Skill", true));
				// 0 is treated as "not set". For example, MinLevel 3 with MaxLevel 10 writes only
				// min_value. No check is made that min is at most max.
				if (PropertyValueMethods.GetInt32Value(Compo, "MinLevel") != 0)
				{
					testTunable.Set<TunableBasic>("min_value", PropertyMethods.GetObjectProp(Compo, "MinLevel", true));
				}

				if (PropertyValueMethods.GetInt32Value(Compo, "MaxLevel") != 10)
				{
					testTunable.Set<TunableBasic>("max_value", PropertyMethods.GetObjectProp(Compo, "MaxLevel", true));
				}

				SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
			}
		}
	}
}
