/*
 * A property node whose Value is resolved from three layers in order: a value the user set, a
 * value generated by a build, and the plug's default. Setting Value stores the user layer, flags
 * an autosave and notifies the nearest component's plug. SetGenValue stores the generated layer,
 * registers a non-null value with the active build and also notifies that plug. Both stored layers
 * are saved and loaded as tagged dynamic values.
 */
using System;
using System.IO;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.Projects;
using Constructor.Scripts;
using Constructor.Utilities;

namespace Constructor.PropertyNodes
{
	public class ObjectProp : Property, IHasProps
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
		/// A hidden plug still shows its property when ShowHiddenProps is on or the user has set a
		/// value; the setting is read only when the plug is hidden.
		/// </summary>
		public override bool IsVisibleToSettings => Plug?.IsHidden != true || (bool)UserConfig.I["ShowHiddenProps"] || UserValue != null;
		public ObjectPropPlug PlugAsObjectPropPlug => (ObjectPropPlug)Plug;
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
			// Example: with UserValue null, GeneratedValue 4 and default 0 this gives 4; after the
			// user sets 9 it gives 9, and Reset brings it back to 4.
			get => UserValue ?? GeneratedValue ?? PlugAsObjectPropPlug?.DefaultValue;
			set
			{
				// The comparison uses the resolved value, so assigning the value currently shown,
				// such as the generated 4, does not pin it as a user value.
				if (Equals(Value, value)) return;
				UserValue = value;
				FlagForAutosave();

				var component = this.GetNearestAncestor<Components.Component>(false);

				// The plug is notified after UserValue is stored, so it sees the new value.
				component.Plug.OnObjectPropChanged(component, this);

				OnPropertyChanged("Value");
			}
		}

		/// <summary>
		/// The resolved value is cast to string, so a non-string value throws InvalidCastException.
		/// </summary>
		public static string GetUncommentedValue(IHasProps node, string id)
			=> StringUtil.StripAt((string)node.GetObject(id).Value, " <<<");
		public bool GetValueAsBool() => (bool)Value;
		/// <summary>
		/// Convert accepts any convertible value and turns null into 0; for example, a stored
		/// double 2.6 gives 3 from GetValueAsInt32.
		/// </summary>
		public double GetValueAsDouble() => Convert.ToDouble(Value);
		public float GetValueAsFloat() => Convert.ToSingle(Value);
		public int GetValueAsInt32() => Convert.ToInt32(Value);
		public long GetValueAsInt64() => Convert.ToInt64(Value);
		public T GetPlug<T>() where T : IObjectPropPlug
		{
			if (!(Plug is T)) throw new InvalidOperationException($"Plug for {Id} is {Plug?.GetType().FullName}, which does not implement {typeof(T).FullName}");

			// Going through object lets the compiler accept a cast from Plug's declared type to
			// the type parameter.
			return (T)(object)Plug;
		}
		/// <summary>
		/// Clears only the user layer, so the generated value or the plug default shows again.
		/// </summary>
		public void Reset() => Value = null;
		public void SetGenValue(object value)
		{
			GeneratedValue = value;
			// Only non-null values are added to the active build's UsedProperties, and nothing is
			// added when no build is active.
			if (value != null) BuildManager.Active?.UsedProperties.Add(this);

			var component = this.GetNearestAncestor<Components.Component>(false);

			component.Plug.OnObjectPropChanged(component, this);
		}

		protected override void Deserialize(BinaryReader b, ProjectLoadData data)
		{
			base.Deserialize(b, data);
			// The read order matches Serialize, user value first; the load data becomes the
			// parameter for any nested object, and the setters raise their notifications.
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
