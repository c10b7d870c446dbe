/*
 * Links the design-time attributes to one strings class. C1DescriptionAttribute and
 * C1CategoryAttribute pass their key and default text on to the localization base types, together
 * with typeof(GroupPanelDesignStrings), and GroupPanelDesignStrings supplies the caption of the
 * designer's about-box verb and action.
 */
using System;
using System.Text;
using System.Reflection;

namespace C1.Win.C1FlexGrid
{
    [AttributeUsage(AttributeTargets.All)]
    internal class C1DescriptionAttribute : C1.Win.Localization.C1DescriptionAttribute
    {
        /// <summary>
        /// Both arguments are passed on unchanged; the constructor only adds the strings type.
        /// </summary>
        public C1DescriptionAttribute(string key, string description) :
            base(typeof(GroupPanelDesignStrings), key, description)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    internal class C1CategoryAttribute : C1.Win.Localization.C1CategoryAttribute
    {
        public C1CategoryAttribute(string categoryName) :
            base(typeof(GroupPanelDesignStrings), categoryName)
        {
        }

        /// <summary>
        /// The one-argument overload passes only a category name; this overload also passes a key.
        /// </summary>
        public C1CategoryAttribute(string key, string categoryName) :
            base(typeof(GroupPanelDesignStrings), key, categoryName)
        {
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static class GroupPanelDesignStrings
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
                return System.Globalization.CultureInfo.CurrentUICulture;
            }
        }

        public static string AboutGroupPanel
        {
            get
            {
                // GetCurrentMethod() returns this property getter itself, so each string property
                // passes its own accessor along with the English fallback text. Moving the call
                // into a shared helper would pass the helper's method instead.
                return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "About C1FlexGridGroupPanel");
            }
        }
    }
}
