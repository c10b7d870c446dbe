// Stand-in for the element framework's elements (namespace C1.Framework): Element, ElementList,
// RowPanel, TextElement and ButtonElement, the boxes the group panel is built from. They lay
// themselves out, draw their style and take the mouse from the XView that shows them. Written from
// 001_Win's callers.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Framework
{
    /// <summary>
    /// A box with a style and child elements. Bounds include the margins and are relative to the
    /// parent element.
    /// </summary>
    public class Element
    {
        private Style _style = new Style(string.Empty);
        private Rectangle _bounds;
        private bool _dirty = true;
        private bool? _rightToLeft;
        private bool _enabled = true;
        private bool _visible = true;
        private bool _pressed;
        private readonly ElementList _children;
        internal Control _host;

        public Element()
        {
            _children = new ElementList(this);
        }

        public Element Parent { get; internal set; }
        public ElementList Children { get { return _children; } }

        /// <summary>Setting a style lays the element and its children out again.</summary>
        public Style Style
        {
            get { return _style; }
            set { _style = value; SetDirtyTree(this); SetDirty(); }
        }

        public bool HitTestable { get; set; }
        public Rectangle Bounds { get { return _bounds; } }
        public Point Location { get { return _bounds.Location; } set { _bounds.Location = value; } }
        public Size Size { get { return _bounds.Size; } set { _bounds.Size = value; } }
        public int Width { get { return _bounds.Width; } set { _bounds.Width = value; } }
        public int Height { get { return _bounds.Height; } set { _bounds.Height = value; } }
        public bool IsDirty { get { return _dirty; } }

        /// <summary>True while the mouse is over this element or one of its children.</summary>
        public bool IsHot { get; internal set; }

        public bool IsPressed
        {
            get { return _pressed; }
            set { if (_pressed != value) { _pressed = value; Invalidate(); } }
        }

        /// <summary>The control that shows the element tree this element belongs to.</summary>
        public Control HostControl
        {
            get { return Parent != null ? Parent.HostControl : _host; }
        }

        /// <summary>Taken from the parent element unless set here; setting it lays out every child again.</summary>
        public bool RightToLeft
        {
            get { return _rightToLeft ?? (Parent != null && Parent.RightToLeft); }
            set { _rightToLeft = value; SetDirtyTree(this); SetDirty(); }
        }

        /// <summary>False when this element or any parent is disabled.</summary>
        public bool Enabled
        {
            get { return _enabled && (Parent == null || Parent.Enabled); }
            set { _enabled = value; Invalidate(); }
        }

        /// <summary>A hidden element takes no room, draws nothing and is not hit.</summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (Parent != null) Parent.SetDirty();
                else Invalidate();
            }
        }

        public void SetDirty()
        {
            SetDirty(true);
        }

        /// <summary>True marks this element and its parents for layout and repaints the host.</summary>
        public void SetDirty(bool value)
        {
            _dirty = value;
            if (value)
            {
                if (Parent != null) Parent.SetDirty(true);
                else Invalidate();
            }
        }

        public void Invalidate()
        {
            Control host = HostControl;
            if (host != null) host.Invalidate();
        }

        /// <summary>
        /// A screen point in the coordinates of the host's content (inside its border, before
        /// scrolling), less the locations of this element's parents.
        /// </summary>
        public Point PointToClient(Point point)
        {
            Control host = HostControl;
            Point p = host.PointToClient(point);
            XView view = host as XView;
            if (view != null) p.Offset(-view.BorderWidth, -view.BorderWidth);
            for (Element e = Parent; e != null; e = e.Parent)
                p.Offset(-e.Location.X, -e.Location.Y);
            return p;
        }

        public void Layout()
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
                Layout(g);
        }

        /// <summary>Lays out the children, takes the size of the content, then aligns the children.</summary>
        public virtual void Layout(Graphics g)
        {
            if (_dirty)
            {
                LayoutChildren(g);
                Size = Measure(g);
                AlignChildren(g);
                _dirty = false;
            }
        }

        protected virtual void LayoutChildren(Graphics g)
        {
            foreach (Element child in _children)
                child.Layout(g);
        }

        protected virtual void AlignChildren(Graphics g)
        {
        }

        /// <summary>The size the element takes; by default the size it was given.</summary>
        protected virtual Size Measure(Graphics g)
        {
            return Size;
        }

        /// <summary>Margins, border and padding of the style, on each side.</summary>
        internal Thickness Insets
        {
            get
            {
                Thickness m = _style.Margins, b = _style.Border, p = _style.Padding;
                return new Thickness(m.Left + b.Left + p.Left, m.Top + b.Top + p.Top, m.Right + b.Right + p.Right, m.Bottom + b.Bottom + p.Bottom);
            }
        }

        /// <summary>The sub-style for the element's state: Disabled, HotPressed, Pressed, Hot or the style itself.</summary>
        internal Style StateStyle
        {
            get
            {
                Style s = null;
                if (!Enabled) s = _style.Disabled;
                else if (IsPressed && IsHot) s = _style.HotPressed ?? _style.Pressed;
                else if (IsPressed) s = _style.Pressed;
                else if (IsHot) s = _style.Hot;
                return s ?? _style;
            }
        }

        /// <summary>The text colour: the state's, the style's, the parent element's, then the host's.</summary>
        internal Color EffectiveForeColor
        {
            get
            {
                Color c = StateStyle.ForeColor;
                if (c.IsEmpty) c = _style.ForeColor;
                if (c.IsEmpty) c = Parent != null ? Parent.EffectiveForeColor : HostControl != null ? HostControl.ForeColor : SystemColors.ControlText;
                return c;
            }
        }

        /// <summary>The font: the state's, the style's, the parent element's, then the host's.</summary>
        internal Font EffectiveFont
        {
            get
            {
                Font f = StateStyle.Font ?? _style.Font;
                if (f == null) f = Parent != null ? Parent.EffectiveFont : HostControl != null ? HostControl.Font : SystemFonts.DefaultFont;
                return f;
            }
        }

        /// <summary>
        /// Draws the element at rect (its bounds in the graphics' coordinates): background, back
        /// image, border, content, then the children at their bounds offset by rect.
        /// </summary>
        public virtual void Render(Graphics g, Rectangle rect)
        {
            if (!_visible)
                return;
            Style s = StateStyle;
            Thickness m = _style.Margins;
            Rectangle box = new Rectangle(rect.X + m.Left, rect.Y + m.Top, rect.Width - m.Width, rect.Height - m.Height);
            Style back = s.BackBrush != null || s.BackColor.A > 0 || s.BackBrushProvider.GradientMode != GradientMode.None ? s : _style;
            if (back.BackBrush != null)
                g.FillRectangle(back.BackBrush, box);
            else
                back.BackBrushProvider.Fill(g, box);

            Thickness b = s.Border;
            Rectangle inner = new Rectangle(box.X + b.Left, box.Y + b.Top, box.Width - b.Width, box.Height - b.Height);
            Image image = s.BackImage ?? _style.BackImage;
            if (image != null)
                DrawImage(g, image, inner, _style.BackImageAlignment, _style.BackImageScaling);

            Color bc = s.BorderColor.IsEmpty ? _style.BorderColor : s.BorderColor;
            if (bc.A > 0 && b != Thickness.Empty)
            {
                using (SolidBrush brush = new SolidBrush(bc))
                {
                    g.FillRectangle(brush, box.X, box.Y, box.Width, b.Top);
                    g.FillRectangle(brush, box.X, box.Bottom - b.Bottom, box.Width, b.Bottom);
                    g.FillRectangle(brush, box.X, box.Y, b.Left, box.Height);
                    g.FillRectangle(brush, box.Right - b.Right, box.Y, b.Right, box.Height);
                }
            }

            Thickness p = _style.Padding;
            RenderContent(g, new Rectangle(inner.X + p.Left, inner.Y + p.Top, inner.Width - p.Width, inner.Height - p.Height));

            foreach (Element child in _children)
                child.Render(g, new Rectangle(rect.X + child.Location.X, rect.Y + child.Location.Y, child.Width, child.Height));
        }

        /// <summary>Draws what the element shows inside its padding; nothing by default.</summary>
        protected virtual void RenderContent(Graphics g, Rectangle content)
        {
        }

        public virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        private static void DrawImage(Graphics g, Image image, Rectangle r, ImageAlignment alignment, ImageScaling scaling)
        {
            if (r.Width <= 0 || r.Height <= 0)
                return;
            if (scaling == ImageScaling.Tile)
            {
                using (TextureBrush brush = new TextureBrush(image))
                {
                    brush.TranslateTransform(r.X, r.Y);
                    g.FillRectangle(brush, r);
                }
                return;
            }
            Size size = image.Size;
            if (scaling == ImageScaling.Stretch || scaling == ImageScaling.Auto)
                size = r.Size;
            else if (scaling == ImageScaling.Fit)
            {
                float f = Math.Min((float)r.Width / size.Width, (float)r.Height / size.Height);
                size = new Size((int)(size.Width * f), (int)(size.Height * f));
            }
            Point at = alignment == ImageAlignment.TopLeft ? r.Location
                : new Point(r.X + (r.Width - size.Width) / 2, r.Y + (r.Height - size.Height) / 2);
            g.DrawImage(image, new Rectangle(at, size));
        }

        private static void SetDirtyTree(Element e)
        {
            e._dirty = true;
            foreach (Element child in e._children)
                SetDirtyTree(child);
        }
    }

    /// <summary>
    /// The children of an element; adding, replacing, removing or clearing sets their parent and
    /// lays the owner out again.
    /// </summary>
    public class ElementList : Collection<Element>
    {
        private readonly Element _owner;

        internal ElementList(Element owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, Element item)
        {
            base.InsertItem(index, item);
            item.Parent = _owner;
            _owner.SetDirty();
        }

        protected override void SetItem(int index, Element item)
        {
            this[index].Parent = null;
            base.SetItem(index, item);
            item.Parent = _owner;
            _owner.SetDirty();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            _owner.SetDirty();
        }

        protected override void ClearItems()
        {
            foreach (Element item in this)
                item.Parent = null;
            base.ClearItems();
            _owner.SetDirty();
        }
    }

    /// <summary>
    /// Lays its visible children out in a row, from the right when RightToLeft, aligned vertically
    /// by its style.
    /// </summary>
    public class RowPanel : Element
    {
        protected override void LayoutChildren(Graphics g)
        {
            Thickness insets = Insets;
            int x = insets.Left;
            foreach (Element child in Children)
            {
                if (!child.Visible)
                    continue;
                child.Layout(g);
                child.Location = new Point(x, insets.Top);
                x += child.Width;
            }
        }

        protected override Size Measure(Graphics g)
        {
            int width = 0, height = 0;
            foreach (Element child in Children)
            {
                if (!child.Visible)
                    continue;
                width += child.Width;
                height = Math.Max(height, child.Height);
            }
            Thickness insets = Insets;
            return new Size(width + insets.Width, height + insets.Height);
        }

        protected override void AlignChildren(Graphics g)
        {
            Thickness insets = Insets;
            int top = insets.Top, height = Height - insets.Height;
            foreach (Element child in Children)
            {
                if (!child.Visible)
                    continue;
                int x = child.Location.X, y = top;
                if (Style.VerticalAlignment == Alignment.Center)
                    y = top + (height - child.Height) / 2;
                else if (Style.VerticalAlignment == Alignment.Far)
                    y = top + height - child.Height;
                if (RightToLeft)
                    x = Width - insets.Right - (x - insets.Left) - child.Width;
                child.Location = new Point(x, y);
            }
        }
    }

    /// <summary>
    /// Shows a line of text in its style's font and colour.
    /// </summary>
    public class TextElement : Element
    {
        private string _text;

        public TextElement(string text)
        {
            _text = text;
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; SetDirty(); }
        }

        protected override Size Measure(Graphics g)
        {
            SizeF size = g.MeasureString(_text ?? string.Empty, EffectiveFont);
            Thickness insets = Insets;
            return new Size((int)Math.Ceiling(size.Width) + insets.Width, (int)Math.Ceiling(size.Height) + insets.Height);
        }

        protected override void RenderContent(Graphics g, Rectangle content)
        {
            using (SolidBrush brush = new SolidBrush(EffectiveForeColor))
            using (StringFormat format = new StringFormat())
            {
                format.LineAlignment = StringAlignment.Center;
                if (!Style.WordWrap) format.FormatFlags |= StringFormatFlags.NoWrap;
                if (RightToLeft) format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                g.DrawString(_text ?? string.Empty, EffectiveFont, brush, content, format);
            }
        }
    }

    /// <summary>
    /// A hit-testable element that its owner sizes.
    /// </summary>
    public class ButtonElement : Element
    {
        public ButtonElement()
        {
            HitTestable = true;
        }
    }
}
