/*
 * A clear button for a group panel item that removes its item when pressed. Its look is cloned
 * from the theme's ClearButton style, with a tinted image for the normal, Hot and Disabled states,
 * and its size is the image plus margins and padding.
 */
using System;
using C1.Framework;
using System.Drawing;
using C1.Win.C1FlexGrid;

internal class GroupPanelClearButton : ButtonElement
{
    TintedImageCache _imageCache;
    DefaultGridTheme _theme;

    public GroupPanelClearButton(DefaultGridTheme theme)
    {
        _imageCache = new TintedImageCache();
        this._theme = theme;
        UpdateStyle();
    }

    public override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
    {
        base.OnMouseDown(e);
        // Does nothing when the button is not inside a GroupPanelItem.
        GroupPanelItem item = this.Item;
        if (item != null)
        {
            item.RequestRemove();
        }
    }

    public void UpdateStyle()
    {
        Style = Styles.CloneStyle(Styles.ClearButton.FrameworkStyle);
        if (Style.BackImage == null)
        {
            // Builds a resource name such as "Flat.ClearButton" from the item's icon set, or from
            // Flat when there is no item, and tints it with each state's ForeColor.
            string imageName = string.Format("{0}.ClearButton", Enum.GetName(typeof(IconsStyle), (Item != null ? Item.Icons : IconsStyle.Flat)));
            Style.BackImage = _imageCache.GetTintedImage(imageName, Style.ForeColor);
            Style.Hot.BackImage = _imageCache.GetTintedImage(imageName, Style.Hot.ForeColor);
            Style.Disabled.BackImage = _imageCache.GetTintedImage(imageName, Style.Disabled.ForeColor);
        }
        else
        {
            Style.BackImage = _imageCache.GetTintedImageFromImage(Styles.ClearButton.Image, Style.ForeColor);
            Style.Hot.BackImage = _imageCache.GetTintedImageFromImage(Styles.ClearButton.Image, Style.Hot.ForeColor);
            Style.Disabled.BackImage = _imageCache.GetTintedImageFromImage(Styles.ClearButton.Image, Style.Disabled.ForeColor);
        }
        // For example, a 16-pixel-wide image with horizontal margins of 2 and padding of 4 gives a
        // Width of 22.
        Width = Style.BackImage.Width + Style.Margins.Width + Style.Padding.Width;
        Height = Style.BackImage.Height + Style.Margins.Height + Style.Padding.Height;
    }

    GroupPanelItem Item
    {
        get
        {
            return Parent as GroupPanelItem;
        }
    }

    GroupPanelStyles Styles
    {
        get { return _theme.CurrentTheme as GroupPanelStyles; }
    }
}
