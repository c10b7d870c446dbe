// Stand-in for the element framework's value types (namespace C1.Framework) that 001_Win draws
// with: Thickness, Corners and the enums it names. Written from 001_Win's callers.
using System;

namespace C1.Framework
{
    /// <summary>
    /// Widths of the four sides of a box: margins, border or padding.
    /// </summary>
    public struct Thickness
    {
        public static readonly Thickness Empty = new Thickness(0);

        public Thickness(int all) : this(all, all, all, all)
        {
        }

        public Thickness(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        /// <summary>Left plus right.</summary>
        public int Width { get { return Left + Right; } }

        /// <summary>Top plus bottom.</summary>
        public int Height { get { return Top + Bottom; } }

        public static implicit operator Thickness(int all)
        {
            return new Thickness(all);
        }

        public static bool operator ==(Thickness a, Thickness b)
        {
            return a.Left == b.Left && a.Top == b.Top && a.Right == b.Right && a.Bottom == b.Bottom;
        }

        public static bool operator !=(Thickness a, Thickness b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Thickness && this == (Thickness)obj;
        }

        public override int GetHashCode()
        {
            return Left ^ (Top << 8) ^ (Right << 16) ^ (Bottom << 24);
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}, {3}", Left, Top, Right, Bottom);
        }
    }

    /// <summary>
    /// The radius of an element's corners.
    /// </summary>
    public struct Corners
    {
        public Corners(int radius)
        {
            LeftTop = radius;
        }

        public int LeftTop { get; set; }

        public override bool Equals(object obj)
        {
            return obj is Corners && ((Corners)obj).LeftTop == LeftTop;
        }

        public override int GetHashCode()
        {
            return LeftTop;
        }
    }

    /// <summary>Vertical placement of an element's content.</summary>
    public enum Alignment
    {
        Near,
        Center,
        Far
    }

    /// <summary>Placement of a background image.</summary>
    public enum ImageAlignment
    {
        TopLeft,
        Center,
        CenterCenter = Center
    }

    /// <summary>Sizing of a background image.</summary>
    public enum ImageScaling
    {
        None,
        Tile,
        Stretch,
        Fit,
        Auto
    }

    /// <summary>Direction of a background gradient; None fills with the back colour alone.</summary>
    public enum GradientMode
    {
        None,
        Horizontal,
        Vertical,
        ForwardDiagonal,
        BackwardDiagonal,
        Rectangle
    }

    /// <summary>Which way a view sizes itself to its element.</summary>
    public enum AutoSizeElement
    {
        None,
        VerticalAndHorizontal
    }
}
