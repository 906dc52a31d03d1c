using System;
using System.IO;
using Constructor.Properties;
using Constructor.PropertyNodes.Plugs;
using Constructor.Projects;
using Constructor.Extensions;
using Constructor.GeneralUtilities;
using Constructor.Scripts;

namespace Constructor.PropertyNodes
{
	public class ObjectProperty : Property
	{
		object generatedValue;
		object userValue;

		public object GeneratedValue 
		{ 
			get { return generatedValue; } 
			private set 
			{
				if (Equals(generatedValue, value)) return;
				generatedValue = value;
				OnPropertyChanged("IsActiveValueGenerated");
				OnPropertyChanged("Value");
				OnPropertyChanged("GeneratedValue");
			} 
		}
		public bool IsActiveValueGenerated => UserValue == null && GeneratedValue != null;
		public bool IsUserDefined => UserValue != null;
		/// <summary>
		/// A hidden plug's property still shows when hidden props are enabled or a user value
		/// exists.
		/// </summary>
		public override bool IsVisibleToSettings => Plug?.IsHidden != true || Settings.Default.ShowHiddenProps || UserValue != null;
		public ObjectPropertyPlug PlugAsObjectPropertyPlug => (ObjectPropertyPlug)Plug;
		public object UserValue
		{
			get { return userValue; }
			private set
			{
				if (Equals(userValue, value)) return;
				userValue = value;
				OnPropertyChanged("IsActiveValueGenerated");
				OnPropertyChanged("IsUserDefined");
				OnPropertyChanged("IsVisibleToSettings");
				OnPropertyChanged("Value");
				OnPropertyChanged("UserValue");
			}
		}
		public object Value
		{
			// Precedence is the user value, then the generated value, then the plug default.
			get => UserValue ?? GeneratedValue ?? PlugAsObjectPropertyPlug?.DefaultValue;
			set
			{
				// Compares with the effective Value, so assigning the current generated or default
				// value stores nothing.
				if (Equals(Value, value)) return;
				UserValue = value;
				FlagForAutosave();

				// The nearest Component ancestor's plug is notified of every user change.
				var component = this.GetNearestAncestor<Components.Component>(false);

				component.Plug.OnObjectPropertyChanged(component, this);

				OnPropertyChanged("Value");
			}
		}

		public static string GetUncommentedValue(IProjectOrProjectNode node, string id)
			=> StringUtil.StripAt((string)PropertyGetter.GetObjectProp(node, id).Value, " <<<");
		public T GetPlug<T>() where T : IObjectPropertyPlug
		{
			if (!(Plug is T)) throw new InvalidOperationException($"Plug for {Id} is {Plug?.GetType().FullName}, which does not implement {typeof(T).FullName}");

			return (T)Plug;
		}
		/// <summary>
		/// Clearing the user value falls back to the generated value or the plug default.
		/// </summary>
		public void Reset() => Value = null;
		public void SetGeneratedValue(object value)
		{
			GeneratedValue = value;
			// Only non-null generated values are recorded in an active build.
			if (value != null) BuildManager.Active?.UsedProperties.Add(this);

			var component = this.GetNearestAncestor<Components.Component>(false);

			component.Plug.OnObjectPropertyChanged(component, this);
		}

		protected override void Deserialize(BinaryReader b, ProjectLoadData data)
		{
			base.Deserialize(b, data);
			// Must read in Serialize's order: the user value, then the generated value.
			UserValue = b.ReadDynamic(data);
			GeneratedValue = b.ReadDynamic(data);
		}
		protected override void Serialize(BinaryWriter b)
		{
			base.Serialize(b);
			b.WriteDynamic(UserValue);
			b.WriteDynamic(GeneratedValue);
		}
	}
}
