/*
 * Names four checks an assertion can make: true, false, null or not null.
 */
namespace Constructor.Properties {
    public enum AssertionConditionType {

        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3
    }
}
