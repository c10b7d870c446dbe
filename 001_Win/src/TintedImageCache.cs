/*
 * Makes single-color versions of icon images and caches them by source and color. Each icon's
 * pixels become an alpha mask whose opacity comes from the inverted red channel, and every pixel
 * then receives the requested RGB. Results are kept for the cache's lifetime, and the same Image
 * instance is returned on later requests.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.ComponentModel;

internal class TintedImageCache
{
    private Dictionary<string, Image> _buttonImageCache;
    public TintedImageCache()
    {
        _buttonImageCache = new Dictionary<string, Image>();
    }

    #region Public
    public Image GetTintedImage(string name, Color color)
    {
        // The key is the name plus a color signature, for example "Flat.ClearButton_Red" for a
        // named color or "Flat.ClearButton_10; 20; 30" for an opaque RGB of 10, 20, 30.
        string cacheColor = GetColorSignature(color, "");
        string key = string.Format("{0}_{1}", name, cacheColor);
        if (_buttonImageCache.ContainsKey(key))
        {
            return _buttonImageCache[key];
        }

        Image orgImage = LoadResourceImage(name + ".png");
        int[] origImageData = GetImageData(orgImage, orgImage.Width, orgImage.Height);
        // The tint's own alpha is dropped, so Color.Red (0xFFFF0000) becomes 0xFF0000;
        // transparency comes from the mask alone.
        int rgbData = color.ToArgb() & 0xFFFFFF;
        Image image = GetImageFromData(origImageData, rgbData, orgImage.Size);
        orgImage.Dispose();
        _buttonImageCache.Add(key, image);
        return image;
    }

    public Image GetTintedImageFromImage(Image orgImage, Color color)
    {
        string cacheColor = GetColorSignature(color, "");
        // Keyed by the source image's hash code instead of a name; the source is not disposed, so
        // the caller keeps it.
        string key = string.Format("{0}_{1}", orgImage.GetHashCode().ToString(), cacheColor);
        if (_buttonImageCache.ContainsKey(key))
        {
            return _buttonImageCache[key];
        }
        int[] origImageData = GetImageData(orgImage, orgImage.Width, orgImage.Height);
        int rgbData = color.ToArgb() & 0xFFFFFF;
        Image image = GetImageFromData(origImageData, rgbData, orgImage.Size);
        _buttonImageCache.Add(key, image);
        return image;
    }
    #endregion

    #region Private
    public static Image LoadResourceImage(string filename)
    {
        string assetPath = _GetPath(filename);
        // _GetPath finds the first manifest resource whose name ends with "." plus filename,
        // ignoring case, for example "Flat.Expand.png".
        using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(assetPath))
        using (Image image = Image.FromStream(stream))
        {
            // A copy, since an image read from a stream needs that stream for as long as it lives.
            return new Bitmap(image);
        }
    }

    private static int[] GetImageData(Image image, int width, int height)
    {
        int numPixels = width * height;
        int[] data = new int[numPixels];
        Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        BitmapData bitmapData;

        using (Graphics g = Graphics.FromImage(bitmap))
        {
            // Drawing onto a fresh 32bpp ARGB bitmap normalizes any source format before the raw
            // pixels are copied out.
            g.DrawImage(image, 0, 0, width, height);
        }
        bitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height),
            ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        Marshal.Copy(bitmapData.Scan0, data, 0, numPixels);

        bitmap.UnlockBits(bitmapData);
        bitmap.Dispose();

        for (int i = 0; i < numPixels; i++)
        {
            // Pixels that are exactly 0 stay 0; others are inverted and shifted left one byte, so
            // the inverted red lands in the alpha byte. Opaque black 0xFF000000 becomes 0xFFFFFF00
            // (opaque), and opaque white becomes 0 (transparent).
            data[i] = data[i] == 0 ? data[i] : ~(data[i]) << 8;
        }
        return data;
    }

    private static Image GetImageFromData(int[] data, int rgbData, Size size)
    {
        int numPixels = size.Width * size.Height;
        for (int i = 0; i < numPixels; i++)
        {
            // Keeps only the alpha byte from the mask and fills in the tint, so each pixel becomes
            // the tint color at the mask's opacity; the array is changed in place.
            data[i] = (data[i] & unchecked((int)0xFF000000)) | rgbData;
        }
        Bitmap bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
        BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, size.Width, size.Height),
            ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
        Marshal.Copy(data, 0, bitmapData.Scan0, numPixels);
        bitmap.UnlockBits(bitmapData);
        return bitmap;
    }

    private static string _GetPath(string fileName)
    {
        Assembly assembly = Assembly.GetExecutingAssembly();
        string endsWith = "." + fileName;
        string[] names = assembly.GetManifestResourceNames();
        string name = string.Empty;
        for (int i = 0; i < names.Length; i++)
        {
            name = names[i];
            if (name.EndsWith(endsWith, StringComparison.OrdinalIgnoreCase))
            {
                return name;
            }
        }
        // Returns an empty string when no resource name matches.
        return string.Empty;
    }

    private static string GetColorSignature(Color color, string prefix)
    {
        if (string.IsNullOrEmpty(prefix)) prefix = string.Empty;
        // An empty color yields the prefix, which is empty for both callers here, so its cache key
        // ends with the underscore.
        if (color.IsEmpty) return prefix;
        if (color.IsNamedColor) return color.Name;
        if (color.A == 255)
            return string.Format("{0}; {1}; {2}", color.R, color.G, color.B);
        return string.Format("{0}; {1}; {2}; {3}", color.A, color.R, color.G, color.B);
    }
    #endregion
}
