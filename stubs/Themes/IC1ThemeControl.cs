// Stand-in for the theme controller's interface (namespace C1.Win.C1Themes.Shared) that themable
// controls implement.
namespace C1.Win.C1Themes.Shared
{
    /// <summary>
    /// A control that a theme controller hands its theme to.
    /// </summary>
    public interface IC1ThemeControl
    {
        /// <summary>Applies the theme, or the default look when null.</summary>
        void ThemeChanged(object newTheme);
    }
}
