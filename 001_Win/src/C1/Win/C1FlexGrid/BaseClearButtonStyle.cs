using System;
using C1.Framework;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace C1.Win.C1FlexGrid
{
	/// <summary>
	/// Base style for the clear button's normal, Hot and Disabled states. Its design-time name is
	/// prefixed with the grid and panel path.
	/// </summary>
	public class BaseClearButtonStyle : BaseContentStyle
	{
		private string fullStyleName = "C1FlexGrid" + "\\" + "C1FlexGridGroupPanel" + "\\";

		internal BaseClearButtonStyle(string styleName) : base(styleName)
		{
			Initialize();			
		}

		internal BaseClearButtonStyle(C1.Framework.Style style) : base(style)
		{
			Initialize();
		}

		internal BaseClearButtonStyle(C1.Framework.Style style, string name) : base(style, name)
		{
			Initialize();						
		}

		private void Initialize()
		{	
			// Text in the clear button never wraps.
			this.FrameworkStyle.WordWrap = false;
			this.Path = this.fullStyleName + Name;
		}

		internal override BasePropStyle DefaultStyle
		{
			get
			{
				if (Provider == null) return null;

                ClearButtonStyle clearButtonStyle = ((GroupPanelStyles)Provider.DefaultTheme).ClearButton;

                // The parent is matched by this style's exact name. A style with any name other
                // than the three listed makes DefaultStyle throw, so names must follow the
                // "ClearButton\State" form.
                switch (Name)
				{
                    case "ClearButton": return clearButtonStyle;
                    case "ClearButton\\Hot": return clearButtonStyle.Hot;
                    case "ClearButton\\Disabled": return clearButtonStyle.Disabled;
                    default: throw new Exception("Unknown style name!");
                }				
			}
		}

	}
}
