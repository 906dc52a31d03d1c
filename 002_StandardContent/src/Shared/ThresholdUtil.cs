/*
 * Creates the value and comparison fields of a threshold. It exports them as a tuple holding
 * "value" and "comparison", placed either directly under a named tunable or as a named variant of
 * it. Both export paths share SetComparisonTunable, which turns the stored option index into the
 * enum text written to tuning.
 */
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Shared
{
    public static class ThresholdUtil
    {
        /// <summary>
        /// These are stored as uint indexes in declaration order, so Greater is 0 and Less is 4.
        /// Reordering the members changes what saved values mean.
        /// </summary>
        public enum ComparisonOptions : uint
        {
            Greater,
            GreaterOrEqual,
            Equal,
            LessOrEqual,
            Less
        }

        public static PropSchemaItem CreateComparisonItem(string propertyId, uint defaultValue = 1, string label = null)
        {
            if (label == null)
                label = propertyId;

            // The default is applied after creation as an index into ComparisonOptions, so the
            // default of 1 selects GreaterOrEqual.
            var optionPlug = OptionPlug.CreateFromEnum(label, typeof(ComparisonOptions), 0u);
            optionPlug.DefaultValue = defaultValue;

            return new PropSchemaItem(propertyId, optionPlug);
        }

        /// <summary>
        /// Increment and minimum are ints given to a double field. The default minimum of
        /// int.MinValue sets no practical lower bound.
        /// </summary>
        public static PropSchemaItem CreateValueItem(string propertyId, double defaultValue = 0, string label = null, 
            int increment = 100, int minimum = int.MinValue)
        {
            if (label == null)
                label = propertyId;

            return new PropSchemaItem(propertyId, new DoublePlug
            {
                Label = label,
                DefaultValue = defaultValue,
                Increment = increment,
                Minimum = minimum
            });
        }

        public static void HandleTupleExport(Tunable parentTunable, string tunableName, ObjectProp valueProperty,
            ObjectProp comparisonProperty)
        {
            var tupleTunable = parentTunable.Get<TunableTuple>(tunableName);
            tupleTunable.Set<TunableBasic>("value", valueProperty);
            SetComparisonTunable(comparisonProperty, tupleTunable);
        }

        public static void HandleVariantExport(Tunable parentTunable, string tunableName, ObjectProp valueProperty,
            ObjectProp comparisonProperty, string variantName = "value_threshold")
        {
            // Unlike HandleTupleExport, this creates the tuple as the variantName variant of
            // tunableName, which is "value_threshold" unless another name is given.
            var tupleTunable = parentTunable.SetVariant<TunableTuple>(tunableName, variantName);
            tupleTunable.Set<TunableBasic>("value", valueProperty);
            SetComparisonTunable(comparisonProperty, tupleTunable);
        }

        private static void SetComparisonTunable(ObjectProp comparisonProperty, TunableTuple tupleTunable)
        {
            // The stored option is unboxed straight to uint, so the comparison property must hold
            // a boxed uint.
            switch ((uint)comparisonProperty.Value)
            {
                case (uint)ComparisonOptions.Greater:
                    tupleTunable.Set<TunableEnum>("comparison", "GREATER");
                    break;
                case (uint)ComparisonOptions.Equal:
                    tupleTunable.Set<TunableEnum>("comparison", "EQUAL");
                    break;
                case (uint)ComparisonOptions.LessOrEqual:
                    tupleTunable.Set<TunableEnum>("comparison", "LESS_OR_EQUAL");
                    break;
                case (uint)ComparisonOptions.Less:
                    tupleTunable.Set<TunableEnum>("comparison", "LESS");
                    break;
            }
        }
    }
}
