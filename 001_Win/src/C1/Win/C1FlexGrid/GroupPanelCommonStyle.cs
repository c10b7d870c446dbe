using System;
using System.Drawing;
using C1.Framework;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace C1.Win.C1FlexGrid
{
	/// <summary>
	/// Style for the whole group panel. It also carries the drag marker color, and its Hot and
	/// Disabled sub-styles always copy font, padding and margins from it.
	/// </summary>
	public class GroupPanelCommonStyle : BaseGroupPanelCommonStyle
	{
		internal GroupPanelCommonStyle(string name) : base(name)
		{
			this.FrameworkStyle.Hot = new C1.Framework.Style(Name + "\\" + "Hot");
			this.FrameworkStyle.Disabled = new C1.Framework.Style(Name + "\\" + "Disabled");
			this.Initialize();
		}

		internal GroupPanelCommonStyle(C1.Framework.Style style) : base(style)
		{
			this.Initialize();
		}

		internal GroupPanelCommonStyle(C1.Framework.Style style, string name) : base(style, name)
		{
			this.FrameworkStyle.Hot.Name = Name + "\\" + "Hot";
			this.FrameworkStyle.Disabled.Name = Name + "\\" + "Disabled";
			this.Initialize();
		}
		#region Private Methods
		private void Initialize()
		{
			UpdateHot();
			UpdateDisabled();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the color of drag marker.
		/// </summary>
		[
		C1Description("Style.DragMarkerColor", "Gets or sets the color of drag marker."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
		public virtual Color DragMarkerColor
		{
			get
			{
				// The drag marker color is stored as the tint, so the underlying style must be a
				// TintedStyle. With any other style the cast yields null and this access throws.
				return (FrameworkStyle as TintedStyle).Tint;
			}
			set
			{
				(FrameworkStyle as TintedStyle).Tint = value;
			}
		}
		
		/// <summary>
		/// This method determines if we need to serialize the DragMarkerColor property.
		/// </summary>
		internal bool ShouldSerializeDragMarkerColor()
		{
			return !this.DragMarkerColor.Equals(GetCommonStyle().DragMarkerColor);
		}

		/// <summary>
		/// This method resets the DragMarkerColor property.
		/// </summary>
		internal void ResetDragMarkerColor()
		{
			this.DragMarkerColor = GetCommonStyle().DragMarkerColor;
		}

		/// <summary>
		/// Gets or sets text font of element.
		/// </summary>
		[
		C1Description("Style.Font", "Gets or sets text font of element."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
		public virtual Font Font
		{
			get
			{
				return FrameworkStyle.Font;
			}
			set
			{
				FrameworkStyle.Font = value;
				UpdateHot();
				UpdateDisabled();
			}
		}
		
		/// <summary>
		/// This method determines if we need to serialize the Font property.
		/// </summary>
		internal bool ShouldSerializeFont()
		{
			// A null font counts as default only when the theme's font is also null. Without this
			// check, calling Equals on a null font would throw.
			if (Font == null)
				return GetCommonStyle().Font != null;
			return !this.Font.Equals(GetCommonStyle().Font);
		}

		/// <summary>
		/// This method resets the Font property.
		/// </summary>
		internal void ResetFont()
		{
			this.Font = GetCommonStyle().Font;
		}
		
		/// <summary>
		/// Gets or sets the thickness of the padding between the element edges and its content.
		/// </summary>
		[
		C1Description("Style.Padding", "Gets or sets the thickness of the padding between the element edges and its content."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
		public virtual Thickness Padding
		{
			get
			{
				return FrameworkStyle.Padding;
			}
			set
			{
				FrameworkStyle.Padding = value;
				UpdateHot();
				UpdateDisabled();
			}
		}
		
		/// <summary>
		/// This method determines if we need to serialize the Padding property.
		/// </summary>
		internal bool ShouldSerializePadding()
		{
			return !this.Padding.Equals(GetCommonStyle().Padding);
		}

		/// <summary>
		/// This method resets the Padding property.
		/// </summary>
		internal void ResetPadding()
		{
			this.Padding = GetCommonStyle().Padding;
		}
		
		/// <summary>
		/// Gets or sets the thickness of the margins around the element.
		/// </summary>
		[
		C1Description("Style.Margins", "Gets or sets the thickness of the margins around the element."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
		public virtual Thickness Margins
		{
			get
			{
				return FrameworkStyle.Margins;
			}
			set
			{
				FrameworkStyle.Margins = value;
				UpdateHot();
				UpdateDisabled();
			}
		}
		
		/// <summary>
		/// This method determines if we need to serialize the Margins property.
		/// </summary>
		internal bool ShouldSerializeMargins()
		{
			return !this.Margins.Equals(GetCommonStyle().Margins);
		}

		/// <summary>
		/// This method resets the Margins property.
		/// </summary>
		internal void ResetMargins()
		{
			this.Margins = GetCommonStyle().Margins;
		}
		
		
		/// <summary>
		/// Gets or sets the style to be used when the element is hot.
		/// </summary>
		[
		C1Description("Style.Hot", "Gets or sets the style to be used when the element is hot."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public BaseGroupPanelCommonStyle Hot
		{
			get
			{
				// Each get returns a fresh wrapper over the same Hot style. Its name "Common\Hot"
				// must match what BaseGroupPanelCommonStyle.DefaultStyle expects.
				return new BaseGroupPanelCommonStyle(this.FrameworkStyle.Hot, "Common" + "\\" + "Hot") { Provider = this.Provider };
			}
			set
			{
				if (Hot != null)
					Hot.LoadFromStyle(value.FrameworkStyle);
				UpdateHot();
			}
		}

		/// <summary>
		/// This method determines if we need to serialize the Hot property.
		/// </summary>
		internal bool ShouldSerializeHot()
		{
			return !this.Hot.IsDefault;
		}

		/// <summary>
		/// This method resets the Hot property.
		/// </summary>
		internal void ResetHot()
		{
			this.Hot.LoadFromDefault();
		}		
		/// <summary>
		/// Gets or sets the style to be used when the element is disabled.
		/// </summary>
		[
		C1Description("Style.Disabled", "Gets or sets the style to be used when the element is disabled."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public BaseGroupPanelCommonStyle Disabled
		{
			get
			{
				return new BaseGroupPanelCommonStyle(this.FrameworkStyle.Disabled, "Common" + "\\" + "Disabled") { Provider = this.Provider };
			}
			set
			{
				if (Disabled != null)
					Disabled.LoadFromStyle(value.FrameworkStyle);
				UpdateDisabled();
			}
		}

		/// <summary>
		/// This method determines if we need to serialize the Disabled property.
		/// </summary>
		internal bool ShouldSerializeDisabled()
		{
			return !this.Disabled.IsDefault;
		}

		/// <summary>
		/// This method resets the Disabled property.
		/// </summary>
		internal void ResetDisabled()
		{
			this.Disabled.LoadFromDefault();
		}		
		/// <summary>
		/// Gets or sets the background image displayed in the control.
		/// </summary>
		[
		C1Description("Style.BackgroundImage", "Gets or sets the background image displayed in the control."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public virtual Image BackgroundImage
		{
			get
			{
				return FrameworkStyle.BackImage;
			}
			set
			{
				FrameworkStyle.BackImage = value;
			}
		}
		/// <summary>
		/// Gets or sets the scaling used to render the background image.
		/// </summary>
		[
		C1Description("Style.BackImageScaling", "Gets or sets the scaling used to render the background image."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public virtual ImageScaling BackImageScaling
		{
			get
			{
				return FrameworkStyle.BackImageScaling;
			}
			set
			{
				// Auto is not kept; it is stored as Stretch, so setting Auto reads back as
				// Stretch.
				if (value == ImageScaling.Auto)
					FrameworkStyle.BackImageScaling = ImageScaling.Stretch;
				else
					FrameworkStyle.BackImageScaling = value;
			}
		}
		/// <summary>
		/// Gets or sets the alignment used to render the background image.
		/// </summary>
		[
		C1Description("Style.BackImageAlignment", "Gets or sets the alignment used to render the background image."),				
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ImageAlignment BackImageAlignment
		{
			get
			{
				return FrameworkStyle.BackImageAlignment;
			}
			set
			{
				FrameworkStyle.BackImageAlignment = value;
			}
		}
		#endregion

		/// <summary>
		/// Hot takes its font, padding and margins from the normal style and never keeps its own
		/// values for them.
		/// </summary>
		private void UpdateHot()
		{
			FrameworkStyle.Hot.Font = FrameworkStyle.Font;
			FrameworkStyle.Hot.Padding = FrameworkStyle.Padding;
			FrameworkStyle.Hot.Margins = FrameworkStyle.Margins;
		}

		private void UpdateDisabled()
		{			
			FrameworkStyle.Disabled.Font = FrameworkStyle.Font;
			FrameworkStyle.Disabled.Padding = FrameworkStyle.Padding;
			FrameworkStyle.Disabled.Margins = FrameworkStyle.Margins;
		}

		private GroupPanelCommonStyle GetCommonStyle()
		{
			return (GroupPanelCommonStyle)DefaultStyle;
		}

		internal override BasePropStyle DefaultStyle
		{
			get
			{
				return (this.Provider != null) ? ((GroupPanelStyles)this.Provider.DefaultTheme).Common : null;
			}
		}

		#region Persistence

		internal override bool IsDefault
		{
			get
			{
				return base.IsDefault && !this.ShouldSerializeDragMarkerColor() && !this.ShouldSerializeMargins() && !this.ShouldSerializePadding() && !this.ShouldSerializeFont() && !this.ShouldSerializeHot() && !this.ShouldSerializeDisabled();
			}
		}

		internal override void LoadFromStyle(C1.Framework.Style style)
		{
			base.LoadFromStyle(style);
			Hot.LoadFromStyle(style.Hot);
			Disabled.LoadFromStyle(style.Disabled);
			this.Font = style.Font;
			this.Margins = style.Margins;
			this.Padding = style.Padding;
		}

		/// <summary>
		/// The sub-styles load first and are then overwritten with the shared font, padding and
		/// margins loaded below. Moving UpdateHot or UpdateDisabled earlier would leave them with
		/// stale values.
		/// </summary>
		internal override void LoadFromSettings(StyleReader reader)
		{
			base.LoadFromSettings(reader);
			this.Hot.LoadFromSettings(reader);
			this.Disabled.LoadFromSettings(reader);
			GroupPanelCommonStyle def = GetCommonStyle();
			if (def != null)
			{
				this.DragMarkerColor = BaseStyle.GetColor(reader, string.Concat(Path, "\\", "DragMarkerColor"), def.DragMarkerColor);
				this.Font = BaseStyle.GetFont(reader, string.Concat(Path, "\\", "Font"), def.Font);
				this.Margins = BaseStyle.GetThickness(reader, string.Concat(Path, "\\", "Margins"), def.Margins);
				this.Padding = BaseStyle.GetThickness(reader, string.Concat(Path, "\\", "Padding"), def.Padding);				
			}
			UpdateHot();
			UpdateDisabled();
		}
		#endregion		
	}
}
