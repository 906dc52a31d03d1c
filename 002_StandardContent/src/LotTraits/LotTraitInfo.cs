/*
 * Lets a lot trait carry a name, description and icon, and mirrors them into a separate hidden UI
 * element that is exported as zone modifier display info. On build, LotTraitInfo generates that
 * element, attaches a LotTraitUIInfo component holding copies of the three values, and points its
 * LotTrait reference back at the owning trait. LotTraitUI exports the element. Its components
 * write tuning fields and SimData, and the SimData stream is queued as a second resource under the
 * same instance key. A LotTraitUI element created by hand instead gets a fresh LotTraitUIInfo
 * named after the element's label.
 */
using Constructor.Interfaces;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.LotTraits
{
	[AcceptedByElement(typeof(LotTrait))]
	public class LotTraitInfo : StandardCompoPlug
	{
		public override BuildScript GetBuildScript(Component component, object parameter) => new NewBuildScript();

		public class NewBuildScript : BuildScript
		{
			protected override void Run()
				=> ElementMethods.GenerateElement(Compo, "UI", SetupUI);

			/// <summary>
			/// Callback for the generated UI element. It copies the values as they stand when it
			/// runs, rather than linking them to the trait's properties.
			/// </summary>
			private void SetupUI(ObjectProp property, Element element)
			{
				var root = property.GetParentCompo();
				var ui = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<LotTraitUIInfo>());

				PropGetter.SetGenValue(ui, "Name", PropGetter.GetValueAsObject(root, "Name"));
				PropGetter.SetGenValue(ui, "Description", PropGetter.GetValueAsObject(root, "Description"));
				PropGetter.SetGenValue(ui, "Icon", PropGetter.GetValueAsObject(root, "Icon"));

				// The reference targets the element that owns this component, not the component
				// itself, so the UI info refers to the lot trait element.
				ExistingRefType.SetGenElement(PropGetter.GetObject(ui, "LotTrait"), root.GetParentElement());
			}
		}

		public override string Label { get; } = "Lot Trait Info";

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add("Name", new TextPlug("Name"));
			schema.Add("Description", new TextPlug("Description") { IsMultiLine = true });
			schema.Add("Icon", new ImagePlug() { Label = "Icon" });

			// Hidden from the user because the build script fills this slot through
			// GenerateElement, using the name "UI".
			schema.Add(new RefSchemaItemCreator("UI", typeof(LotTraitUI))
			{
				Label = "UI Info Element",
				IsHidden = true,
				Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly
			});
		}
	}
	[AcceptedByElement(typeof(LotTraitUI))]
	public class LotTraitUIInfo : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public ExportScript GetExportScript(Component component, object parameter = null)
			=> new NewExportScript();

		protected class NewExportScript : ExportScript
		{
			protected override void Run()
			{
				Tuning.Set<TunableBasic>("zone_modifier_description", PropGetter.GetObject(Compo, "Description"));
				Tuning.Set<TunableBasic>("zone_modifier_name", PropGetter.GetObject(Compo, "Name"));
				Tuning.Set<TunableBasic>("zone_modifier_icon", PropGetter.GetObject(Compo, "Icon"));
				Tuning.Set<TunableBasic>("zone_modifier_reference", PropGetter.GetObject(Compo, "LotTrait"));

				SetSimData();
			}
			private void SetSimData()
			{
				// Name and description go into SimData as string table keys looked up from the
				// text values, not as the text itself.
				SimDataHandler.Write(0x58, STBLManager.I.GetKey(PropGetter.GetObject(Compo, "Name")).GetValueOrDefault());
				SimDataHandler.Write(0x40, STBLManager.I.GetKey(PropGetter.GetObject(Compo, "Description")).GetValueOrDefault());

				var icon = PropGetter.GetObject(Compo, "Icon");
				// The icon is written as a type-group-instance key taken from the image plug's
				// tunable value.
				SimDataHandler.WriteTGI(0x48, icon.GetPlug<ImagePlug>().GetTunableValue(icon));

				// The trait is written as the integer that the reference resolves to.
				SimDataHandler.Write(0x60, PropGetter.GetRefInt(Compo, "LotTrait"));
			}
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add("Name", new TextPlug("Name"));
			schema.Add("Description", new TextPlug("Description") { IsMultiLine = true });
			schema.Add("Icon", new ImagePlug() { Label = "Icon" });

			schema.Add(new RefSchemaItemCreator("LotTrait", typeof(LotTrait))
			{
				Label = "Lot Trait",
				IsHidden = true,
				DefaultType = RefTypes.Existing
			});
		}

		public override string Label { get; } = "Lot Trait UI Info";
	}
	public class LotTraitUI : TuningPlug
	{
		public override void OnCreate(Element element, bool isGenerated)
		{
			// Generated elements are filled by LotTraitInfo's SetupUI. So only a user-created
			// element needs its own info component here, seeded with the element's label as its
			// name.
			if (!isGenerated)
				PropGetter.GetObject(CompoCreatorUtil.CreateUserCompo(element, CompoPlugReg.Get<LotTraitUIInfo>(), null), "Name").Value = element.Label;
		}
		protected override void OnBuild(Element element)
			=> RootComponentBuilder.Invoke(element);
		protected override void Export(Element element, TuningHeader tuning)
		{
			var simData = new SimDataHandler(@"SimData/LotTraitUI.data");
			// ExportComponents receives the SimData handler, so the stream is queued only after
			// the components have written into it.
			ExportManager.ExportComponents(element, tuning, simData);

			// The SimData resource shares the tuning's instance key. Its group comes from an
			// FNV-24 hash of the instance type string, user_interface_info.
			ExportManager.Current.QueueTGIResource(simData.Stream, 0x545AC67A, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
		}
		protected override TuningTypeInfo GetTuningTypeInfo(Element element) => new TuningTypeInfo
		{
			Module = "zone_modifier.zone_modifier_display_info",
			Class = "ZoneModifierDisplayInfo",
			InstanceType = "user_interface_info"
		};

		public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
		public override string GroupLabel { get; } = "Subordinate Types";
		public override string Label { get; } = "Lot Trait UI";
		public override System.Collections.Generic.List<string> PresetDirs { get; }
	}
}
