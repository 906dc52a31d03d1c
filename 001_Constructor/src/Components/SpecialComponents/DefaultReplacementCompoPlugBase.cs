/*
 * Base plug for components that mark an element as replacing an existing resource. Its only
 * property is a reference named Key, which defaults to input mode and uses the preset directory
 * each subclass names.
 */
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Utilities;

namespace Constructor.Components.SpecialComponents
{
	public abstract class DefaultReplacementCompoPlugBase : StandardCompoPlug
	{
		/// <summary>
		/// Returns 0 for a null component, otherwise the Key reference read as an integer.
		/// </summary>
		public static ulong GetValue(Component compo)
		{
			if (compo == null)
			{
				return 0;
			}
			return compo.GetRefInt("Key");
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(new RefSchemaItemCreator("Key")
			{
				DefaultType = RefTypes.Input,
				PresetDir = PresetDirectory
			});
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Makes this element a default replacement for a resource that's already in the game.");
		public override string GroupLabel { get; } = "Export Modifiers";
		public override string Label { get; } = "Default Replacement";
		public abstract string PresetDirectory { get; }
	}
}
