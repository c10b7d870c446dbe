// Stand-in for the localization helpers (namespace C1.Win.Localization): StringsManager and the
// localized description and category attributes. A string comes from the ResourceManager that its
// strings class holds, for the class's UICulture, keyed by the property's name; the given English
// text otherwise.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace C1.Win.Localization
{
    public static class StringsManager
    {
        /// <summary>
        /// The string for a strings class's property getter; a nested class such as Labels reads
        /// the resources of the class it stands in.
        /// </summary>
        public static string GetString(MethodBase method, string fallback)
        {
            Type strings = method.DeclaringType;
            while (strings.DeclaringType != null)
                strings = strings.DeclaringType;
            string key = method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name;
            return GetString(strings, key, fallback, Culture(strings));
        }

        public static string GetString(Type strings, string key, string fallback, CultureInfo culture)
        {
            PropertyInfo property = strings.GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.Static);
            ResourceManager resources = property != null ? (ResourceManager)property.GetValue(null, null) : null;
            string value = resources != null ? resources.GetString(key, culture) : null;
            return value ?? fallback;
        }

        internal static CultureInfo Culture(Type strings)
        {
            PropertyInfo property = strings.GetProperty("UICulture", BindingFlags.Public | BindingFlags.Static);
            return property != null ? (CultureInfo)property.GetValue(null, null) : CultureInfo.CurrentUICulture;
        }
    }

    /// <summary>
    /// A description read from a strings class by key.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class C1DescriptionAttribute : DescriptionAttribute
    {
        private readonly Type _strings;
        private readonly string _key;

        public C1DescriptionAttribute(Type strings, string key, string description) : base(description)
        {
            _strings = strings;
            _key = key;
        }

        public override string Description
        {
            get { return StringsManager.GetString(_strings, _key, DescriptionValue, StringsManager.Culture(_strings)); }
        }
    }

    /// <summary>
    /// A category name read from a strings class by key, the name itself when no key is given.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class C1CategoryAttribute : CategoryAttribute
    {
        private readonly Type _strings;
        private readonly string _key;

        public C1CategoryAttribute(Type strings, string categoryName) : this(strings, categoryName, categoryName)
        {
        }

        public C1CategoryAttribute(Type strings, string key, string categoryName) : base(categoryName)
        {
            _strings = strings;
            _key = key;
        }

        protected override string GetLocalizedString(string value)
        {
            return StringsManager.GetString(_strings, _key, value, StringsManager.Culture(_strings));
        }
    }
}
