/*
 * Component for a career that declares one text property for each message key. Each property is
 * named after its key with "MessageOverride" appended and labelled with the key split into words.
 * The component writes nothing itself.
 */
using System.Text.RegularExpressions;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;

namespace StandardContent.Careers.Base.General
{
    /// <summary>
    /// Message texts that replace the career's defaults. CareerType reads each one as
    /// "&lt;Key&gt;MessageOverride"; an empty text keeps the default.
    /// </summary>
    [AcceptedByElement(typeof(Career), 0)]
    public class CareerMessages : StandardCompoPlug
    {
        /// <summary>
        /// 34 keys, each giving one property; their order here is the order in which they are added
        /// to the schema.
        /// </summary>
        private static readonly string[] MessageKeys =
        {
            "GoToWork", "OffToWork", "WorkAboutToStart", "ActiveWorkDayAboutToEnd", "BossCalling", "MissWork",
            "TakePaidTimeOff", "SituationLeaveNotification",
            "JoinedNotificationTitle", "JoinedNotification", "PromotedNotificationTitle", "PromotedNotification",
            "PromotedNotificationRewardless", "DemotedNotificationTitle", "DemotedNotification",
            "FiredNotificationTitle", "FiredNotification", "QuitNotificationTitle", "QuitNotification",
            "OvermaxNotificationTitle", "OvermaxNotification", "OvermaxNotificationRewardless",
            "ReturnHomeHighest", "ReturnHomeHigh", "ReturnHomeMedium", "ReturnHomeLow", "ReturnHomeLowest",
            "WorkFromHome", "WorkFromHomeInOneHour", "WorkFromHomeHighest", "WorkFromHomeHigh",
            "WorkFromHomeLow", "WorkFromHomeLower", "WorkFromHomeLowest"
        };

        /// <summary>
        /// Shown as the component's help text.
        /// </summary>
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Replaces the career's default message texts. A message left empty keeps the default text.");
        public override string Label { get; } = "Message Overrides";

        protected override void OnSetup(PropSchema schema)
        {
            // BossCalling becomes the property BossCallingMessageOverride, labelled "Boss
            // Calling"; \B[A-Z] matches only capitals that are not at the start of a word, so the
            // label never gets a leading space.
            foreach (string key in MessageKeys)
            {
                // "WorkFromHomeInOneHour" is labelled "Work From Home In One Hour".
                schema.Add(key + "MessageOverride", new TextPlug(Regex.Replace(key, "(\\B[A-Z])", " $1")));
            }
        }
    }
}
