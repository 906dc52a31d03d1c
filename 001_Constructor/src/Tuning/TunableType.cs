/*
 * Lists the generic tuning kinds; Basic is 0 and each later member is one higher.
 */
namespace Constructor.Tuning {

    public enum TunableType {

        #region Generic tuning types
        Basic,
        Enum,
        List,
        Tuple,
        Variant
        #endregion
    }
}
