/*
 * A component node in the project tree. It holds a plug that defines its behaviour, a layered
 * label, and enabled and expanded flags, and raises change notifications from each setter that
 * alters a value. Setters return early on an unchanged value, so no event fires. BeforeAdd lets
 * the plug initialise the node before it joins a parent, and AfterAdd then sets the generated
 * label and property visibility. Serialize and Deserialize use one field order, and fields added
 * later are read only from files of a high enough version.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using Constructor.Attributes;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.NodeBases;
using Constructor.Projects;
using Constructor.PropertyNodes;
using Constructor.Registry;
using Constructor.Utilities;
using System.Collections.Generic;

namespace Constructor.Components
{
	public class Component : ProjectNode, IHasSettableLabel, IHasProps
	{
		public bool CanBeDisabled
		{
			get
			{
				return _CanBeDisabled;
			}
			set
			{
				if (_CanBeDisabled == value)
				{
					return;
				}
				_CanBeDisabled = value;
				OnPropertyChanged("CanBeDisabled");
			}
		}

		/// <summary>
		/// Also notifies IsUserEnabled, which reads straight through to this value.
		/// </summary>
		public bool IsEnabled
		{
			get
			{
				return _IsEnabled;
			}
			set
			{
				if (_IsEnabled == value)
				{
					return;
				}
				_IsEnabled = value;
				OnPropertyChanged("IsUserEnabled");
				OnPropertyChanged("IsEnabled");
			}
		}

		/// <summary>
		/// A user choice wins, and the generator's value applies only when there is none. For
		/// example, IsUserExpanded null with IsGeneratorExpanded true gives true, while
		/// IsUserExpanded false gives false whatever the generator says.
		/// </summary>
		public bool IsExpanded
		{
			get
			{
				bool? isUserExpanded = IsUserExpanded;
				return isUserExpanded.GetValueOrDefault() == true && isUserExpanded.HasValue || !IsUserExpanded.HasValue && IsGeneratorExpanded;
			}
			set
			{
				if (IsExpanded == value)
				{
					return;
				}
				// Setting records a user choice, so later changes to IsGeneratorExpanded no longer
				// affect IsExpanded.
				IsUserExpanded = new bool?(value);
				OnPropertyChanged("IsExpanded");
			}
		}

		public bool IsGenerated
		{
			get
			{
				return _IsGenerated;
			}
			set
			{
				if (_IsGenerated == value)
				{
					return;
				}
				_IsGenerated = value;
				OnPropertyChanged("IsGenerated");
			}
		}

		/// <summary>
		/// Notifies IsExpanded as well, because this value feeds it when no user choice is set.
		/// </summary>
		public bool IsGeneratorExpanded
		{
			get
			{
				return _IsGeneratorExpanded;
			}
			set
			{
				if (_IsGeneratorExpanded == value)
				{
					return;
				}
				_IsGeneratorExpanded = value;
				OnPropertyChanged("IsExpanded");
				OnPropertyChanged("IsGeneratorExpanded");
			}
		}

		/// <summary>
		/// Same value as IsEnabled, but a change through here also flags the project for autosave.
		/// </summary>
		public bool IsUserEnabled
		{
			get
			{
				return IsEnabled;
			}
			set
			{
				if (IsUserEnabled == value)
				{
					return;
				}
				IsEnabled = value;
				FlagForAutosave();
				OnPropertyChanged("IsUserEnabled");
			}
		}
		public bool? IsUserExpanded
		{
			get
			{
				return _IsUserExpanded;
			}
			set
			{
				// Equals on bool? compares presence as well as value, so going from null to false
				// counts as a change.
				if (_IsUserExpanded.Equals(value))
				{
					return;
				}
				_IsUserExpanded = value;
				OnPropertyChanged("IsExpanded");
				OnPropertyChanged("IsUserExpanded");
			}
		}

		/// <summary>
		/// Chosen in order: user label, script-generated label, generated label, then the plug's
		/// own label as the last fallback.
		/// </summary>
		public string Label
		{
			get
			{
				return UserLabel ?? ScriptGeneratedLabel ?? GeneratedLabel ?? Plug.Label;
			}
			set
			{
				if (string.Equals(Label, value, StringComparison.Ordinal))
				{
					return;
				}
				// Any differing value becomes the user label, which then overrides every lower
				// layer.
				UserLabel = value;
				OnPropertyChanged("Label");
			}
		}

		public CompoPlugBase Plug
		{
			get
			{
				return _Plug;
			}
			set
			{
				if (object.Equals(_Plug, value))
				{
					return;
				}
				_Plug = value;
				// Label is notified because the plug's label is its final fallback.
				OnPropertyChanged("Label");
				OnPropertyChanged("Plug");
			}
		}

		public string ScriptGeneratedLabel
		{
			get
			{
				return _ScriptGeneratedLabel;
			}
			set
			{
				if (string.Equals(_ScriptGeneratedLabel, value, StringComparison.Ordinal))
				{
					return;
				}
				_ScriptGeneratedLabel = value;
				OnPropertyChanged("Label");
				OnPropertyChanged("ScriptGeneratedLabel");
			}
		}

		public bool UsedForGeneratedContent
		{
			get
			{
				return _UsedForGeneratedContent;
			}
			set
			{
				if (_UsedForGeneratedContent == value)
				{
					return;
				}
				_UsedForGeneratedContent = value;
				OnPropertyChanged("UsedForGeneratedContent");
			}
		}

		public string UserLabel
		{
			get
			{
				return _UserLabel;
			}
			set
			{
				if (string.Equals(_UserLabel, value, StringComparison.Ordinal))
				{
					return;
				}
				_UserLabel = value;
				OnPropertyChanged("Label");
				OnPropertyChanged("UserLabel");
			}
		}

		protected internal string GeneratedLabel
		{
			get
			{
				return _GeneratedLabel;
			}
			set
			{
				if (string.Equals(_GeneratedLabel, value, StringComparison.Ordinal))
				{
					return;
				}
				_GeneratedLabel = value;
				OnPropertyChanged("Label");
				OnPropertyChanged("GeneratedLabel");
			}
		}

		public Component GetParentCompo()
		{
			return GetNearestAncestor<Component>(false);
		}

		public Element GetParentElement()
		{
			return GetNearestAncestor<Element>(false);
		}

		public Component GetSibling(bool enabledOnly, CompoPlugBase plug = null)
		{
			// Asks the nearest IHasCompos ancestor for its first component, passing the plug
			// filter and enabledOnly flag through.
			return GetNearestAncestor<IHasCompos>(false).GetFirstCompo(plug, enabledOnly);
		}

		public Element GenerateElement(string id)
		{
			return this.GetObject(id, true).GenerateElement();
		}

		public Element GenerateElement(string id, Action<Element, ObjectProp> setupBeforeBuild)
		{
			return this.GetObject(id, true).GenerateElement(setupBeforeBuild);
		}

		public Element GenerateElement(string id, Action<Element> setupBeforeBuild)
		{
			return this.GetObject(id, true).GenerateElement(setupBeforeBuild);
		}

		/// <summary>
		/// Uses the object property named Value.
		/// </summary>
		public Element GenerateElement(Action<Element> setupBeforeBuild)
		{
			return GenerateElement("Value", setupBeforeBuild);
		}

		protected internal override void AfterAdd()
		{
			// Runs once the node is added: it computes the generated label from the plug, then
			// applies property visibility.
			GeneratedLabel = Plug.GenerateLabel(this);
			Property.SetVisibility(this);
		}

		protected internal override void BeforeAdd(ProjectOrProjectNode parent)
		{
			// The plug initialises the node before it is attached to the parent.
			Plug.Initialize(this);
		}

		protected override void Deserialize(BinaryReader b, ProjectLoadData data)
		{
			IsEnabled = b.ReadBoolean();
			// Goes through the IsExpanded setter, which stores a user choice only when the saved
			// value differs from the computed one.
			IsExpanded = b.ReadBoolean();
			uint pKey = b.ReadUInt32();
			// A key missing from the current table is read from the legacy table, which gives a
			// type whose registered plug is then used.
			Plug = (CompoPlugReg.BinaryKeys.ContainsKey(pKey)
				? CompoPlugReg.BinaryKeys[pKey]
				: CompoPlugReg.Get(CompoPlugReg.LegacyBinaryKeys[pKey]));
			UserLabel = (string)b.ReadDynamic();
			// Files below version 2 end after the user label. Version 2 adds
			// UsedForGeneratedContent and CanBeDisabled, version 3 adds IsGenerated before them,
			// and version 4 adds the script label.
			if (data.FileVersion < 2)
			{
				return;
			}
			if (data.FileVersion >= 3)
			{
				IsGenerated = b.ReadBoolean();
			}
			UsedForGeneratedContent = b.ReadBoolean();
			CanBeDisabled = b.ReadBoolean();
			if (data.FileVersion >= 4)
			{
				ScriptGeneratedLabel = (string)b.ReadDynamic();
			}
		}

		protected override void Serialize(BinaryWriter b)
		{
			b.Write(IsEnabled);
			// Writes the resolved IsExpanded, not IsUserExpanded, so whether the value came from
			// the user is not stored.
			b.Write(IsExpanded);
			// Finds this plug's key by inverting the current key table, so the plug must be
			// registered in that table.
			b.Write(CompoPlugReg.BinaryKeys.Invert()[Plug]);
			b.WriteDynamic(UserLabel);
			b.Write(IsGenerated);
			b.Write(UsedForGeneratedContent);
			b.Write(CanBeDisabled);
			// Writes every field: the full layout that Deserialize reads for version 4 and later.
			b.WriteDynamic(ScriptGeneratedLabel);
		}

		/// <summary>
		/// Components start enabled, able to be disabled, and expanded by the generator.
		/// </summary>
		private bool _CanBeDisabled = true;
		private bool _IsEnabled = true;
		private bool _IsGenerated;
		private bool _IsGeneratorExpanded = true;
		/// <summary>
		/// Null means the user has not chosen, so IsExpanded falls back to IsGeneratorExpanded.
		/// </summary>
		private bool? _IsUserExpanded;
		private CompoPlugBase _Plug;
		private string _ScriptGeneratedLabel;
		private bool _UsedForGeneratedContent;
		private string _UserLabel;
		private string _GeneratedLabel;
	}
}
