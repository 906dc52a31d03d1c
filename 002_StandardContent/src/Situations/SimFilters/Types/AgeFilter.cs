/*
 * Adds an age term to a sim filter: the minimum, maximum and ideal ages are exported as upper-case
 * age names on a new "age" entry in "_filter_terms". Export also writes household template tuning
 * onto the filter itself. From the min/max pair it chooses which template ids to list as overrides
 * and which template chooser to set. The component may be added more than once.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using System.Collections.Generic;

namespace StandardContent.Situations.SimFilters.Types {

	[AcceptedByElement(typeof(SimFilter))]
	public class AgeFilter : StandardCompoPlug, ILegacyExportableTuningCompo {

		#region Overrides

		public ExportScript GetExportScript(Component component, object parameter = null) {
			return new NewExportScript();
		}

		protected override void OnSetup(PropSchema schema) {

			// Min Age
			schema.Add("MinAge", OptionPlug.CreateFromEnum(
				label: "Min Age",
				type: typeof(Ages),
				defaultValue: (uint)Ages.YoungAdult
			));

			// Max Age
			schema.Add("MaxAge", OptionPlug.CreateFromEnum(
				label: "Max Age",
				type: typeof(Ages),
				defaultValue: (uint)Ages.Elder
			));

			// Ideal Age
			schema.Add("IdealAge", OptionPlug.CreateFromEnum(
				label: "Ideal Age",
				type: typeof(Ages),
				defaultValue: (uint)Ages.Adult
			));
		}

		public override bool AllowMultiple { get; } = true;

		public override string GroupLabel { get; } = "■ Filter Types";

		public override string Label { get; } = "Age";

		#endregion


		/// <summary>
		/// The option plugs store these values as uint, and export casts the stored value back to
		/// this enum, so changing a number changes which age an existing choice reads as.
		/// </summary>
		public enum Ages : uint {
			Baby = 0,
			Toddler = 1,
			Child = 2,
			Teen = 3,
			YoungAdult = 4,
			Adult = 5,
			Elder = 6
		}

		public class NewExportScript : SimFilterExportScript {
			protected override TunableTuple GetTestTunable() {
				// Each export adds a new "age" variant to the filter term list, so several age
				// components give several terms.
				return Tuning.Get<TunableList>("_filter_terms").AddVariant<TunableTuple>("age");
			}

			protected override void Run(TunableTuple testTunable) {

				testTunable.Set<TunableBasic>("ideal_value", GetAgeValue("IdealAge"));
				testTunable.Set<TunableBasic>("max_value", GetAgeValue("MaxAge"));
				// The three age fields go on this term, while TuneHouseholdTemplate writes to the
				// filter's top-level Tuning instead.
				testTunable.Set<TunableBasic>("min_value", GetAgeValue("MinAge"));


				// Update the house hold template if required
				TuneHouseholdTemplate();
			}

			private string GetAgeValue(string propId) {
				// Maps each enum value to its tuning name; for example YoungAdult (4) becomes
				// "YOUNGADULT". Any stored number outside 0–6 throws.
				return ((Ages)PropGetter.GetValueAsObject(Compo, propId, true)) switch {
					Ages.Baby => "BABY",
					Ages.Toddler => "TODDLER",
					Ages.Child => "CHILD",
					Ages.Teen => "TEEN",
					Ages.YoungAdult => "YOUNGADULT",
					Ages.Adult => "ADULT",
					Ages.Elder => "ELDER",
					_ => throw new System.InvalidOperationException()
				};
			}

			private void TuneHouseholdTemplate() {

				// Templates explained here: https://sims4studio.com/thread/18317/tuning-child-template-spawn-situations
				string chosenTemplateId = null;
				List<string> overideTemplateIds = new();

				var minAge = (Ages)PropGetter.GetValueAsObject(Compo, "MinAge", true);
				var maxAge = (Ages)PropGetter.GetValueAsObject(Compo, "MaxAge", true);

				bool IsInYoungAdultOrAdult(Ages age) {
					return age == Ages.YoungAdult || age == Ages.Adult;
				}


				// mainAgesAreYoungAdultOrAdult tests minAge and maxAgeIsYoungAdultOrAdult tests
				// maxAge, so the branches below can treat YoungAdult and Adult as a single band.
				var mainAgesAreYoungAdultOrAdult = IsInYoungAdultOrAdult(minAge);
				var maxAgeIsYoungAdultOrAdult = IsInYoungAdultOrAdult(maxAge);


				// Children only
				if (minAge == Ages.Child && maxAge == Ages.Child) {
					overideTemplateIds.Add("27232");
					overideTemplateIds.Add("27231");
					chosenTemplateId = "27507"; // Use children only household
				}

				// Children and Teens only
				if (minAge == Ages.Child && maxAge == Ages.Teen) {
					overideTemplateIds.Add("27232");
					overideTemplateIds.Add("27231");
					chosenTemplateId = "125967"; // Use teen-children only household
				}

				// Teen only
				if (minAge == Ages.Teen && maxAge == Ages.Teen) {
					overideTemplateIds.Add("27232");
					overideTemplateIds.Add("75903");
					overideTemplateIds.Add("75902");
					overideTemplateIds.Add("27231");
					chosenTemplateId = "130580"; // Use teen-only household
				}


				// Child, Young Adult
				if (minAge == Ages.Child && maxAgeIsYoungAdultOrAdult) {
					overideTemplateIds.Add("98542");
					chosenTemplateId = "27678";
				}

				// Teen, Young Adult
				if (minAge == Ages.Teen && maxAgeIsYoungAdultOrAdult) {
					overideTemplateIds.Add("98542");
					chosenTemplateId = "16745";
				}

				// Young Adult, Adult
				if (mainAgesAreYoungAdultOrAdult && maxAgeIsYoungAdultOrAdult) {
					overideTemplateIds.Add("98542");
					chosenTemplateId = "27678";
				}


				// Child, Elder
				if (minAge == Ages.Child && maxAge == Ages.Elder) {
					overideTemplateIds.Add("98542");
				}

				// Teen, Elder
				if (minAge == Ages.Teen && maxAge == Ages.Elder) {
					overideTemplateIds.Add("98542");
					chosenTemplateId = "16745";
				}

				// Young Adult, Elder
				if (mainAgesAreYoungAdultOrAdult && maxAge == Ages.Elder) {
					overideTemplateIds.Add("98542");
					chosenTemplateId = "16745";
				}

				// Elder Only
				if (minAge == Ages.Elder && maxAge == Ages.Elder) {
					overideTemplateIds.Add("98542");
				}

				
				// The override list is switched to its "enabled" variant on every export, even
				// when no branch matched and the list stays empty.
				var overrides = Tuning.SetVariant<TunableList>("_household_templates_override", "enabled");
				overideTemplateIds.ForEach(id => overrides.Add<TunableBasic>(id));
				// The chooser is set only when a branch picked one, so Child–Elder, Elder-only and
				// unmatched pairs leave _template_chooser unset.
				if (chosenTemplateId != null) {
					Tuning.Set<TunableBasic>("_template_chooser", chosenTemplateId);
				}
			}
		}
	}
}
