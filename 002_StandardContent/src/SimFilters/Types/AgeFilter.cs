/*
 * Adds an age term to a Sim filter and also overrides the filter's household template settings
 * based on the chosen age range. The editor schema stores three enum choices: minimum, maximum and
 * ideal age. On export, NewExportScript appends an "age" variant to the filter's "_filter_terms"
 * list. Run converts each stored enum to its uppercase name and writes it into that term. It then
 * picks household template elements and an optional template chooser from the min/max pair and
 * writes them to the filter's root tuning.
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
using System.Collections.Generic;

namespace StandardContent.SimFilters.Types
{
	[AcceptedByElement(typeof(SimFilter))]
	public class AgeFilter : StandardCompoPlug, IExportableTuningCompo
	{
		public override bool AllowMultiple => true;
		public override string GroupLabel => "■ Filter Types";
		public override string Label => "Age";

		public ExportScript GetExportScript(Component component, object parameter = null) =>
			new NewExportScript();

		/// <summary>
		/// Each of the three options is built from the Ages enum, so the stored value is the enum's
		/// uint. By default the range is YoungAdult to Elder, with Adult as the ideal.
		/// </summary>
		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(
				"MinAge",
				OptionPlug.CreateFromEnum("Min Age", typeof(Ages), (uint)Ages.YoungAdult));

			schema.Add(
				"MaxAge",
				OptionPlug.CreateFromEnum("Max Age", typeof(Ages), (uint)Ages.Elder));

			schema.Add(
				"IdealAge",
				OptionPlug.CreateFromEnum("Ideal Age", typeof(Ages), (uint)Ages.Adult));
		}

		/// <summary>
		/// Members are numbered in growing age order starting at 0. GetAgeValue and
		/// TuneHouseholdTemplate compare against these members by name, so adding or reordering
		/// members needs matching changes there.
		/// </summary>
		public enum Ages : uint
		{
			Baby,
			Toddler,
			Child,
			Teen,
			YoungAdult,
			Adult,
			Elder
		}

		public class NewExportScript : SimFilterExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return Tuning
					.Get<TunableList>("_filter_terms")
					.AddVariant<TunableTuple>("age");
			}

			protected override void Run(TunableTuple testTunable)
			{
				// The ideal, max and min fields go into the term tuple. The household template is
				// written to the root Tuning rather than to testTunable.
				testTunable.Set<TunableBasic>("ideal_value", GetAgeValue("IdealAge"));
				testTunable.Set<TunableBasic>("max_value", GetAgeValue("MaxAge"));
				testTunable.Set<TunableBasic>("min_value", GetAgeValue("MinAge"));
				TuneHouseholdTemplate();
			}

			/// <summary>
			/// Reads the stored option for propId and maps it to the uppercase string written into
			/// the tuning; for example Ages.YoungAdult becomes "YOUNGADULT".
			/// </summary>
			private string GetAgeValue(string propId)
			{
				Ages age = (Ages)PropertyValueMethods.GetObjectValue(Compo, propId, true);

				switch (age)
				{
					case Ages.Baby:
						return "BABY";
					case Ages.Toddler:
						return "TODDLER";
					case Ages.Child:
						return "CHILD";
					case Ages.Teen:
						return "TEEN";
					case Ages.YoungAdult:
						return "YOUNGADULT";
					case Ages.Adult:
						return "ADULT";
					case Ages.Elder:
						return "ELDER";
				}

				// Reached only when the stored value matches no Ages member, since every member
				// returns above.
				throw new InvalidOperationException();
			}

			/// <summary>
			/// The (min, max) conditions below never overlap, so at most one block runs. Pairs not
			/// listed, such as a Baby minimum or a minimum above the maximum, leave the list empty
			/// and the chooser null.
			/// </summary>
			private void TuneHouseholdTemplate()
			{
				string templateChooser = null;
				List<string> elements = new List<string>();

				Ages min = (Ages)PropertyValueMethods.GetObjectValue(Compo, "MinAge", true);
				Ages max = (Ages)PropertyValueMethods.GetObjectValue(Compo, "MaxAge", true);

				// Each flag covers both YoungAdult and Adult. For example, min=Adult with
				// max=YoungAdult sets both flags and reaches the block that adds "98542" with
				// chooser "27678".
				bool goesIntoYoungAdult = min == Ages.YoungAdult || min == Ages.Adult;
				bool goesOutOfYoungAdult = max == Ages.YoungAdult || max == Ages.Adult;

				if (min == Ages.Child && max == Ages.Child)
				{
					elements.Add("27232"); //_family_preview_game_active_global_discount
					elements.Add("27231"); //_family_preview_game_init_night
					templateChooser = "27507"; //NPC_1teen_1child
				}

				if (min == Ages.Child && max == Ages.Teen)
				{
					elements.Add("27232"); //_family_preview_game_active_global_discount
					elements.Add("27231"); //_family_preview_game_init_night
					templateChooser = "125967"; //NPC_parents_child_teen_any_order
				}

				if (min == Ages.Teen && max == Ages.Teen)
				{
					elements.Add("27232"); //_family_preview_game_active_global_discount
					elements.Add("75903"); //_family_preview_metrics_negative_uses_alcohol
					elements.Add("75902"); //_family_preview_metrics_positive_uses_alcohol
					elements.Add("27231"); //_family_preview_game_init_night
					templateChooser = "130580"; //NPC_Alfonsos_Party
				}

				if (min == Ages.Child && goesOutOfYoungAdult)
				{
					elements.Add("98542"); //_family_preview_game_init_any_night
					templateChooser = "27678"; //NPC_Family_Soloist
				}

				if (min == Ages.Teen && goesOutOfYoungAdult)
				{
					elements.Add("98542"); //_family_preview_game_init_any_night
					templateChooser = "16745"; //NPC_Sculpture_Visit
				}

				if (goesIntoYoungAdult && goesOutOfYoungAdult)
				{
					elements.Add("98542"); //_family_preview_game_init_any_night
					templateChooser = "27678"; //NPC_Family_Soloist
				}

				// This pair adds an element but no chooser. With min=Child and max=Elder,
				// goesOutOfYoungAdult is false, so only this block matches and templateChooser
				// stays null.
				if (min == Ages.Child && max == Ages.Elder)
				{
					elements.Add("98542"); //_family_preview_game_init_any_night
				}

				if (min == Ages.Teen && max == Ages.Elder)
				{
					elements.Add("98542"); //_family_preview_game_init_any_night
					templateChooser = "16745"; //NPC_Sculpture_Visit
				}

				if (goesIntoYoungAdult && max == Ages.Elder)
				{
					elements.Add("98542"); //_family_preview_game_init_any_night
					templateChooser = "16745"; //NPC_Sculpture_Visit
				}

				if (min == Ages.Elder && max == Ages.Elder)
				{
					elements.Add("98542"); //_family_preview_game_init_any_night
				}

				// The override is switched to its "enabled" variant on every export, even when no
				// block matched and the list stays empty.
				var householdList = Tuning.SetVariant<TunableList>
					("_household_templates_override", "enabled");
				foreach (string element in elements)
				{
					householdList.Add<TunableBasic>(element);
				}

				// When no block set a chooser, "_template_chooser" is not written and keeps
				// whatever value the tuning already holds.
				if (templateChooser != null)
				{
					Tuning.Set<TunableBasic>("_template_chooser", templateChooser);
				}
			}
		}
	}
}
