using System;
using System.Drawing;

internal class TintedStyle : C1.Framework.Style
{
    private Color _bkColor = Color.Empty;

    public TintedStyle(string name) : base(name)
    {
    }

    /// <summary>
    /// OnStyleChanged is raised only on a real change, so assigning the same colour twice does not
    /// trigger a repaint.
    /// </summary>
    public Color Tint
    {
        get { return _bkColor; }
        set
        {
            if (_bkColor != value)
            {
                _bkColor = value;
                OnStyleChanged(EventArgs.Empty);
            }
        }
    }
}
