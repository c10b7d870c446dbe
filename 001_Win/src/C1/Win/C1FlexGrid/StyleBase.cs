/*
 * Defines layered wrappers over a framework Style object. BaseStyle holds the wrapped Style and
 * its settings path, and has static readers for colors, fonts, thicknesses and backgrounds;
 * BasePropStyle adds BackColor, Border and BorderColor; BaseContentStyle adds ForeColor. Each
 * property reads and writes the wrapped Style directly. Subclasses supply a DefaultStyle: the
 * ShouldSerialize, Reset and IsDefault checks compare against it, and LoadFromSettings reads
 * values under Path with the default's values as fallbacks. The derived load methods call base
 * first, so the shared properties are loaded before the added ones.
 */
namespace C1.Win.C1FlexGrid
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using C1.Framework;

	/// <summary>
	/// An abstract base class for the style objects that require a ForeColor property in addition to the BackColor, Border and BorderColor properties.
	/// </summary>
	public abstract class BaseContentStyle : BasePropStyle
	{
		internal BaseContentStyle(string parentComponentType) : base(parentComponentType)
		{ }

		internal BaseContentStyle(Style styleContext) : base(styleContext)
		{ }

		internal BaseContentStyle(Style styleContext, string parentComponentType)
			: base(styleContext, parentComponentType)
		{ }

        /// <summary>Gets or sets the <see cref="Color"/> used to paint the text.</summary>
        [C1Description("Style.ForeColor", "Gets or sets the System.Drawing.Color used to paint the text."),
             DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual Color ForeColor
        {
            get
            {
                return this.FrameworkStyle.ForeColor;
            }
            set
            {
                this.FrameworkStyle.ForeColor = value;
            }
        }
        /// <summary>
        /// True when ForeColor differs from the default style's ForeColor; ResetForeColor and
        /// IsDefault use the same default.
        /// </summary>
        internal bool ShouldSerializeForeColor()
        {
            return !this.ForeColor.Equals(this.Parent.ForeColor);
        }

        internal void ResetForeColor()
        {
            this.ForeColor = this.Parent.ForeColor;
        }

        /// <summary>
        /// DefaultStyle cast to BaseContentStyle; a default of any other type makes this cast throw
        /// InvalidCastException.
        /// </summary>
        private BaseContentStyle Parent
        {
            get
            {
                return (BaseContentStyle)DefaultStyle;
            }
        }

        #region Cloning/Serialization helpers

        internal override bool IsDefault
        {
            get
            {
                // Combines the inherited BackColor, Border and BorderColor checks with ForeColor,
                // so the style counts as default only when all four match its default.
                return base.IsDefault && !ShouldSerializeForeColor();
            }
        }

		internal override void LoadFromStyle(Style vs)
		{
			base.LoadFromStyle(vs);
			ForeColor = vs.ForeColor;
		}

		/// <summary>
		/// Example: with Path "Grid\Normal" the color is read from "Grid\Normal\ForeColor", and the
		/// default's ForeColor is passed as the fallback. Nothing is read when there is no default
		/// style.
		/// </summary>
		internal override void LoadFromSettings(StyleReader s)
		{
			base.LoadFromSettings(s);
			BaseContentStyle parent = Parent;

            if (parent != null)
            {
                ForeColor = s.GetColor(Path + @"\ForeColor", parent.ForeColor);
            }
		}
		#endregion
	}

	/// <summary>
	/// An abstract base class for the style objects that require BackColor, Border and BorderColor properties.
	/// </summary>
	public abstract class BasePropStyle : BaseStyle
	{
		internal BasePropStyle(string parentComponentType) : base(parentComponentType)
		{ }

		internal BasePropStyle(Style styleContext) : base(styleContext)
		{ }

		internal BasePropStyle(Style styleContext, string parentComponentType)
			: base(styleContext, parentComponentType)
		{ }

		/// <summary>
		/// The style this one is compared with and reset to. The ShouldSerialize and Reset members
		/// here read it without a null check, while LoadFromSettings skips loading when it is null.
		/// </summary>
		internal abstract BasePropStyle DefaultStyle
		{
			get;
		}

		/// <summary>Gets or sets the <see cref="Color"/> used to paint the background.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.BackColor", "Gets or sets the System.Drawing.Color used to paint the background.")]
        public virtual Color BackColor
        {
            get
            {
                return this.FrameworkStyle.BackColor;
            }
            set
            {
                this.FrameworkStyle.BackColor = value;
            }
        }
        /// <summary>
        /// Pairs with ResetBackColor; both use DefaultStyle's value, so after a reset this returns
        /// false.
        /// </summary>
        internal bool ShouldSerializeBackColor()
        {
            return !this.BackColor.Equals(DefaultStyle.BackColor);
        }

        internal void ResetBackColor()
        {
            this.BackColor = DefaultStyle.BackColor;
        }

		/// <summary>Gets or sets the thickness of the border around the element.</summary>
		[C1Description("Style.Border", "Gets or sets the thickness of the border around the element."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual Thickness Border
        {
            get
            {
                return this.FrameworkStyle.Border;
            }
            set
            {
                this.FrameworkStyle.Border = value;
            }
        }
        internal bool ShouldSerializeBorder()
        {
            return ! this.Border.Equals(DefaultStyle.Border);
        }

        internal void ResetBorder()
        {
            this.Border = DefaultStyle.Border;
        }

		/// <summary>Gets or sets the <see cref="Color"/> used to draw the border around the element.</summary>
		[C1Description("Style.BorderColor", "Gets or sets the System.Drawing.Color used to draw the border around the element."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual Color BorderColor
        {
            get
            {
                return this.FrameworkStyle.BorderColor;
            }
            set
            {
                this.FrameworkStyle.BorderColor = value;
            }
        }
        internal bool ShouldSerializeBorderColor()
        {
            return ! this.BorderColor.Equals(DefaultStyle.BorderColor);
        }

        internal void ResetBorderColor()
        {
            this.BorderColor = DefaultStyle.BorderColor;
        }
        #region Cloning/Serialization helpers

		/// <summary>
		/// There is no separate BackColor key here; the background is read from the "Background"
		/// subkey into the wrapped style's BackBrushProvider.
		/// </summary>
		internal override void LoadFromSettings(StyleReader s)
		{
			BasePropStyle parent = DefaultStyle;
            if (parent != null)
            {
                Border = GetThickness(s, Path + @"\Border", parent.Border);
                BorderColor = s.GetColor(Path + @"\BorderColor", parent.BorderColor);

                LoadBackground(base.FrameworkStyle.BackBrushProvider, s, Path + @"\Background");
            }
		}

		internal override void LoadFromStyle(Style vs)
		{
			Border = vs.Border;
			BackColor = vs.BackColor;
			FrameworkStyle.BackBrush = vs.BackBrush;
			BorderColor = vs.BorderColor;
		}

		internal override bool IsDefault
		{
			get
			{
				// Compares only BackColor, Border and BorderColor with the default.
				return !ShouldSerializeBackColor() && !ShouldSerializeBorder() && !ShouldSerializeBorderColor();
			}
		}
		internal override void LoadFromDefault()
		{
			// do not defaults empty('') styles!
			if (Name == string.Empty)
				return;

			// LoadFromStyle is virtual, so a content style's override also takes the default's
			// ForeColor here.
			LoadFromStyle(DefaultStyle.FrameworkStyle);
		}
		#endregion
	}


    /// <summary>
    /// Represents an abstract base class, from which other classes that represent style elements may inherit.
    /// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public abstract class BaseStyle
    {
        internal abstract void LoadFromSettings(StyleReader s);
        internal abstract void LoadFromStyle(Style vs);
        internal abstract bool IsDefault { get; }
        internal abstract void LoadFromDefault();
        private GridThemeBase _provider;
        private Style _styleContext;
        private string _path;

        /// <summary>
        /// Creates a new wrapped Style from the component type name. The other constructors wrap a
        /// supplied Style instead, and the third also renames that Style, which changes the
        /// caller's object.
        /// </summary>
        internal BaseStyle(string parentComponentType)
        {
            _styleContext = new Style(parentComponentType);
        }

        internal BaseStyle(Style styleContext)
        {
            _styleContext = styleContext;
        }

        internal BaseStyle(Style styleContext, string parentComponentType)
        {
            _styleContext = styleContext;
            _styleContext.Name = parentComponentType;
        }

        /// <summary>
        /// The name is stored on the wrapped Style, not in this object.
        /// </summary>
        [Browsable(false)]
        public string Name
        {
            get { return _styleContext.Name; }
            internal set { _styleContext.Name = value; }
        }

        internal Style FrameworkStyle
        {
            get { return _styleContext; }
            set { _styleContext = value; }
        }

        internal GridThemeBase Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        internal string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        internal static Color GetColor(StyleReader reader, string path, Color defaultValue)
		{
			return reader.GetColor(path, defaultValue);
        }

        /// <summary>
        /// When path itself holds a value, the whole font is read from it. Otherwise the font is
        /// built from the Size, Name, Bold, Italic, Underline and Strikeout subkeys, each falling
        /// back to value's own setting. Example: if value is Arial 9pt Bold and only "Italic" is
        /// stored as true, the result is a new Arial 9pt Bold Italic font. With no value at path
        /// and a null value, null is returned.
        /// </summary>
        internal static Font GetFont(StyleReader reader, string path, Font value)
        {
            Font font;
            if (reader.HasValue(path))
			    font = reader.GetFont(path, value);
			else
		    {
				if(value == null)
					return null;
				double size = reader.GetDouble(path + @"\Size", value.Size);
				string family = reader.GetString(path + @"\Name", value.Name);
				// Starts from Regular and ORs in each flag that reads true.
				FontStyle style = FontStyle.Regular;
				if(reader.GetBool(path + @"\Bold", value.Bold))
					style |= FontStyle.Bold;
				if(reader.GetBool(path + @"\Italic", value.Italic))
					style |= FontStyle.Italic;
				if(reader.GetBool(path + @"\Underline", value.Underline))
					style |= FontStyle.Underline;
				if(reader.GetBool(path + @"\Strikeout", value.Strikeout))
					style |= FontStyle.Strikeout;
                font = new Font(new FontFamily(family), (float)size, style);
			}
			return font;
        }

        internal static Thickness GetThickness(StyleReader reader, string path, Thickness defaultValue)
        {
			// The reader works with WinForms Padding, so the default is converted field by field
			// and the result is converted back to Thickness.
			System.Windows.Forms.Padding m = reader.GetThickness(path, new System.Windows.Forms.Padding(defaultValue.Left, 
				defaultValue.Top, defaultValue.Right, defaultValue.Bottom));
            return new Thickness(m.Left, m.Top, m.Right, m.Bottom);
        }
        internal static void LoadBackground(BackgroundBrushProvider provider, StyleReader reader, string path)
        {
            BackgroundBrush brush = BackgroundBrushReader.GetBrush(reader, path, null);
            // Every field is first set to a neutral value, so nothing from a previously loaded
            // kind of brush can remain. Each branch below then overwrites only the fields its
            // brush kind uses; for example, a ColorBlend brush leaves BackColor transparent and
            // sets InterpolationColors instead.
            provider.BackColor = System.Drawing.Color.Transparent;
            provider.GradientColor = System.Drawing.Color.Transparent;
            provider.GradientMode = C1.Framework.GradientMode.None;
            provider.InterpolationColors = null;
            provider.Blend = null;
            provider.Center = new System.Drawing.Point(50, 50);
            provider.GammaCorrection = true;
            if (brush is SolidBackgroundBrush)
                provider.BackColor = ((SolidBackgroundBrush)brush).Color;
            else if (brush is LinearGradientBackgroundBrush)
            {
                LinearGradientBackgroundBrush gb = (LinearGradientBackgroundBrush)brush;
                provider.GradientMode = (C1.Framework.GradientMode)GradientModeConverter.LinearGradientModeConvert(gb.GradientStyle);
                provider.GammaCorrection = gb.GammaCorrection;
                provider.BackColor = gb.Color;
                provider.GradientColor = gb.Color2;
                provider.Blend = gb.Blend;
            }
            else if (brush is RadialGradientBackgroundBrush)
            {
                // Radial brushes are drawn in Rectangle mode around CenterPoint, and
                // GammaCorrection keeps its reset value of true.
                RadialGradientBackgroundBrush gb = (RadialGradientBackgroundBrush)brush;
                provider.Center = gb.CenterPoint;
                provider.GradientMode = C1.Framework.GradientMode.Rectangle;
                provider.BackColor = gb.Color;
                provider.GradientColor = gb.Color2;
                provider.Blend = gb.Blend;
            }
            else if (brush is ColorBlendBackgroundBrush)
            {
                ColorBlendBackgroundBrush gb = (ColorBlendBackgroundBrush)brush;
                provider.GradientMode = (C1.Framework.GradientMode)GradientModeConverter.LinearGradientModeConvert(gb.GradientStyle);
                provider.GammaCorrection = gb.GammaCorrection;
                provider.InterpolationColors = gb.ColorBlend;
            }
            else if (brush is RadialColorBlendBackgroundBrush)
            {
                RadialColorBlendBackgroundBrush gb = (RadialColorBlendBackgroundBrush)brush;
                provider.Center = gb.CenterPoint;
                provider.GradientMode = C1.Framework.GradientMode.Rectangle;
                provider.InterpolationColors = gb.ColorBlend;
            }
            else
                provider.BackColor = System.Drawing.Color.White;
        }
    }
}
