/*
 * Loads presets from XML files and lets the user pick one or more to write into an ObjectProp.
 * Setting Directories reads every *.xml file under Presets/<type> for each distinct type into
 * PresetGroups. It then strips presets that carry an excluded tag and sorts the group view by
 * Label, and a lone group is selected automatically. Selecting a group builds a preset view and a
 * SourceController that searches FullValue and filters out excluded-tag presets again.
 * SelectPreset writes the first selected preset's FullValue into Property.Value, while selecting
 * all presets is left to handlers of CallSelectAll.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Constructor.PropertyNodes;
using Constructor.Utilities;
using System.Windows.Data;
using System.IO;

namespace Constructor.ViewModels
{
    /// <summary>
    /// One preset read from XML attributes. Label is optional, and the Tags attribute holds a
    /// comma-separated list.
    /// </summary>
    public class Preset
    {
        [XmlAttribute]
        public string Label { get; set; }
        [XmlAttribute("Notice")]
        public string Notice { get; set; }
        [XmlAttribute("Tags")]
        public string TagsString { get; set; }
        [XmlAttribute]
        public string Value { get; set; }
        
        /// <summary>
        /// With a label, the value is suffixed with " &lt;&lt;&lt; " and the label, so Value "12"
        /// with Label "Small" gives "12 &lt;&lt;&lt; Small". Without a label the bare Value is
        /// used. This string is both what SelectPreset writes and what search matches.
        /// </summary>
        public string FullValue => Label == null ? Value : Value + " <<< " + Label;

        /// <summary>
        /// Splits on commas without trimming, so "a, b" yields "a" and " b", and " b" will not
        /// equal tag "b". Returns null when the Tags attribute is absent.
        /// </summary>
        public string[] GetTagsArray() => TagsString?.Split(',');
    }

    public class PresetGroup
    {
        [XmlAttribute]
        public string Label { get; set; }
        /// <summary>
        /// Without an XmlAttribute, XmlSerializer reads Notice from a child element rather than an
        /// attribute.
        /// </summary>
        public string Notice { get; set; }

        /// <summary>
        /// Each Preset child element becomes one entry. XmlSerializer fills this get-only list in
        /// place.
        /// </summary>
        [XmlElement("Preset")]
        public List<Preset> Presets { get; } = new List<Preset>();

        /// <summary>
        /// Returns a relative path that resolves against the process's current directory. For
        /// example, "Color" gives "Presets/Color".
        /// </summary>
        public static string GetDirectoryName(string type) => "Presets/" + type;
    }

    public class SelectPresetViewModel : ObservableObject
    {

        public SelectPresetViewModel()
        {
            // Requires at least one selected preset, because index 0 of SelectedPresets is read.
            SelectPreset = new RelayCommand(() => { Property.Value = SelectedPresets[0].FullValue; });
            // Does nothing unless AllowMultiple is set, and the actual selecting is left to
            // whoever handles CallSelectAll.
            SelectAll = new RelayCommand(() => { if (!AllowMultiple) return; CallSelectAll?.Invoke(); });
            // Clearing first makes the new key replace any earlier sort instead of becoming a
            // secondary key.
            SortByLabel = new RelayCommand(() => { PresetsView.SortDescriptions.Clear(); PresetsView.SortDescriptions.Add(new SortDescription(nameof(Preset.Label), ListSortDirection.Ascending)); });
            SortByValue = new RelayCommand(() => { PresetsView.SortDescriptions.Clear(); PresetsView.SortDescriptions.Add(new SortDescription(nameof(Preset.FullValue), ListSortDirection.Ascending)); });
        }
        /// <summary>
        /// This overload creates SelectPreset only when asked and leaves SelectAll, SortByLabel and
        /// SortByValue null. A caller passing false supplies SelectPreset itself.
        /// </summary>
        public SelectPresetViewModel(bool useDefaultSelectPresetCommand)
        {
            if (!useDefaultSelectPresetCommand) return;
            SelectPreset = new RelayCommand(() => { Property.Value = SelectedPresets[0].FullValue; });
        }
        
        private IEnumerable<string> directories;
        public IEnumerable<string> Directories
        {
            get => directories;
            set
            {
                if (Equals(directories, value))
                    return;
                directories = value;
                OnPropertyChanged(nameof(Directories));
                // Distinct keeps a folder from being read twice, and each XML file becomes one
                // PresetGroup. For example, types "A", "A", "B" with two files under A and one
                // under B give three groups. Directory.GetFiles throws if a folder is missing.
                PresetGroups = Directories.Distinct()
                    .SelectMany(type => Directory.GetFiles(PresetGroup.GetDirectoryName(type), "*.xml"), (type, file) => XmlLoader.LoadFile<PresetGroup>(file))
                    .ToList();
                // Runs after loading so presets with excluded tags are removed from the freshly
                // read groups.
                RefreshExcludedTags();
                // ToList produced a new list, so this sort is added to that list's new default
                // view.
                PresetGroupsView.SortDescriptions.Add(new SortDescription(nameof(PresetGroup.Label), ListSortDirection.Ascending));
            }
        }

        private IEnumerable<string> excludedTags;
        public IEnumerable<string> ExcludedTags
        {
            get => excludedTags;
            set
            {
                if (Equals(excludedTags, value))
                    return;
                excludedTags = value;
                OnPropertyChanged(nameof(ExcludedTags));
                // Also strips matching presets from groups already loaded. Presets removed this
                // way do not return when the tags are later cleared, until the groups are loaded
                // again.
                RefreshExcludedTags();
            }
        }

        private List<PresetGroup> presetGroups;

        public List<PresetGroup> PresetGroups
        {
            get => presetGroups;
            set
            {
                if (Equals(presetGroups, value))
                    return;
                presetGroups = value;
                // PresetGroupsView is derived from PresetGroups, so its change is announced as
                // well.
                OnPropertyChanged(nameof(PresetGroupsView));
                OnPropertyChanged(nameof(PresetGroups));
                // With exactly one group the user need not choose. Precondition: value must not be
                // null, because Count is read.
                if (presetGroups.Count == 1)
                {
                    SelectedGroup = presetGroups[0];
                }
            }
        }

        /// <summary>
        /// Each read asks for the default view of the current list. For the same list instance this
        /// returns the same view, so sort descriptions added through it persist.
        /// </summary>
        public ICollectionView PresetGroupsView => CollectionViewSource.GetDefaultView(PresetGroups);

        private ICollectionView presetsView;

        public ICollectionView PresetsView
        {
            get => presetsView;
            set
            {
                if (Equals(presetsView, value))
                    return;
                presetsView = value;
                OnPropertyChanged(nameof(PresetsView));
            }
        }

        private ObjectProp property;

        public ObjectProp Property
        {
            get => property;
            set
            {
                if (Equals(property, value))
                    return;
                property = value;
                OnPropertyChanged(nameof(Property));
            }
        }

        private SourceController searchController;

        public SourceController SearchController
        {
            get => searchController;
            set
            {
                if (Equals(searchController, value))
                    return;
                searchController = value;
                OnPropertyChanged(nameof(SearchController));
            }
        }

        private RelayCommand selectAll;

        public RelayCommand SelectAll
        {
            get => selectAll;
            set
            {
                if (Equals(selectAll, value))
                    return;
                selectAll = value;
                OnPropertyChanged(nameof(SelectAll));
            }
        }

        private PresetGroup selectedGroup;

        public PresetGroup SelectedGroup
        {
            get => selectedGroup;
            set
            {
                if (Equals(selectedGroup, value))
                    return;
                selectedGroup = value;
                OnPropertyChanged(nameof(SelectedGroup));
                // Precondition: value must not be null. Each group gets a fresh controller whose
                // search matches FullValue, so both value and label text can be found.
                PresetsView = CollectionViewSource.GetDefaultView(SelectedGroup.Presets);
                SearchController = new SourceController
                {
                    CollectionView = PresetsView,
                    GetSearchStrings = obj =>
                    {
                        Preset preset = (Preset)obj;
                        return new[] { preset.FullValue };
                    },
                    AdditionalFilters = new System.Func<object, bool>[] {SearchController_ExcludedTags}
                };
                SearchController.ApplyFilters();
            }
        }

        /// <summary>
        /// Null when nothing is selected, so bindings can test for a selection.
        /// </summary>
        public Preset SelectedPreset => SelectedPresets.Length == 0 ? null : SelectedPresets[0];

        /// <summary>
        /// Starts as an empty array rather than null so that SelectedPreset can read Length.
        /// </summary>
        private Preset[] selectedPresets = { };

        public Preset[] SelectedPresets
        {
            get => selectedPresets;
            set
            {
                if (Equals(selectedPresets, value))
                    return;
                selectedPresets = value;
                // SelectedPreset is derived from this array, so its change is announced too.
                OnPropertyChanged(nameof(SelectedPreset));
                OnPropertyChanged(nameof(SelectedPresets));
            }
        }

        private RelayCommand selectPreset;

        public RelayCommand SelectPreset
        {
            get => selectPreset;
            set
            {
                if (Equals(selectPreset, value))
                    return;
                selectPreset = value;
                OnPropertyChanged(nameof(SelectPreset));
            }
        }

        private bool allowMultiple;
        public bool AllowMultiple
        {
            get => allowMultiple;
            set
            {
                if (allowMultiple == value)
                    return;
                allowMultiple = value;
                OnPropertyChanged(nameof(AllowMultiple));
            }
        }
        public event System.Action CallSelectAll;
        public RelayCommand SortByLabel { get; }
        public RelayCommand SortByValue { get; }

        /// <summary>
        /// Returns false only when one of the preset's tags equals an excluded tag exactly. For
        /// example, tags "red,big" are hidden by {"big"} but not by {"bi"}. A null tag list on
        /// either side lets the preset through.
        /// </summary>
        public bool SearchController_ExcludedTags(object obj)
        {
            if (ExcludedTags == null)
                return true;

            Preset preset = (Preset) obj;
            string[] presetTags = preset.GetTagsArray();
            if (presetTags == null)
                return true;

            if (ExcludedTags.Any(excludedTag => presetTags.Contains(excludedTag)))
            {
                return false;
            }

            return true;
        }

        private void RefreshExcludedTags()
        {
            if (ExcludedTags != null && ExcludedTags.Any() && PresetGroups != null)
            {
                foreach (PresetGroup presetGroup in PresetGroups)
                {
                    // ToArray takes a copy, so removing from Presets inside the loop does not
                    // invalidate the enumeration.
                    foreach (Preset preset in presetGroup.Presets.ToArray())
                    {
                        foreach (string excludedTag in ExcludedTags)
                        {
                            if (preset.GetTagsArray()?.Contains(excludedTag) == true)
                            {
                                presetGroup.Presets.Remove(preset);
                            }
                        }
                    }
                }
            }
        }

    }
}
