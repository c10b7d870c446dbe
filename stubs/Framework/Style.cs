// Stand-in for the element framework's Style and BackgroundBrushProvider (namespace C1.Framework):
// the drawing values of an element, with its state sub-styles. Written from 001_Win's callers.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.Framework
{
    /// <summary>
    /// Paints a background: a colour, a gradient to a second colour, or a colour blend.
    /// </summary>
    public class BackgroundBrushProvider
    {
        private Color _backColor = Color.Empty;
        private Color _gradientColor = Color.Empty;
        private GradientMode _gradientMode = GradientMode.None;
        private ColorBlend _interpolationColors;
        private Blend _blend;
        private Point _center = new Point(50, 50);
        private bool _gammaCorrection = true;

        /// <summary>Raised on each real change of a value.</summary>
        public event EventHandler Changed;

        public Color BackColor { get { return _backColor; } set { Set(ref _backColor, value); } }
        public Color GradientColor { get { return _gradientColor; } set { Set(ref _gradientColor, value); } }
        public GradientMode GradientMode { get { return _gradientMode; } set { Set(ref _gradientMode, value); } }
        public ColorBlend InterpolationColors { get { return _interpolationColors; } set { Set(ref _interpolationColors, value); } }
        public Blend Blend { get { return _blend; } set { Set(ref _blend, value); } }

        /// <summary>Centre of a radial gradient, in percent of the width and height.</summary>
        public Point Center { get { return _center; } set { Set(ref _center, value); } }
        public bool GammaCorrection { get { return _gammaCorrection; } set { Set(ref _gammaCorrection, value); } }

        public BackgroundBrushProvider Clone()
        {
            BackgroundBrushProvider p = (BackgroundBrushProvider)MemberwiseClone();
            p.Changed = null;
            return p;
        }

        /// <summary>
        /// Fills the rectangle; an empty or transparent colour with no gradient paints nothing.
        /// </summary>
        public void Fill(Graphics g, Rectangle rect)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            if (_gradientMode == GradientMode.None)
            {
                if (_backColor.A > 0)
                    using (SolidBrush b = new SolidBrush(_backColor))
                        g.FillRectangle(b, rect);
                return;
            }
            if (_gradientMode == GradientMode.Rectangle)
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddRectangle(rect);
                    using (PathGradientBrush b = new PathGradientBrush(path))
                    {
                        b.CenterPoint = new PointF(rect.X + rect.Width * _center.X / 100f, rect.Y + rect.Height * _center.Y / 100f);
                        b.CenterColor = _backColor;
                        b.SurroundColors = new[] { _gradientColor };
                        if (_interpolationColors != null) b.InterpolationColors = _interpolationColors;
                        else if (_blend != null) b.Blend = _blend;
                        g.FillRectangle(b, rect);
                    }
                }
                return;
            }
            using (LinearGradientBrush b = new LinearGradientBrush(rect, _backColor, _gradientColor, (LinearGradientMode)(_gradientMode - 1)))
            {
                b.GammaCorrection = _gammaCorrection;
                if (_interpolationColors != null) b.InterpolationColors = _interpolationColors;
                else if (_blend != null) b.Blend = _blend;
                g.FillRectangle(b, rect);
            }
        }

        private void Set<T>(ref T field, T value)
        {
            if (!Equals(field, value))
            {
                field = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A named set of drawing values with Hot, Pressed, HotPressed and Disabled sub-styles.
    /// </summary>
    public class Style
    {
        private string _name;
        private Color _foreColor = Color.Empty;
        private Brush _backBrush;
        private BackgroundBrushProvider _provider;
        private Thickness _border;
        private Color _borderColor = Color.Empty;
        private Thickness _margins;
        private Thickness _padding;
        private Corners _corners;
        private Font _font;
        private Alignment _verticalAlignment = Alignment.Near;
        private Image _backImage;
        private ImageAlignment _backImageAlignment = ImageAlignment.TopLeft;
        private ImageScaling _backImageScaling = ImageScaling.None;
        private bool _wordWrap = true;
        private Style _hot, _pressed, _hotPressed, _disabled;

        public Style(string name)
        {
            _name = name;
            SetProvider(new BackgroundBrushProvider());
        }

        /// <summary>Raised on each real change of a value.</summary>
        public event EventHandler StyleChanged;

        public string Name { get { return _name; } set { Set(ref _name, value); } }
        public Color ForeColor { get { return _foreColor; } set { Set(ref _foreColor, value); } }

        /// <summary>The provider's back colour.</summary>
        public Color BackColor { get { return _provider.BackColor; } set { _provider.BackColor = value; } }

        /// <summary>The provider's gradient colour.</summary>
        public Color BackColor2 { get { return _provider.GradientColor; } set { _provider.GradientColor = value; } }

        /// <summary>A brush that, when set, paints the background instead of the provider.</summary>
        public Brush BackBrush { get { return _backBrush; } set { Set(ref _backBrush, value); } }
        public BackgroundBrushProvider BackBrushProvider { get { return _provider; } }
        public Thickness Border { get { return _border; } set { Set(ref _border, value); } }
        public Color BorderColor { get { return _borderColor; } set { Set(ref _borderColor, value); } }
        public Thickness Margins { get { return _margins; } set { Set(ref _margins, value); } }
        public Thickness Padding { get { return _padding; } set { Set(ref _padding, value); } }
        public Corners Corners { get { return _corners; } set { Set(ref _corners, value); } }
        public Font Font { get { return _font; } set { Set(ref _font, value); } }
        public Alignment VerticalAlignment { get { return _verticalAlignment; } set { Set(ref _verticalAlignment, value); } }
        public Image BackImage { get { return _backImage; } set { Set(ref _backImage, value); } }
        public ImageAlignment BackImageAlignment { get { return _backImageAlignment; } set { Set(ref _backImageAlignment, value); } }
        public ImageScaling BackImageScaling { get { return _backImageScaling; } set { Set(ref _backImageScaling, value); } }
        public bool WordWrap { get { return _wordWrap; } set { Set(ref _wordWrap, value); } }
        public Style Hot { get { return _hot; } set { Set(ref _hot, value); } }
        public Style Pressed { get { return _pressed; } set { Set(ref _pressed, value); } }
        public Style HotPressed { get { return _hotPressed; } set { Set(ref _hotPressed, value); } }
        public Style Disabled { get { return _disabled; } set { Set(ref _disabled, value); } }

        /// <summary>The width left inside margins, border and padding.</summary>
        public int DeflateWidth(int width)
        {
            return width - _margins.Width - _border.Width - _padding.Width;
        }

        /// <summary>The height left inside margins, border and padding.</summary>
        public int DeflateHeight(int height)
        {
            return height - _margins.Height - _border.Height - _padding.Height;
        }

        /// <summary>
        /// A copy of the same runtime type with its own provider and sub-styles and no listeners.
        /// </summary>
        public virtual Style Clone()
        {
            Style s = (Style)MemberwiseClone();
            s.StyleChanged = null;
            s.SetProvider(_provider.Clone());
            s._hot = _hot?.Clone();
            s._pressed = _pressed?.Clone();
            s._hotPressed = _hotPressed?.Clone();
            s._disabled = _disabled?.Clone();
            return s;
        }

        protected virtual void OnStyleChanged(EventArgs e)
        {
            StyleChanged?.Invoke(this, e);
        }

        private void SetProvider(BackgroundBrushProvider provider)
        {
            _provider = provider;
            _provider.Changed += (s, e) => OnStyleChanged(EventArgs.Empty);
        }

        private void Set<T>(ref T field, T value)
        {
            if (!Equals(field, value))
            {
                field = value;
                OnStyleChanged(EventArgs.Empty);
            }
        }
    }
}
