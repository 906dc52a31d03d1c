using System;

namespace Constructor.HelpPages
{
    /// <summary>
    /// The help of a plug: a short text and, optionally, the id of a help page (the page class
    /// name) with a label for the link to it.
    /// </summary>
    public class HelpInfo
    {
        public static HelpInfo Empty { get; } = new HelpInfo();

        /// <summary>
        /// Opens the help page of an id; the user interface sets it at start.
        /// </summary>
        public static Action<string> PageOpener { get; set; }

        public string HelpLinkLabel { get; private set; }

        public string HelpPageId { get; private set; }

        public string HelpText { get; private set; }

        public static HelpInfo CreateComplex(string description, string helpLinkType, string helpLinkLabel)
        {
            return new HelpInfo { HelpText = description, HelpPageId = helpLinkType, HelpLinkLabel = helpLinkLabel };
        }

        public static HelpInfo CreateSimple(string description)
        {
            return new HelpInfo { HelpText = description };
        }

        public static HelpInfo CreateWithPageOnly(string helpLinkType)
        {
            return new HelpInfo { HelpPageId = helpLinkType };
        }

        /// <summary>
        /// Does nothing when there is no page id.
        /// </summary>
        public void OpenHelpPage()
        {
            if (HelpPageId != null)
            {
                PageOpener?.Invoke(HelpPageId);
            }
        }
    }
}
