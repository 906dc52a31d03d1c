/*
 * Base project node for elements. It holds the element plug, a user label, a generated label and a
 * rebuild flag, and writes them in binary form. Label shows the user label when set and the
 * generated label otherwise. The rebuild flag is stored only on the root element. FlagForAutosave
 * sets it, so any change that triggers autosave marks the root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.NodeBases;
using Constructor.Projects;
using Constructor.Registry;
using Constructor.Utilities;

namespace Constructor.Elements
{
    public abstract class Element : ProjectNode, IHasCompos, IProjectNode, IHasSettableLabel
    {
        private bool needsRebuild;

        public int DebugBuildPriority
        {
            get
            {
                return debugBuildPriority;
            }

            set
            {
                if (debugBuildPriority == value)
                {
                    return;
                }

                debugBuildPriority = value;
                OnPropertyChanged("DebugBuildPriority");
            }
        }

        public string GeneratedLabel
        {
            get
            {
                return generatedLabel;
            }

            set
            {
                // Ordinal comparison skips redundant notifications; Label is raised too because it
                // falls back to this value.
                if (string.Equals(generatedLabel, value, StringComparison.Ordinal))
                {
                    return;
                }

                generatedLabel = value;
                OnPropertyChanged("Label");
                OnPropertyChanged("GeneratedLabel");
            }
        }

        /// <summary>
        /// Gets or sets the element type label.
        /// UserLabel shadows this property.
        /// </summary>
        public string Label
        {
            get
            {
                return UserLabel ?? GeneratedLabel;
            }

            set
            {
                // Compares against the shown label, not UserLabel. For example, with UserLabel
                // null and GeneratedLabel "Foo", setting "Foo" changes nothing. Setting null when
                // UserLabel is "X" clears it, so the label falls back to the generated one.
                if (string.Equals(Label, value, StringComparison.Ordinal))
                {
                    return;
                }

                UserLabel = value;
                OnPropertyChanged("Label");
            }
        }

        /// <summary>
        /// A change below an element also marks it for the next build, which Export runs before
        /// it writes the package.
        /// </summary>
        public override void FlagForAutosave()
        {
            NeedsRebuild = true;
            base.FlagForAutosave();
        }

        /// <summary>
        /// Only a RootElement writes its field; a child's field stays false, so a child reports
        /// false and setting false on a child returns early. Read or clear the flag on the root.
        /// </summary>
        public bool NeedsRebuild
        {
            get
            {
                return needsRebuild;
            }

            set
            {
                if (needsRebuild == value)
                {
                    return;
                }

                if (this is RootElement)
                {
                    needsRebuild = value;
                    OnPropertyChanged("NeedsRebuild");
                }
                else
                {
                    GetNearestAncestor<RootElement>().NeedsRebuild = value;
                }
            }
        }

        public ElementPlug Plug
        {
            get
            {
                return plug;
            }

            set
            {
                if (Equals(plug, value))
                {
                    return;
                }

                plug = value;
                OnPropertyChanged("Plug");
            }
        }

        public string UserLabel
        {
            get
            {
                return userLabel;
            }

            set
            {
                if (string.Equals(userLabel, value, StringComparison.Ordinal))
                {
                    return;
                }

                userLabel = value;
                OnPropertyChanged("Label");
                OnPropertyChanged("UserLabel");
            }
        }

        public IEnumerable<CompoPlugBase> GetAcceptedComponentPlugs()
        {
            return Plug.GetAcceptedComponentPlugs();
        }

        protected override void Deserialize(BinaryReader b, ProjectLoadData data)
        {
            // Fields are read in the same order Serialize writes them: plug key, labels, rebuild
            // flag.
            var plugKey = b.ReadUInt32();

            // Keys missing from the current table are resolved through the legacy table, which
            // maps to a plug looked up by ElementPlugReg.Get.
            Plug = ElementPlugReg.BinaryKeys.ContainsKey(plugKey)
                ? ElementPlugReg.BinaryKeys[plugKey]
                : ElementPlugReg.Get(ElementPlugReg.LegacyBinaryKeys[plugKey]);

            // Version 0 files stored only the user label as a plain string; version 1 and later
            // store both labels as dynamic values, which may be null.
            if (data.FileVersion >= 1)
            {
                GeneratedLabel = (string) b.ReadDynamic();
                UserLabel = (string) b.ReadDynamic();
            }
            else
            {
                UserLabel = b.ReadString();
            }

            NeedsRebuild = b.ReadBoolean();
        }

        protected override void Serialize(BinaryWriter b)
        {
            // Looks up this plug's key in the inverted key table, so the plug must be registered
            // in BinaryKeys; labels are always written in the version 1 layout.
            b.Write(ElementPlugReg.BinaryKeys.Invert()[Plug]);
            b.WriteDynamic(GeneratedLabel);
            b.WriteDynamic(UserLabel);
            b.Write(NeedsRebuild);
        }

        public Element GetParentElement() => GetNearestAncestor<Element>();

        public RootElement GetRootElement() => GetNearestAncestor<RootElement>(true);

        private int debugBuildPriority;

        private string generatedLabel;

        private ElementPlug plug;

        private string userLabel;
    }
}
