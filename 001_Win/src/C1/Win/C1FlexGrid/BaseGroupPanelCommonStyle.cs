/*
 * Wraps a framework style for the group panel's Common, Common\Hot and Common\Disabled states.
 * Each wrapper gets a settings path built from a fixed grid and group panel prefix plus its own
 * name. It finds its theme parent on the provider's default GroupPanelStyles by that exact name.
 */
using System;
using C1.Framework;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace C1.Win.C1FlexGrid
{
	public class BaseGroupPanelCommonStyle : BaseContentStyle
	{

		private string fullStyleName = "C1FlexGrid" + "\\" + "C1FlexGridGroupPanel" + "\\";

		internal BaseGroupPanelCommonStyle(string styleName) : base(styleName)
		{
			Initialize();			
			// The name-only constructor swaps in a TintedStyle after Initialize.
			// GroupPanelCommonStyle.DragMarkerColor reads and writes Tint through this style.
			FrameworkStyle = new TintedStyle(styleName);
		}

		internal BaseGroupPanelCommonStyle(C1.Framework.Style style) : base(style)
		{
			Initialize();
		}

		internal BaseGroupPanelCommonStyle(C1.Framework.Style style, string name) : base(style, name)
		{
			Initialize();						
		}

		private void Initialize()
		{	
			// Example: Name "Common\Hot" gives the Path
			// "C1FlexGrid\C1FlexGridGroupPanel\Common\Hot". The LoadFromSettings keys are built by
			// adding "\Font", "\Padding" and similar to it.
			this.Path = this.fullStyleName + Name;			
		}
		
		internal override BasePropStyle DefaultStyle
		{
			get
			{
				if (Provider == null) return null;

                GroupPanelCommonStyle commonStyle = ((GroupPanelStyles)Provider.DefaultTheme).Common;

                // Only the exact names "Common", "Common\Hot" and "Common\Disabled" have a parent.
                // Any other name throws when DefaultStyle is read.
                switch (Name)
				{
                    case "Common": return commonStyle;
                    case "Common\\Hot": return commonStyle.Hot;
                    case "Common\\Disabled": return commonStyle.Disabled;
                    default: throw new Exception("Unknown style name!");
                }				
			}
		}
	}
}
