using System;
using System.Collections.Generic;
using System.Reflection;
using Constructor.Attributes;

namespace Constructor.Views
{
    /// <summary>
    /// Keeps the help pages, by class name, and opens them in the one help window.
    /// </summary>
    public static class HelpWindow
    {
        private static readonly Dictionary<string, (Type Type, HelpPageAttribute Info)> pages = new Dictionary<string, (Type, HelpPageAttribute)>();

        /// <summary>
        /// Registers every type marked [HelpPage] under its simple name, the id that SetPage takes.
        /// </summary>
        public static void RegisterPages(IEnumerable<Type> types)
        {
            foreach (var type in types)
            {
                var info = type.GetCustomAttribute<HelpPageAttribute>(false);
                if (info != null)
                    pages[type.Name] = (type, info);
            }
        }

        /// <summary>
        /// Shows the help window, creating it if it is not open.
        /// </summary>
        public static void Open() => HelpWindowView.Open(pages.Values);

        /// <summary>
        /// Opens the page with that id; an id with no page does nothing.
        /// </summary>
        public static void SetPage(string id)
        {
            if (id == null || !pages.TryGetValue(id, out var page))
                return;
            ShowPage(page.Type);
        }

        /// <summary>
        /// Kept apart, so that an unknown id never loads the window's types.
        /// </summary>
        private static void ShowPage(Type pageType) => HelpWindowView.Open(pages.Values).ShowPage(pageType);
    }
}
