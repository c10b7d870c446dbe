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
	/// Style for the clear button in the group panel. The normal look owns Hot and Disabled
	/// sub-styles, which always copy the shared layout values (image, corners, padding, margins,
	/// vertical alignment) from it.
	/// </summary>
	public class ClearButtonStyle : BaseClearButtonStyle
	{
		/// <summary>
		/// A fresh style has no Hot or Disabled sub-styles yet, so both are created here with names
		/// built from this style's name, for example "ClearButton\Hot".
		/// </summary>
		internal ClearButtonStyle(string name) : base(name)
		{
			this.FrameworkStyle.Hot = new C1.Framework.Style(Name + "\\" + "Hot");
			this.FrameworkStyle.Disabled = new C1.Framework.Style(Name + "\\" + "Disabled");
			this.Initialize();
		}

		internal ClearButtonStyle(C1.Framework.Style style) : base(style)
		{
			this.Initialize();
		}

		/// <summary>
		/// The wrapped style already has its sub-styles; only their names are changed so they
		/// follow the name given here.
		/// </summary>
		internal ClearButtonStyle(C1.Framework.Style style, string name) : base(style, name)
		{
			this.FrameworkStyle.Hot.Name = Name + "\\" + "Hot";
			this.FrameworkStyle.Disabled.Name = Name + "\\" + "Disabled";
			this.Initialize();
		}
		#region Private Methods
		/// <summary>
		/// The image is drawn centered and unscaled in every state. UpdateHot and UpdateDisabled
		/// run last, so the sub-styles pick up the alignment set just above.
		/// </summary>
		private void Initialize()
		{
			this.FrameworkStyle.VerticalAlignment = Alignment.Center;
			this.FrameworkStyle.BackImageAlignment = ImageAlignment.CenterCenter;
			this.FrameworkStyle.BackImageScaling = ImageScaling.None;
			this.FrameworkStyle.Hot.BackImageAlignment = ImageAlignment.CenterCenter;
			this.FrameworkStyle.Hot.BackImageScaling = ImageScaling.None;
			this.FrameworkStyle.Disabled.BackImageAlignment = ImageAlignment.CenterCenter;
			this.FrameworkStyle.Disabled.BackImageScaling = ImageScaling.None;
			UpdateHot();
			UpdateDisabled();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the radii of the element corners.
		/// </summary>
		[
		C1Description("Style.Corners", "Gets or sets the radii of the element corners."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
		public virtual int Corners
		{
			get
			{
				// Only the left-top radius is read back. Any per-corner differences in the
				// underlying style are lost on a get and set round trip.
				return FrameworkStyle.Corners.LeftTop;
			}
			set
			{
				// One value sets all four corners to the same radius.
				FrameworkStyle.Corners = new C1.Framework.Corners(value);
				UpdateHot();
				UpdateDisabled();
			}
		}
		
		/// <summary>
		/// This method determines if we need to serialize the Corners property.
		/// </summary>
		internal bool ShouldSerializeCorners()
		{
			// A property is saved at design time only when it differs from the theme's ClearButton
			// style. That style comes from DefaultStyle, which is null when no style collection is
			// attached.
			return !this.Corners.Equals(GetDefClearButtonStyle().Corners);
		}

		/// <summary>
		/// This method resets the Corners property.
		/// </summary>
		internal void ResetCorners()
		{
			this.Corners = GetDefClearButtonStyle().Corners;
		}
		
		/// <summary>
		/// Gets or sets the Image for the element.
		/// </summary>
		[
		C1Description("Style.Image", " Gets or sets the Image for the element."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
		public virtual Image Image
		{
			get
			{
				return FrameworkStyle.BackImage;
			}
			set
			{
				FrameworkStyle.BackImage = value;
				UpdateHot();
				UpdateDisabled();
			}
		}
		
		/// <summary>
		/// This method determines if we need to serialize the Image property.
		/// </summary>
		internal bool ShouldSerializeImage()
		{
			// The default image is null, so any image at all counts as changed.
			return (this.Image != null);
		}

		/// <summary>
		/// This method resets the Image property.
		/// </summary>
		internal void ResetImage()
		{
			this.Image = null;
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
			return !this.Padding.Equals(GetDefClearButtonStyle().Padding);
		}

		/// <summary>
		/// This method resets the Padding property.
		/// </summary>
		internal void ResetPadding()
		{
			this.Padding = GetDefClearButtonStyle().Padding;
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
			return !this.Margins.Equals(GetDefClearButtonStyle().Margins);
		}

		/// <summary>
		/// This method resets the Margins property.
		/// </summary>
		internal void ResetMargins()
		{
			this.Margins = GetDefClearButtonStyle().Margins;
		}
		
		/// <summary>
		/// Gets or sets the style to be used when the element is hot.
		/// </summary>
		[
		C1Description("Style.Hot", "Gets or sets the style to be used when the element is hot."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public BaseClearButtonStyle Hot
		{
			get
			{
				// Each get returns a new wrapper around the same underlying Hot style. Changes
				// made through it persist, but the wrapper object itself is not kept.
				return new BaseClearButtonStyle(this.FrameworkStyle.Hot, "ClearButton" + "\\" + "Hot") { Provider = this.Provider };
			}
			set
			{
				// The getter never returns null, so this check always passes. The value's settings
				// are copied into the existing Hot style rather than replacing it, then the shared
				// layout values are copied back over them.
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
		public BaseClearButtonStyle Disabled
		{
			get
			{
				return new BaseClearButtonStyle(this.FrameworkStyle.Disabled, "ClearButton" + "\\" + "Disabled") { Provider = this.Provider };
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
		#endregion

		/// <summary>
		/// Hot keeps no image or layout of its own. These values are always taken from the normal
		/// style and overwrite whatever Hot held.
		/// </summary>
		private void UpdateHot()
		{
			FrameworkStyle.Hot.BackImage = FrameworkStyle.BackImage;
			FrameworkStyle.Hot.Corners = FrameworkStyle.Corners;
			FrameworkStyle.Hot.Padding = FrameworkStyle.Padding;
			FrameworkStyle.Hot.Margins = FrameworkStyle.Margins;
			FrameworkStyle.Hot.VerticalAlignment = FrameworkStyle.VerticalAlignment;
		}

		private void UpdateDisabled()
		{			
			FrameworkStyle.Disabled.BackImage = FrameworkStyle.BackImage;
			FrameworkStyle.Disabled.Corners = FrameworkStyle.Corners;
			FrameworkStyle.Disabled.Padding = FrameworkStyle.Padding;
			FrameworkStyle.Disabled.Margins = FrameworkStyle.Margins;
			FrameworkStyle.Disabled.VerticalAlignment = FrameworkStyle.VerticalAlignment;
		}

		private ClearButtonStyle GetDefClearButtonStyle()
		{
			return (ClearButtonStyle)DefaultStyle;
		}

		#region Persistence

		/// <summary>
		/// Hot and Disabled load before the shared values, and UpdateHot and UpdateDisabled run
		/// after. This order makes the sub-styles end up with the layout values loaded here. Each
		/// missing key falls back to the theme default, but nothing is read when there is no parent
		/// style.
		/// </summary>
		internal override void LoadFromSettings(StyleReader reader)
		{
			base.LoadFromSettings(reader);
			this.Hot.LoadFromSettings(reader);
			this.Disabled.LoadFromSettings(reader);
			ClearButtonStyle def = GetDefClearButtonStyle();
			if (def != null)
			{
				this.Corners = reader.GetInt(string.Concat(Path, "\\", "Corners"), def.Corners);
				this.Image = reader.GetImage(string.Concat(Path, "\\", "Image"), def.Image);
				this.Margins = BaseStyle.GetThickness(reader, string.Concat(Path, "\\", "Margins"), def.Margins);
				this.Padding = BaseStyle.GetThickness(reader, string.Concat(Path, "\\", "Padding"), def.Padding);
			}
			UpdateHot();
			UpdateDisabled();
		}

		internal override void LoadFromStyle(C1.Framework.Style style)
		{
			base.LoadFromStyle(style);
			Hot.LoadFromStyle(style.Hot);
			Disabled.LoadFromStyle(style.Disabled);
			this.Corners = style.Corners.LeftTop;
			// The image is cloned so this style and the source do not share one Image instance. A
			// null image stays null.
			this.Image = (Image)style.BackImage?.Clone();
			this.Margins = style.Margins;
			this.Padding = style.Padding;
		}

		internal override bool IsDefault
		{
			get
			{
				return base.IsDefault && !this.ShouldSerializeMargins() && !this.ShouldSerializePadding() && !this.ShouldSerializeCorners() && !this.ShouldSerializeImage() && !this.ShouldSerializeHot() && !this.ShouldSerializeDisabled();
			}
		}

		internal override BasePropStyle DefaultStyle
		{
			get
			{
				// The parent is the ClearButton style of the theme that owns the collection. With
				// no collection there is no default to compare against.
				return (this.Provider != null) ? ((GroupPanelStyles)this.Provider.DefaultTheme).ClearButton : null;
			}
		}
		#endregion		
	}
}
