/*
 * A framework style with an extra Tint color; assigning a different color raises the style-changed
 * notification, and assigning an equal one does nothing.
 */
using System;
using System.Drawing;

internal class TintedStyle : C1.Framework.Style
{
    private Color _tint = Color.Empty;

    public TintedStyle(string name) : base(name)
    {
    }

    public Color Tint
    {
        get { return _tint; }
        set
        {
            if (_tint != value)
            {
                _tint = value;
                OnStyleChanged(EventArgs.Empty);
            }
        }
    }
}
