/*
 * Builds the default group panel theme from system colors and fonts, and controls what
 * CurrentTheme may hold. Setting a GroupPanelStyles stores a new copy bound to this provider and
 * moves the PropertyChanged subscription onto it. Any other value rebuilds the default theme. The
 * current theme is then replaced only when it has drifted from the defaults.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using C1.Framework;
using C1.Win.C1FlexGrid;

internal class DefaultGridTheme : GridThemeBase
{
    public override BaseTheme CreateTheme
    {
        get
        {
            // Each style assigned below goes through SetStyle under its name, and the style
            // objects read back from theme are new wrappers each time.
            GroupPanelStyles theme = new GroupPanelStyles(this);
            
            // Inside this initializer the Hot and Disabled setters load the state style and then
            // copy Font, Padding and Margins from the main style. So the state blocks only need to
            // set colors and the border. Their names must match the
            // BaseGroupPanelCommonStyle.DefaultStyle switch.
            theme.Common = new GroupPanelCommonStyle("Common")
					{
						BackColor = System.Drawing.SystemColors.Window,
						Border = (C1.Framework.Thickness)1,
						BorderColor = System.Drawing.SystemColors.ActiveBorder,
						ForeColor = System.Drawing.SystemColors.ControlText,
                        DragMarkerColor = System.Drawing.SystemColors.Highlight,
                        BackgroundImage = null,
						BackImageScaling = C1.Framework.ImageScaling.Stretch,
						BackImageAlignment = C1.Framework.ImageAlignment.TopLeft,
						Font = System.Drawing.SystemFonts.DefaultFont,
						Margins = C1.Framework.Thickness.Empty,
						Padding = new Thickness(1),
						Hot = new BaseGroupPanelCommonStyle("Common" + "\\" + "Hot")
						{
							BackColor = System.Drawing.SystemColors.Window,
							Border = (C1.Framework.Thickness)1,
							BorderColor = System.Drawing.SystemColors.ActiveBorder,
							ForeColor = System.Drawing.SystemColors.ControlText
						},
						Disabled = new BaseGroupPanelCommonStyle("Common" + "\\" + "Disabled")
						{
							BackColor = System.Drawing.SystemColors.Control,
							Border = (C1.Framework.Thickness)1,
							BorderColor = System.Drawing.SystemColors.InactiveBorder,
							ForeColor = System.Drawing.SystemColors.InactiveCaptionText
						}};
            // The Group style has a Pressed state in addition to Hot and Disabled.
            theme.Group = new GroupStyle("Group")
					{
						BackColor = System.Drawing.SystemColors.Control,
						Border = (C1.Framework.Thickness)1,
						BorderColor = System.Drawing.SystemColors.ActiveBorder,
						ForeColor = System.Drawing.SystemColors.ControlText,
						Corners = 0,
						Margins = new Thickness(6, 1, 6, 2),
						Padding = new Thickness(4, 1, 2, 1),							
						Hot = new BaseGroupStyle("Group" + "\\" + "Hot")
						{
							BackColor = System.Drawing.SystemColors.ControlLight,
							Border = (C1.Framework.Thickness)1,
							BorderColor = System.Drawing.SystemColors.ActiveBorder,
							ForeColor = System.Drawing.SystemColors.ControlText
						},
						Pressed = new BaseGroupStyle("Group" + "\\" + "Pressed")
						{
							BackColor = System.Drawing.SystemColors.ControlDark,
							Border = (C1.Framework.Thickness)1,
							BorderColor = System.Drawing.SystemColors.ActiveBorder,
							ForeColor = System.Drawing.SystemColors.ControlText
						},
						Disabled = new BaseGroupStyle("Group" + "\\" + "Disabled")
						{
							BackColor = System.Drawing.SystemColors.Control,
							Border = (C1.Framework.Thickness)1,
							BorderColor = System.Drawing.SystemColors.InactiveBorder,
							ForeColor = System.Drawing.SystemColors.InactiveCaptionText
						}};
            
            // Corners = 0 sets all four corners through new Corners(0). The Hot and Disabled
            // setters copy the image, corners, padding, margins and vertical alignment down from
            // this main style.
            theme.ClearButton = new ClearButtonStyle("ClearButton")
					{
						BackColor = System.Drawing.Color.Transparent,
						Border = C1.Framework.Thickness.Empty,
						BorderColor = System.Drawing.SystemColors.ActiveBorder,
						ForeColor = System.Drawing.SystemColors.ControlText,
						Margins = new Thickness(3, 1, 1, 1),
						Padding = C1.Framework.Thickness.Empty,														
						Corners = 0,							
						Image = null,
						Hot = new BaseClearButtonStyle("ClearButton" + "\\" + "Hot")
						{
							BackColor = System.Drawing.Color.Transparent,
							Border = C1.Framework.Thickness.Empty,
							BorderColor = System.Drawing.SystemColors.ActiveBorder,
							ForeColor = System.Drawing.SystemColors.ControlText
						},
						Disabled = new BaseClearButtonStyle("ClearButton" + "\\" + "Disabled")
						{
							BackColor = System.Drawing.Color.Transparent,
							Border = C1.Framework.Thickness.Empty,
							BorderColor = System.Drawing.SystemColors.InactiveBorder,
							ForeColor = System.Drawing.SystemColors.InactiveCaptionText
						}};
			return theme;
        }
    }

    public override BaseTheme CurrentTheme 
    { 
        get { return base.CurrentTheme; } 
        set
        {
			GroupPanelStyles styles = value as GroupPanelStyles;
            
			// A null value or any type other than GroupPanelStyles skips this branch and falls
			// through to the default rebuild.
			if (styles != null)
			{
				// This is a reference comparison, so assigning the stored instance again does
				// nothing and raises no event.
				if (CurrentTheme != styles)
				{
					if (this.CurrentTheme != null)
					{
						// The handler is detached from the old theme first so that it stops
						// forwarding changes once it is replaced.
						this.CurrentTheme.PropertyChanged -= new PropertyChangedEventHandler(OnThemePropertyChanged);
					}
					// The stored theme is a new GroupPanelStyles filled from styles through
					// LoadFromStyle, not styles itself. Its constructor raises one PropertyChanged
					// after loading, before this provider subscribes.
					base.CurrentTheme = new GroupPanelStyles(styles, this);
					this.CurrentTheme.PropertyChanged += new PropertyChangedEventHandler(this.OnThemePropertyChanged);
					RaisePropertyChanged("GroupPanelStyles");
				}
				return;
			}
			 
			// Each read of CreateTheme builds a fresh default theme.
			DefaultTheme = CreateTheme;
			// DefaultTheme is a GroupPanelStyles, so this assignment goes through the copying
			// branch above.
			if (!CurrentTheme.IsDefault)
				CurrentTheme = DefaultTheme;
  
        }
    }
}
