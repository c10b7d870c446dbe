/*
 * Holds the style for one group-panel element state and resolves its theme default. Construction
 * turns off word wrap and sets Path to the settings root plus Name, and DefaultStyle maps Name to
 * the matching style of the provider theme's Group entry.
 */
using C1.Framework;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// Provides a base class that specifies style properties for group element of the C1FlexGridGroupPanel.
    /// </summary>
    public class BaseGroupStyle : BaseContentStyle
    {
        private string rootName = @"C1FlexGrid\C1FlexGridGroupPanel\";

        #region Constructor

        internal BaseGroupStyle(string name) : base(name)
        {
            _Init();
        }

        internal BaseGroupStyle(Framework.Style pstyle) : base(pstyle)
        {
            _Init();
        }

        internal BaseGroupStyle(Framework.Style pstyle, string name) : base(pstyle, name)
        {
            _Init();
        }

        private void _Init()
        {
            FrameworkStyle.WordWrap = false;
            // For Name "Group\Hot" this gives "C1FlexGrid\C1FlexGridGroupPanel\Group\Hot", the
            // prefix GroupStyle appends key names to when reading settings.
            Path = rootName + Name;
        }
        #endregion

        #region Overrides

        internal override BasePropStyle DefaultStyle
        {
            get
            {
                // Without a provider there is no theme to ask, so null is returned; a Name outside
                // the four cases below throws.
                if (Provider == null)
                {
                    return null;
                }
                GroupStyle groupStyle = ((GroupPanelStyles)Provider.DefaultTheme).Group;
                switch (Name)
                {
                    case "Group":
                        return groupStyle;
                    case @"Group\Hot":
                        return groupStyle.Hot;
                    case @"Group\Pressed":
                        return groupStyle.Pressed;
                    case @"Group\Disabled":
                        return groupStyle.Disabled;
                    default:
                        throw new System.Exception("Unknown style name!");
                }
            }
        } 
        #endregion
    }
}
