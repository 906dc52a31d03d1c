using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Utilities;

namespace Constructor.Tuning
{
    /// <summary>
    /// A node of the tuning XML with its ordered children. Named children are unique: Get and Set
    /// find an existing child of that name and change it where it stands, so a component exported
    /// later overrides an earlier one instead of adding a copy. Add appends unnamed list items.
    /// </summary>
    public abstract class TuningPart
    {
        [XmlElement("T", typeof(TunableBasic))]
        [XmlElement("E", typeof(TunableEnum))]
        [XmlElement("L", typeof(TunableList))]
        [XmlElement("U", typeof(TunableTuple))]
        [XmlElement("V", typeof(TunableVariant))]
        public List<Tunable> ChildTunables { get; } = new List<Tunable>();

        /// <summary>
        /// Gets the named child, creating it when missing. A child of that name but of another
        /// kind is replaced in its place.
        /// </summary>
        public T Get<T>(string tunableName) where T : Tunable, new()
        {
            var index = ChildTunables.FindIndex(x => x.Name == tunableName);

            if (index >= 0 && ChildTunables[index] is T existing)
            {
                return existing;
            }

            var tunable = new T { Name = tunableName };

            if (index >= 0)
            {
                ChildTunables[index] = tunable;
            }
            else
            {
                ChildTunables.Add(tunable);
            }

            return tunable;
        }

        public bool IsTunableSet(string tunableName)
        {
            return ChildTunables.Any(x => x.Name == tunableName);
        }

        public void UnsetTunable(string tunableName)
        {
            ChildTunables.RemoveAll(x => x.Name == tunableName);
        }

        /// <summary>
        /// Sets the named child's value (a variant's value is its branch). A null value writes
        /// nothing unless isOverride is true, which writes the element empty; the tunable returned
        /// then is not part of the tree, so a chained call is harmless.
        /// </summary>
        public T Set<T>(string tunableName, string value, bool? isOverride = null) where T : Tunable, new()
        {
            var tunable = new T { Name = tunableName };

            if (tunable.ApplyValue(value) && value == null && isOverride != true)
            {
                return tunable;
            }

            tunable = Get<T>(tunableName);
            tunable.ApplyValue(value);

            return tunable;
        }

        /// <summary>
        /// The value is the property's tuning text; a property that gives none writes nothing.
        /// </summary>
        public T Set<T>(string tunableName, ObjectProp value) where T : Tunable, new()
        {
            return Set<T>(tunableName, GetTunableValue(value));
        }

        public TunableBasic Set(string tunableName, string value, bool? isOverride = null)
        {
            return Set<TunableBasic>(tunableName, value, isOverride);
        }

        public TunableBasic Set(string tunableName, ObjectProp value)
        {
            return Set<TunableBasic>(tunableName, value);
        }

        /// <summary>
        /// Enables the branch variantToEnable of the named variant and returns the branch child,
        /// which takes value and isOverride as Set does. A null value for a branch that holds a
        /// value writes neither the variant nor the branch, unless isOverride is true.
        /// </summary>
        public T SetVariant<T>(string tunableName, string variantToEnable, string value = null, bool? isOverride = null) where T : Tunable, new()
        {
            var branch = new T { Name = variantToEnable };

            if (branch.ApplyValue(value) && value == null && isOverride != true)
            {
                return branch;
            }

            return Set<TunableVariant>(tunableName, variantToEnable).Set<T>(variantToEnable, value, isOverride);
        }

        public T SetVariant<T>(string tunableName, ObjectProp value, string variantToEnable) where T : Tunable, new()
        {
            return SetVariant<T>(tunableName, variantToEnable, GetTunableValue(value));
        }

        public TunableBasic SetVariant(string tunableName, string variantToEnable, string value = null, bool? isOverride = null)
        {
            return SetVariant<TunableBasic>(tunableName, variantToEnable, value, isOverride);
        }

        public TunableBasic SetVariant(string tunableName, ObjectProp value, string variantToEnable)
        {
            return SetVariant<TunableBasic>(tunableName, value, variantToEnable);
        }

        /// <summary>
        /// Appends an unnamed item, also when value is null (an empty item); for a variant the
        /// value is its branch.
        /// </summary>
        public T Add<T>(string value = null) where T : Tunable, new()
        {
            var tunable = new T();

            tunable.ApplyValue(value);
            ChildTunables.Add(tunable);

            return tunable;
        }

        public TunableBasic Add(string value)
        {
            return Add<TunableBasic>(value);
        }

        public TunableTuple Add()
        {
            return Add<TunableTuple>();
        }

        /// <summary>
        /// Appends an unnamed variant set to variantToEnable and returns its branch child.
        /// </summary>
        public T AddVariant<T>(string variantToEnable, string value = null) where T : Tunable, new()
        {
            var branch = Add<TunableVariant>(variantToEnable).Get<T>(variantToEnable);

            branch.ApplyValue(value);

            return branch;
        }

        public TunableTuple AddVariant(string variantToEnable)
        {
            return AddVariant<TunableTuple>(variantToEnable);
        }

        /// <summary>
        /// Appends the property's tuning text as an item; a property that gives none adds nothing.
        /// </summary>
        public T AddItemFromProperty<T>(ObjectProp value) where T : Tunable, new()
        {
            var tunableValue = GetTunableValue(value);

            return tunableValue != null ? Add<T>(tunableValue) : new T();
        }

        public TuningPart AddRange<T>(IEnumerable<string> values) where T : Tunable, new()
        {
            foreach (var value in values)
            {
                Add<T>(value);
            }
            return this;
        }

        public void AddRange(IEnumerable<string> values)
        {
            AddRange<TunableBasic>(values);
        }

        public void AddRange(params string[] values)
        {
            AddRange<TunableBasic>(values);
        }

        public TunableList AddRange<T>(string listName, IEnumerable<string> values) where T : Tunable, new()
        {
            var list = Get<TunableList>(listName);

            list.AddRange<T>(values);

            return list;
        }

        /// <summary>
        /// Appends the export strings of the references held by the collection's enabled
        /// components.
        /// </summary>
        public void AddReferenceExportStrings(CollectionProp collection, string propertyId = "Value")
        {
            AddRange(RefPlug.GetExportStrings(collection, propertyId));
        }

        public TunableList ListReferenceExportStrings(string listName, CollectionProp collection, string propertyId = "Value")
        {
            var list = Get<TunableList>(listName);

            list.AddReferenceExportStrings(collection, propertyId);

            return list;
        }

        /// <summary>
        /// Fills the named list with the tuning text of each enabled component's property, as T
        /// items (tags as TunableEnum).
        /// </summary>
        public TunableList ListStringValues<T>(string listName, CollectionProp collection, string propertyId = "Value") where T : Tunable, new()
        {
            var list = Get<TunableList>(listName);

            foreach (var compo in collection.GetAllCompos())
            {
                list.AddItemFromProperty<T>(compo.GetObject(propertyId));
            }

            return list;
        }

        private static string GetTunableValue(ObjectProp property)
        {
            return ((ITuningValuePlug)property.Plug).GetTunableValue(property);
        }
    }
}
