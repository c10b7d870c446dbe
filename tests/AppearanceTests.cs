using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.C1FlexGrid;
using Xunit;

/// <summary>
/// How the group panel looks: styles, colours, borders, images, fonts and themes.
/// </summary>
public class AppearanceTests
{
    /// <summary>The colour the panel's view draws at a point of the view.</summary>
    static Color Pixel(PanelHost host, Point at)
    {
        // The point is in the view's own coordinates and must lie inside its size, or GetPixel
        // throws.
        Control view = host.Panel.XView;
        using (Bitmap bitmap = new Bitmap(view.Width, view.Height))
        {
            view.DrawToBitmap(bitmap, new Rectangle(Point.Empty, view.Size));
            return bitmap.GetPixel(at.X, at.Y);
        }
    }

    /// <summary>A point of the view just inside an element's top left border, where no text is.</summary>
    static Point Inside(PanelHost host, C1.Framework.Element e)
    {
        Point p = host.Panel.XView.PointToClient(host.ScreenPoint(e, 0));
        // Example: a point at (40, 20) from ScreenPoint, on an element 16 high with margins of 2,
        // gives (44, 15).
        return new Point(p.X + e.Style.Margins.Left + 2, p.Y - e.Height / 2 + e.Style.Margins.Top + 1);
    }

    [Fact]
    public void StylesAndColoursChangeHowThePanelDraws()
    {
        using (PanelHost host = new PanelHost())
        {
            host.GroupBy("Country");
            int styles = 0, back = 0, fore = 0;
            host.Panel.StylesChanged += (s, e) => styles++;
            host.Panel.BackColorChanged += (s, e) => back++;
            host.Panel.ForeColorChanged += (s, e) => fore++;
            Point item = Inside(host, host.Items[0]);
            Point empty = new Point(host.Panel.Width * 3 / 4, host.Panel.Height / 2);

            // Each of the three sets must raise StylesChanged once, whether on the group style or
            // on its Hot or Pressed sub-style.
            host.Panel.Styles.Group.BackColor = Color.Red;
            host.Panel.Styles.Group.Hot.BackColor = Color.Blue;
            host.Panel.Styles.Group.Pressed.BackColor = Color.Lime;
            Assert.Equal(3, styles);
            Assert.Equal(Color.Red.ToArgb(), Pixel(host, item).ToArgb());
            // Hovering the item draws it with the Hot sub-style, and pressing it draws it with
            // Pressed.
            Mouse.MoveTo(host.ScreenPoint(host.Items[0], 0.1f));
            Assert.Equal(Color.Blue.ToArgb(), Pixel(host, item).ToArgb());
            Mouse.Down();
            Assert.Equal(Color.Lime.ToArgb(), Pixel(host, item).ToArgb());
            Mouse.Up();
            // Moves the pointer over the grid, off the item, so later reads are not taken in the
            // Hot state.
            Mouse.MoveTo(host.Grid.PointToScreen(new Point(300, 200)));

            host.Panel.BackColor = Color.Yellow;
            // The second identical set must raise no BackColorChanged, so the count stays at one.
            host.Panel.BackColor = Color.Yellow;
            host.Panel.ForeColor = Color.Navy;
            Assert.Equal(1, back);
            Assert.Equal(1, fore);
            Assert.Equal(Color.Yellow.ToArgb(), Pixel(host, empty).ToArgb());

            host.Panel.BorderColor = Color.Magenta;
            Assert.Equal(Color.Magenta.ToArgb(), Pixel(host, Point.Empty).ToArgb());
            // Without a border the corner shows the back colour, so the border colour is drawn
            // only when there is a border style.
            host.Panel.BorderStyle = BorderStyle.None;
            Assert.Equal(Color.Yellow.ToArgb(), Pixel(host, new Point(2, 2)).ToArgb());

            Bitmap image = new Bitmap(2, 2);
            using (Graphics g = Graphics.FromImage(image)) g.Clear(Color.Cyan);
            host.Panel.BackgroundImage = image;
            // The WinForms layout maps onto the common style's scaling, and a stretched 2 by 2
            // image covers the empty point.
            host.Panel.BackgroundImageLayout = ImageLayout.Stretch;
            Assert.Equal(C1.Framework.ImageScaling.Stretch, host.Panel.Styles.Common.BackImageScaling);
            Assert.Equal(Color.Cyan.ToArgb(), Pixel(host, empty).ToArgb());

            Font font = new Font(FontFamily.GenericSansSerif, 20f);
            int height = host.Items[0].Height;
            // A larger font must make the items taller once they are laid out again after the
            // Pump.
            host.Panel.Font = font;
            Mouse.Pump();
            Assert.Equal(font, host.Panel.Styles.Common.Font);
            Assert.True(host.Items[0].Height > height);
        }
    }

