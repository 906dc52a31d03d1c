/*
 * Adds a "gender" term to a Sim filter. The term's single option comes from the Genders enum, and
 * on export the stored choice is written as its uppercase name.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using System;

namespace StandardContent.SimFilters.Types
{
	[AcceptedByElement(typeof(SimFilter))]
	public class GenderFilter : StandardCompoPlug, IExportableTuningCompo
	{
		public override bool AllowMultiple => true;

		public override string GroupLabel => "■ Filter Types";
		public override string Label => "Gender";

		public ExportScript GetExportScript(Component component, object parameter = null) =>
			new NewExportScript();

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(
				"Gender",
				OptionPlug.CreateFromEnum("Gender", typeof(Genders), (uint)Genders.Male));
		}

		/// <summary>
		/// Male is 0 and Female is 1. The schema default and the switch in GetGenderValue both rely
		/// on these members.
		/// </summary>
		public enum Genders : uint
		{
			Male,
			Female
		}

		public class NewExportScript : SimFilterExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return Tuning
					.Get<TunableList>("_filter_terms")
					.AddVariant<TunableTuple>("gender");
			}

			protected override void Run(TunableTuple testTunable)
			{
				testTunable.Set<TunableBasic>("gender", GetGenderValue("Gender"));
			}

			/// <summary>
			/// Maps the stored option to the exported string; for example, Genders.Female becomes
			/// "FEMALE".
			/// </summary>
			private string GetGenderValue(string propId)
			{
				Genders gen = (Genders)PropertyValueMethods.GetObjectValue(Compo, propId, true);

				switch (gen)
				{
					case Genders.Male:
						return "MALE";
					case Genders.Female:
						return "FEMALE";
				}

				// Reached only when the stored value matches neither enum member.
				throw new InvalidOperationException();
			}
		}
	}
}
