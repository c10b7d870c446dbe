// Stand-in for the theme reader (namespace C1.Framework): StyleReader, BackgroundBrushReader, the
// background brushes a theme stores and GradientModeConverter. The theme object it reads is a plain
// dictionary of backslash paths (such as C1FlexGrid\C1FlexGridGroupPanel\Common\BorderColor) to
// values. Written from 001_Win's callers.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Framework
{
    /// <summary>
    /// Reads a theme's values by path; a missing path gives the default passed in.
    /// </summary>
    public class StyleReader
    {
        private readonly IDictionary _values;

        /// <summary>The theme: a dictionary of paths to values.</summary>
        public StyleReader(object theme)
        {
            _values = (IDictionary)theme;
        }

        public bool HasValue(string path)
        {
            return _values.Contains(path);
        }

        public Color GetColor(string path, Color defaultValue) { return Get(path, defaultValue); }
        public Font GetFont(string path, Font defaultValue) { return Get(path, defaultValue); }
        public double GetDouble(string path, double defaultValue) { return Get(path, defaultValue); }
        public string GetString(string path, string defaultValue) { return Get(path, defaultValue); }
        public bool GetBool(string path, bool defaultValue) { return Get(path, defaultValue); }
        public int GetInt(string path, int defaultValue) { return Get(path, defaultValue); }
        public Image GetImage(string path, Image defaultValue) { return Get(path, defaultValue); }
        public Padding GetThickness(string path, Padding defaultValue) { return Get(path, defaultValue); }

        /// <summary>
        /// The value under the path: one of the type asked for, an invariant string converted to
        /// it, or another value changed to it.
        /// </summary>
        internal T Get<T>(string path, T defaultValue)
        {
            if (!_values.Contains(path))
                return defaultValue;
            object value = _values[path];
            if (value is T)
                return (T)value;
            string text = value as string;
            if (text != null)
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Reads the background brush a theme stores under a path.
    /// </summary>
    public static class BackgroundBrushReader
    {
        public static BackgroundBrush GetBrush(StyleReader reader, string path, BackgroundBrush defaultValue)
        {
            return reader.Get(path, defaultValue);
        }
    }

    /// <summary>A theme's background.</summary>
    public abstract class BackgroundBrush
    {
    }

    public class SolidBackgroundBrush : BackgroundBrush
    {
        public Color Color { get; set; }
    }

    public class LinearGradientBackgroundBrush : BackgroundBrush
    {
        public LinearGradientMode GradientStyle { get; set; }
        public bool GammaCorrection { get; set; }
        public Color Color { get; set; }
        public Color Color2 { get; set; }
        public Blend Blend { get; set; }
    }

    public class RadialGradientBackgroundBrush : BackgroundBrush
    {
        /// <summary>In percent of the width and height.</summary>
        public Point CenterPoint { get; set; }
        public Color Color { get; set; }
        public Color Color2 { get; set; }
        public Blend Blend { get; set; }
    }

    public class ColorBlendBackgroundBrush : BackgroundBrush
    {
        public LinearGradientMode GradientStyle { get; set; }
        public bool GammaCorrection { get; set; }
        public ColorBlend ColorBlend { get; set; }
    }

    public class RadialColorBlendBackgroundBrush : BackgroundBrush
    {
        /// <summary>In percent of the width and height.</summary>
        public Point CenterPoint { get; set; }
        public ColorBlend ColorBlend { get; set; }
    }

    public static class GradientModeConverter
    {
        /// <summary>The element framework's gradient mode for a linear gradient's direction.</summary>
        public static GradientMode LinearGradientModeConvert(LinearGradientMode mode)
        {
            return (GradientMode)((int)mode + 1);
        }
    }
}