    static bool Call(object target, string method)
    {
        // GetMethod gives null for a missing name, so a misspelt method throws here. A void or
        // non-bool result reads as false.
        object result = target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, null);
        return result is bool && (bool)result;
    }

    [Fact]
    public void ChangedValuesSerializeAndResetBringsTheDefaultsBack()
    {
        using (PanelHost host = new PanelHost())
        {
            C1FlexGridGroupPanel panel = host.Panel;
            string[] names = { "Styles", "BackColor", "ForeColor", "BorderColor" };
            Color back = panel.BackColor, fore = panel.ForeColor, border = panel.BorderColor;
            Assert.All(names, n => Assert.False(Call(panel, "ShouldSerialize" + n)));

            panel.BackColor = Color.Red;
            panel.ForeColor = Color.Green;
            panel.BorderColor = Color.Blue;
            Assert.All(names, n => Assert.True(Call(panel, "ShouldSerialize" + n)));

            // Styles is left out here. Resetting the colours alone must already clear it, which
            // shows the panel colours are held in the styles.
            foreach (string n in names.Skip(1))
                Call(panel, "Reset" + n);
            Assert.Equal(new[] { back, fore, border }, new[] { panel.BackColor, panel.ForeColor, panel.BorderColor });
            Assert.False(Call(panel, "ShouldSerializeStyles"));

            panel.Styles.Group.Hot.ForeColor = Color.Red;
            Assert.True(Call(panel, "ShouldSerializeStyles"));
            Call(panel, "ResetStyles");
            Assert.False(Call(panel, "ShouldSerializeStyles"));

            Font font = panel.Styles.Common.Font;
            panel.Styles.Common.Font = new Font(FontFamily.GenericSansSerif, 20f);
            // The common font has its own ShouldSerialize and Reset pair. Resetting it must leave
            // Styles with nothing to serialize.
            Assert.True(Call(panel.Styles.Common, "ShouldSerializeFont"));
            Call(panel.Styles.Common, "ResetFont");
            Assert.Equal(font, panel.Styles.Common.Font);
            Assert.False(Call(panel, "ShouldSerializeStyles"));
        }
    }

    [Fact]
    public void ThemeChangedAppliesAThemeAndNullGoesBackToTheDefaults()
    {
        using (PanelHost host = new PanelHost())
        {
            host.GroupBy("Country");
            host.Panel.BorderStyle = BorderStyle.None;
            Color back = host.Panel.BackColor, border = host.Panel.Styles.Group.BorderColor;
            Dictionary<string, object> theme = new Dictionary<string, object>
            {
                { @"C1FlexGrid\C1FlexGridGroupPanel\Common\Background", new SolidBackgroundBrush { Color = Color.Orange } },
                { @"C1FlexGrid\C1FlexGridGroupPanel\Group\BorderColor", "Red" }
            };

            host.Panel.ThemeChanged(theme);
            Mouse.Pump();
            // The theme turns the border back on, although BorderStyle was set to None above.
            Assert.Equal(BorderStyle.FixedSingle, host.Panel.BorderStyle);
            Assert.Equal(Color.Orange.ToArgb(), Pixel(host, new Point(host.Panel.Width * 3 / 4, host.Panel.Height / 2)).ToArgb());
            Point corner = Inside(host, host.Items[0]);
            // Undoing the 2 and 1 pixel steps of Inside lands on the item's border, just inside
            // its margins.
            Assert.Equal(Color.Red.ToArgb(), Pixel(host, new Point(corner.X - 2, corner.Y - 1)).ToArgb());

            // A null theme must bring back the colours that were there before any theme was
            // applied.
            host.Panel.ThemeChanged(null);
            Mouse.Pump();
            Assert.Equal(back, host.Panel.BackColor);
            Assert.Equal(border, host.Panel.Styles.Group.BorderColor);
            Assert.Equal(back.ToArgb(), Pixel(host, new Point(host.Panel.Width * 3 / 4, host.Panel.Height / 2)).ToArgb());
        }
    }

    [Fact]
    public void LayoutFollowsResizeRightToLeftEnabledAndAutoSize()
    {
        using (PanelHost host = new PanelHost())
        {
            host.GroupBy("Country", "City");
            C1.Framework.Element root = host.Panel.XView.Element;

            host.Panel.Dock = DockStyle.None;
            host.Panel.Width = 300;
            Mouse.Pump();
            // The root stays 1 to 10 pixels narrower than the 300-pixel panel.
            Assert.InRange(root.Width, 290, 299);

            host.Panel.RightToLeft = RightToLeft.Yes;
            Mouse.Pump();
            // Right to left places the first group to the right of the second.
            Assert.True(host.Items[0].Location.X > host.Items[1].Location.X);
            Mouse.MoveTo(host.ScreenPoint(host.Items[0], 0.8f));
            // Over the right part of the first item, its leading side in right to left, the drop
            // goes before it. Over the left part of the second item, it goes after it.
            Assert.Equal(0, ((GroupPanel)root).GetDropIndex());
            Mouse.MoveTo(host.ScreenPoint(host.Items[1], 0.2f));
            Assert.Equal(2, ((GroupPanel)root).GetDropIndex());
            host.Panel.RightToLeft = RightToLeft.No;

            host.Panel.Styles.Group.Disabled.BackColor = Color.Purple;
            host.Panel.Enabled = false;
            // A disabled panel draws its groups with the Disabled sub-style.
            Assert.Equal(Color.Purple.ToArgb(), Pixel(host, Inside(host, host.Items[1])).ToArgb());
            host.Panel.Enabled = true;

            host.Panel.AutoSize = true;
            Mouse.Pump();
            // AutoSize sizes the panel to what the root element computes.
            Assert.Equal(((GroupPanel)root).ComputeSize(), host.Panel.Size);
        }
    }
}
