/*
 * Single-choice property plug: options are label/value pairs, often built from an enum by
 * CreateFromEnum, and are edited through an OptionControl that is hidden when there is nothing to
 * choose.
 */
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.ViewModels;
using Constructor.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Constructor.PropertyNodes.Plugs
{
    /// <summary>
    /// A Plug for choosing one of several options
    /// </summary>
    public class OptionPlug : StandardPropPlugBase
    {
        public override string GetSetCode(ObjectProp prop)
        {
            if (prop.UserValue == null) return null;
            // Any user-set value yields this fixed placeholder text instead of real code.
            return "MUST BE SET MANUALLY";
        }
        public IEnumerable<OptionPlugItem> Options { get; set; }

        /// <summary>
        /// A uint zero, matching the uint type of OptionPlugItem.Value.
        /// </summary>
        public override object DefaultValue { get; set; } = 0U;

        /* Constructor Functions */

        public static OptionPlug CreateFromEnum(string label, Type type, uint defaultValue = 0)
        {
            if (!type.IsEnum) throw new Exception("Type is not an enum");
            List<OptionPlugItem> options = new List<OptionPlugItem>();
            // Names and values are paired by index; Enum.GetNames and Enum.GetValues return both
            // in the same order, sorted by value.
            var names = Enum.GetNames(type);
            Int32 i = 0;
            foreach (uint u in Enum.GetValues(type))
            {
                // Splits camel case at each lowercase-uppercase boundary, so BigRedDog becomes
                // "Big Red Dog"; a run of capitals such as ID stays joined.
                options.Add(OptionPlugItem.Create(Regex.Replace(names[i], "([a-z])([A-Z])", "$1 $2"), u));
                i++;
            }

            return new OptionPlug()
            {
                Label = label,
                Options = options.ToList(),
                DefaultValue = defaultValue
            };
        }


        protected override object GetWrappedContent(ObjectProp property)
        {
            return new OptionControl()
            {
                DataContext = property,
            };
        }

        protected override bool ShouldShowEditor(Property property)
        {
            // With zero or one option there is no choice to make, so no editor is shown.
            return Options.Count() > 1;
        }

    }


    public class OptionPlugItem
    {
        public string Label { get; set; }
        public uint Value { get; set; }

        /// <summary>
        /// Create a new option plug item
        /// </summary>
        /// <param name="label"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static OptionPlugItem Create(string label, uint value) => new OptionPlugItem
        {
            Label = label,
            Value = value,
        };
    }
}
