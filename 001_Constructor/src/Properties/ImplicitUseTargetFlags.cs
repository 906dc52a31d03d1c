using System;

namespace Constructor.Properties
{
    [Flags]
    public enum ImplicitUseTargetFlags
    {
  			/// <summary>
  			/// Declared before Itself but still takes its value 1.
  			/// </summary>
  			Default = Itself,
        Itself = 1,
        /// <summary>Members of entity marked with attribute are considered used.</summary>
        Members = 2,
        /// <summary> Entity marked with attribute and all its members considered used. </summary>
        WithMembers = Itself | Members
    }
}
