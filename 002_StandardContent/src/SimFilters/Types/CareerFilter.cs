/*
 * Adds a "career" term to a Sim filter. The user picks a career reference, a seniority preference,
 * an exact level and the shared inverted flag. On export the career is written through the
 * "from_explicit_type" variant. Seniority and level are written only when they differ from what
 * the term would otherwise use.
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
	public class CareerFilter : StandardCompoPlug, IExportableTuningCompo
	{
		public override bool AllowMultiple => true;
		public override string GroupLabel => "■ Filter Types";
		public override string Label => "Career Filter";

		public ExportScript GetExportScript(Component component, object parameter = null) =>
			new NewExportScript();

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(new RefSchemaItemCreator("Career")
			{
				DefaultType = RefTypes.Build | RefTypes.InPackage,
				PresetDirs = { "Career" }
			});

			schema.Add(
				"CareerSeniority",
				BooleanPlug.CreateSimple("Prefer Sims who have been in the career for the longest", false));

			// The label and notice say that 0 means any level. The exporter uses 0 as its skip
			// value, so any non-zero level is exported as an exact match.
			schema.Add(
				"CareerLevel",
				new IntegarPlug()
				{
					Label = "Career Level (0 = Any)",
					Minimum = 0,
					DefaultValue = 0,
					Notice = "Note: The game only supports exact career levels, not ranges. There is no way to only allow a specific branch."
				});
			schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
		}

		public class NewExportScript : SimFilterExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return Tuning
					.Get<TunableList>("_filter_terms")
					.AddVariant<TunableTuple>("career");
			}

			protected override void Run(TunableTuple testTunable)
			{
				// The chosen career is placed inside the "from_explicit_type" variant of the
				// term's "career" field, not directly on the term.
				testTunable
					.SetVariant<TunableTuple>("career", "from_explicit_type")
					.Set<TunableBasic>("career", PropertyMethods.GetObjectProp(Compo, "Career", true));

				// "career_seniority" is written only as "False", when the checkbox is cleared.
				// When it is checked, the field is left out of the tuning.
				if (!PropertyValueMethods.GetBoolValue(Compo, "CareerSeniority"))
				{
					testTunable.Set<TunableBasic>("career_seniority", "False");
				}

				// A level of 0 leaves "career_user_level" unset. Any other value, for example 3,
				// switches that field to its "enabled" variant holding the level.
				if (PropertyValueMethods.GetInt32Value(Compo, "CareerLevel") != 0)
				{
					testTunable.SetVariant<TunableBasic>("career_user_level", PropertyMethods.GetObjectProp(Compo, "CareerLevel", true), "enabled");
				}

				SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
			}
		}
	}
}
