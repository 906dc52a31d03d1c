/*
 * Build scripts that generate a whim set element from a component's whim list, plus a variant that
 * first generates an objective and links it to that whim set. The base Run builds "Values" and
 * then generates the WhimSet. Into it go the priority and cooldown unless they are -1, the whim
 * reason text and a clone of the whims. The objective variant generates the Objective element.
 * Inside that it generates the whim set, reruns the base steps, links the objective into the whim
 * set's objectives and TimeoutRetest, and lastly calls AddObjective. ObjectiveWhimsComponentBase
 * declares the schema these scripts read.
 */
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Utilities;
using Constructor.Registry;
using StandardContent.WhimSets;
using Constructor.Elements;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using StandardContent.Aspirations.Objectives;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs.Lists;
using System.Collections.Generic;
using Constructor.Components;
using StandardContent.Aspirations.Objectives.SpecialCases;

namespace StandardContent.Shared
{
	[System.Obsolete]
	public class WhimsComponentBuildScript : BuildScript
    {
		/// <summary>
		/// -1 means unset, and SetupWhimSet adds the matching compo only when the value differs
		/// from -1.
		/// </summary>
		public int Priority { get; set; } = -1;
		public int CooldownTimer { get; set; } = -1;

		protected override void Run()
		{
			PropertyMethods.BuildCollectionCompos(Compo, "Values");
			ElementMethods.GenerateElement(Compo, "WhimSet", SetupWhimSet);
		}

		protected void SetupWhimSet(ObjectProp whimSetProperty, Element whimSetElement)
		{
			// The built whims are fetched before the whim set is generated, so that the lambda can
			// clone them.
			var values = Compo.GetCollection("Values", true);
			NewRefType.GenerateElement(Compo.GetObject("WhimSet", true), whimSet =>
			{
				if (Priority != -1)
					whimSet.GetUnownedCompo(CompoPlugReg.Get<WhimSetGeneralPriority>(), Priority, true, "Value");
				if (CooldownTimer != -1)
					whimSet.GetUnownedCompo(CompoPlugReg.Get<WhimSetCooldown>(), CooldownTimer, true, "Value");
				whimSet.GetUnownedCompo(CompoPlugReg.Get<WhimReason>(), Compo.GetValueAsString("WhimReason", true), true, "Value");

				// The whim set receives a copy of the component's whims, not a shared collection.
				whimSet.GetUnownedCompo(false, CompoPlugReg.Get<WhimSetWhims>()).GetCollection("Values", true).CloneFrom(values);
			});
		}
	}

	public abstract class ObjectiveWhimsComponentBuildScript : WhimsComponentBuildScript
	{
		/// <summary>
		/// This replaces the base Run, and the base steps run later from the nested SetupWhimSet.
		/// </summary>
		protected override void Run()
		{
			PropertyMethods.BuildCollectionCompos(Compo, "Values");
			ElementMethods.GenerateElement(Compo, "Objective", SetupObjective);
		}

		void SetupObjective(ObjectProp property, Element element)
		{
			// The whim set is generated inside the objective callback so that the objective
			// element exists when it is linked.
			ElementMethods.GenerateElement(Compo, "WhimSet", (ObjectProp whimSetProperty, Element whimSetElement) =>
			{
				SetupWhimSet(whimSetProperty, whimSetElement, element);
			});

			element.GetUnownedCompo(false, CompoPlugReg.Get<ResettableObjective>());

			AddObjective(property, element);
		}

		void SetupWhimSet(ObjectProp whimSetProperty, Element whimSetElement, Element objectiveElement)
		{
			// Runs the base steps again, rebuilding "Values" and filling the whim set's priority,
			// cooldown, reason and whims, before the objective links are added.
			base.Run();
			// Adds an objectives entry owned under whimSetProperty that points at the generated
			// objective.
			ExistingRefType.SetGenElement(whimSetElement.GetUnownedCompo(false, CompoPlugReg.Get<WhimSetObjectives>()).GetCollection("Values", true).GetOwnedCompo(whimSetProperty, CompoPlugReg.Get<WhimSetObjectives.Value>(), false).GetObject("Value", true), objectiveElement);
			// TimeoutRetest points at the same objective element.
			ExistingRefType.SetGenElement(whimSetElement.GetUnownedCompo(false, CompoPlugReg.Get<TimeoutRetest>()).GetObject("Value", true), objectiveElement);
		}

		protected abstract void AddObjective(ObjectProp property, Element element);
	}

	public abstract class ObjectiveWhimsComponentBase : StandardCompoPlug
	{
		protected override void OnSetup(PropSchema schema)
		{
			// The whim list offers batch adding from the "SituationGoal" preset directory.
			schema.Add("Values", ListPlug.Create(typeof(WhimSetWhims.Value), new ListPlugBuildOptions { BatchAddPresetDirectories = new List<string> { "SituationGoal" } }));
			schema.Add("WhimReason", new TextPlug("Whim Reason") { DefaultValue = "(From Modded Content)" });
			schema.Add(new RefSchemaItemCreator("WhimSet", typeof(WhimSet)) { Mode = RefSchemaItemCreator.TypeMode.Automatic, Label = "Whim Set" });
			// The objective reference is hidden from the editor and is filled by the objective
			// build script.
			schema.Add(new RefSchemaItemCreator("Objective", typeof(Objective)) { Mode = RefSchemaItemCreator.TypeMode.Automatic, Label = "Objective", IsHidden = true });
		}
		public override string Label { get; } = "Whims";
	}
}
