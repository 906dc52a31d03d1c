/*
 * Holds a fixed set of read-only string properties, each set to a hexadecimal literal, along with
 * one boolean flag set to true. Every member is a get-only auto-property with an initializer and
 * there is no constructor, so every instance carries the same values. Changing one means editing
 * its literal here. The values stay strings with their "0x" prefix, so any reader gets text and
 * must parse it itself if it needs a number.
 */
namespace StandardContent.Careers.Base.General
{
    public class CareerTypeData
    {
        public string ActiveFollowToWork { get; } = "0xE0D6C9";

        public string ActiveWorkDayAboutToEnd { get; } = "0xB7AEF346";

        public string BossCalling { get; } = "0xA9E4B757";

        public string DemotedNotification { get; } = "0x89568E38";

        public string DemotedNotificationTitle { get; } = "0xA13D761D";

        public string FiredNotification { get; } = "0xE0880E5D";

        public string FiredNotificationTitle { get; } = "0x1FD4456D";

        public string GoToWork { get; } = "0x55B02A1F";

        /// <summary>
        /// The only non-string member. It is always true and cannot be set per instance.
        /// </summary>
        public bool HasDayOffPaymentNotifications { get; } = true;

        public string JoinedNotification { get; } = "0xCC4DF263";

        public string JoinedNotificationTitle { get; } = "0xF72C1089";

        public string MissWork { get; } = "0xD8F1DC84";

        public string OffToWork { get; } = "0x71EB46BD";

        public string OvermaxNotification { get; } = "0xDD2A8D4A";

        public string OvermaxNotificationRewardless { get; } = "0xBA6D0721";

        public string OvermaxNotificationTitle { get; } = "0xD50C3F93";

        public string PromotedNotification { get; } = "0xD3C01ACE";

        public string PromotedNotificationRewardless { get; } = "0x6565040";

        public string PromotedNotificationTitle { get; } = "0x54E0293D";

        public string QuitNotification { get; } = "0xC55953D2";

        public string QuitNotificationTitle { get; } = "0xAE185370";

        /// <summary>
        /// The ReturnHome entries form a graded group by name, from Lowest to Highest. Each literal
        /// is set on its own, and no ordering between the values is enforced.
        /// </summary>
        public string ReturnHomeHigh { get; } = "0xC721F09A";

        public string ReturnHomeHighest { get; } = "0x57D2BC57";

        public string ReturnHomeLow { get; } = "0xF308EF2B";

        public string ReturnHomeLowest { get; } = "0x84DB7BA6";

        public string ReturnHomeMedium { get; } = "0xB93A4CD6";

        public string SituationLeaveNotification { get; } = "0xF29F397C";

        public string TakePaidTimeOff { get; } = "0x17539AB0";

        public string WorkAboutToStart { get; } = "0xD1C5E030";

        /// <summary>
        /// The WorkFromHome entries form a similar graded group, plus a separate one-hour entry.
        /// Each has its own literal.
        /// </summary>
        public string WorkFromHome { get; } = "0x72F88945";

        public string WorkFromHomeHigh { get; } = "0x1A4CAF4A";

        public string WorkFromHomeHighest { get; } = "0x208838E0";

        public string WorkFromHomeInOneHour { get; } = "0xCF6C9354";

        public string WorkFromHomeLow { get; } = "0x47F9AD68";

        public string WorkFromHomeLower { get; } = "0xD46FA622";

        public string WorkFromHomeLowest { get; } = "0xEC8B05D7";
    }

}
