/*
 * Supplies a buff's name, description and icon. GenerateSimple sets all three on an element from
 * code. Export puts them into buff_name, buff_description and icon in the tuning. It also writes
 * the string-table keys of the name and description, and the icon's resource key, into SimData at
 * fixed offsets.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Element = Constructor.Elements.Element;

namespace StandardContent.Buffs.General
{
	[AcceptedByElement(typeof(Buff))]
	public class BuffInfo : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public static void GenerateSimple(Element element, string name, string description, object icon)
		{
			var component =
				CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<BuffInfo>());
			PropGetter.SetGenValue(
				component,
				"Name",
				name);
			PropGetter.SetGenValue(
				component,
				"Description",
				description);
			PropGetter.SetGenValue(
				component,
				"Icon",
				icon);
		}

		public ExportScript GetExportScript(
			Component component,
			object parameter = null)
		{
			return new RelayExportScript(
				script =>
				{
					script.Tuning.Set<TunableBasic>("buff_description",
						PropGetter.GetObject(script.Compo, "Description"));
					script.Tuning.Set<TunableBasic>("buff_name", PropGetter.GetObject(script.Compo, "Name"));
					script.Tuning.Set<TunableBasic>("icon",
						PropGetter.GetObject(script.Compo, "Icon"));
					// When the string manager has no key for the text, GetValueOrDefault writes
					// the default value instead of failing.
					script.SimDataHandler.Write(164,
						STBLManager.I.GetKey(PropGetter.GetObject(script.Compo, "Name")).GetValueOrDefault());
					script.SimDataHandler.Write(160,
						STBLManager.I.GetKey(PropGetter.GetObject(script.Compo, "Description")).GetValueOrDefault());
					// The icon is read once, and its own ImagePlug converts it to the tunable
					// value that WriteTGI stores.
					var obj = PropGetter.GetObject(script.Compo,  "Icon");
					script.SimDataHandler.WriteTGI(168, obj.GetPlug<ImagePlug>().GetTunableValue(obj));
				});
		}

		protected override void OnSetup(PropSchema schema)
		{
			// Only Description is multi-line; Name stays a single-line field.
			schema.Add("Name", new TextPlug("Name"));
			schema.Add("Description", new TextPlug("Description") {IsMultiLine = true});
			schema.Add("Icon", new ImagePlug {Label = "Icon"});
		}

		public override string Label { get; } = "Buff Info";
	}
}
