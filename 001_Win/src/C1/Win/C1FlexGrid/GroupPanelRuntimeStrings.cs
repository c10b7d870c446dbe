/*
 * Supplies the group panel's runtime texts: the drag prompt and the Clear, Clear Grouping, Expand,
 * Collapse, Full Expand and Full Collapse labels. Each text is fetched from StringsManager with an
 * English fallback. It follows the same pattern as the design strings, with a settable
 * ResourceManager field and a culture that follows the current UI culture.
 */
namespace C1.Win.C1FlexGrid
{
    #region Using directives

    using System.Text;
    using System.Reflection;

    #endregion

    public static class GroupPanelRuntimeStrings
    {
        /// <summary>
        /// Null until a caller assigns ResourceManager.
        /// </summary>
        private static System.Resources.ResourceManager resources;
        /// <summary>
        /// Returns the ResourceManager instance used by this class.
        /// </summary>
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                return resources;
            }
            set
            {
                resources = value;
            }
        }

        /// <summary>
        /// Gets or sets a <see cref="System.Globalization.CultureInfo"/> to be used by the class.
        /// </summary>
        public static System.Globalization.CultureInfo UICulture
        {
            get
            {
                // Read fresh on every call, so it follows whichever thread asks.
                return System.Globalization.CultureInfo.CurrentUICulture;
            }
        }

        public static string GroupPanelText
        {
            get
            {
                // The fallback equals the DefaultValue on C1FlexGridGroupPanel.Text. Keep the two
                // identical, or the designer will treat the default prompt as a changed value.
                return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Drag a column here to group by that column.");
            }
        }

        /// <summary>
        /// The label getters use the same per-getter GetCurrentMethod pattern; the nested class
        /// only groups them.
        /// </summary>
        public static class Labels
        {
            public static string Clear
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Clear");
                }
            }

            public static string ClearGrouping
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Clear Grouping");
                }
            }

            public static string Collapse
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Collapse");
                }
            }

            public static string Expand
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Expand");
                }
            }

            public static string FullCollapse
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Full Collapse");
                }
            }

            public static string FullExpand
            {
                get
                {
                    return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Full Expand");
                }
            }
        }
    }
}
