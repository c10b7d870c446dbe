using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using C1.Framework;
using C1.Win.C1FlexGrid;

#region Collections

/// <summary>
/// Represents a collection of style objects
/// </summary>
internal class StyleCollection : KeyedCollection<string, Style>
{
    #region " -- Construction -- "

    public StyleCollection()
    {
    }

    #endregion
    /// <summary>
    /// Replaces the element at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the element to replace.</param>
    /// <param name="item">The new value for the element at the specified index.</param>
    internal void ReplaceAt(int index, Style item)
    {
        // SetItem also updates the key lookup to the new item's Name. A name already held by
        // another item throws ArgumentException.
        base.SetItem(index, item);
    }

    /// <summary>
    /// Extracts the key from the specified element.
    /// </summary>
    /// <param name="item">The element from which to extract the key.</param>
    /// <returns>The key for the specified element.</returns>
    protected override string GetKeyForItem(Style item)
    {
        // The key is read when an item is added or set. Renaming a stored style directly leaves
        // its old key in the lookup.
        return item.Name;
    }
}
#endregion

/// <summary>
/// Holds the default and the current theme of a grid and forwards their changes.
/// </summary>
internal abstract class GridThemeBase : IDisposable
{
    private BaseTheme _defaultTheme;
    private BaseTheme _currentTheme;
    private Font _font;

    public abstract BaseTheme CreateTheme
    {
        get;
    }

    public GridThemeBase()
    {
        // CreateTheme is called from this constructor, so a derived override runs before the
        // derived constructor body.
        _currentTheme = this.CreateTheme;
        // The handler is attached only here. The CurrentTheme setter and ApplySettings do not
        // attach it to a new theme.
        _currentTheme.PropertyChanged += OnThemePropertyChanged;
    }

    public event PropertyChangedEventHandler ThemeChanged;

    protected void RaisePropertyChanged(string propertyName)
    {
        ThemeChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    protected void OnThemePropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        ThemeChanged?.Invoke(this, e);
    }

    public virtual Font Font
    {
        get
        {
            return _font;
        }
        set
        {
            if (_font != value)
            {
                _font = value;
                DefaultTheme.ApplyFont(_font);
                CurrentTheme.ApplyFont(_font);
            }
        }
    }

    public BaseTheme DefaultTheme
    {
        get
        {
            if (_defaultTheme == null)
            {
                // Created on first use as a separate instance from the first current theme.
                _defaultTheme = this.CreateTheme;
            }
            return _defaultTheme;
        }
        protected set
        {
            _defaultTheme = value;
        }
    }

    public virtual BaseTheme CurrentTheme
    {
        get { return _currentTheme; }
        set { _currentTheme = value; }
    }

    /// <summary>
    /// A null reader clears the current theme. Otherwise the font is applied before loading so
    /// stored settings can override it. The current theme then becomes the default theme instance
    /// itself.
    /// </summary>
    public void ApplySettings(StyleReader reader)
    {
        if (reader == null)
        {
            CurrentTheme = null;
            return;
        }
        DefaultTheme.ApplyFont(Font);
        DefaultTheme.LoadFromSettings(reader);
        CurrentTheme = DefaultTheme;
    }

    /// <summary>
    /// Only the current theme is detached and disposed.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing && _currentTheme != null)
        {
            _currentTheme.PropertyChanged -= OnThemePropertyChanged;
            _currentTheme.Dispose();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
