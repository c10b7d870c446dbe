using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using C1.Framework;
using C1.Win.C1FlexGrid;
using Xunit;

/// <summary>
/// The rules the panel's jobs rest on: how the grouping is edited, how themes and styles are
/// copied and loaded, and how icons are tinted.
/// </summary>
public class RulesTests
{
    static GroupModel Model(params GroupDescription[] groups)
    {
        C1FlexGrid grid = new C1FlexGrid { DataSource = PanelHost.Photos() };
        // An empty list is stored as null so that the model starts in the same state it returns to
        // once the last group is removed.
        grid.GroupDescriptions = groups.Length == 0 ? null : groups;
        return new GroupModel { Grid = grid };
    }

    static GroupDescription G(string name, bool group = true)
    {
        return new GroupDescription(name, ListSortDirection.Ascending, group);
    }

    static string[] Names(GroupModel model)
    {
        // A trailing "?" marks an entry whose Group flag is false, so the asserts can tell grouped
        // and ungrouped entries apart.
        return model.Grid.GroupDescriptions == null ? null : model.Grid.GroupDescriptions.Select(g => g.PropertyName + (g.Group ? "" : "?")).ToArray();
    }

    [Fact]
    public void AddingAGroupReplacesAnUngroupedEntryAndCountsOnlyGroupedOnesAgainstTheLimit()
    {
        GroupModel model = Model(G("Country"), G("Year", false));
        model.AddGroupAt("Country", 0, model.GetGroups());
        Assert.Equal(new[] { "Country", "Year?" }, Names(model));

        // "Year" was only an ungrouped entry, so adding it takes the place of that entry instead
        // of appending a duplicate.
        model.AddGroupAt("Year", 0, model.GetGroups());
        Assert.Equal(new[] { "Year", "Country" }, Names(model));

        model.MaxGroups = 3;
        IList<GroupDescription> before = model.GetGroups();
        // The grid now holds three entries, but the call receives the two-entry snapshot. Only the
        // grouped entries count toward MaxGroups, so City still fits as the third. The extra
        // ungrouped Country does not survive.
        model.Grid.GroupDescriptions = before.Concat(new[] { G("Country", false) }).ToList();
        model.AddGroupAt("City", 2, before);
        Assert.Equal(new[] { "Year", "Country", "City" }, Names(model));

        // An empty name is ignored and leaves the count at 3.
        model.AddGroupAt("", 0, model.GetGroups());
        Assert.Equal(3, model.Grid.GroupDescriptions.Count);
    }

    [Fact]
    public void MovingRemovingAndRaisingFollowTheListPositions()
    {
        GroupModel model = Model(G("Country"), G("City"), G("Year"));
        int raised = 0;
        model.GroupChanged += (s, e) => raised++;

        // A target equal to the count (3) moves the group to the end.
        model.MoveGroup("Country", 3);
        Assert.Equal(new[] { "City", "Year", "Country" }, Names(model));
        model.MoveGroup("Country", 0);
        Assert.Equal(new[] { "Country", "City", "Year" }, Names(model));
        Assert.Equal(2, raised);

        // Assigning the grid's list directly does not raise GroupChanged. Only the model's own
        // edits do.
        model.Grid.GroupDescriptions = model.Grid.GroupDescriptions.ToList();
        Assert.Equal(2, raised);

        // An index past the end is ignored.
        model.RemoveGroupAt(5);
        Assert.Equal(3, model.Grid.GroupDescriptions.Count);
        model.RemoveGroupAt(0);
        model.RemoveGroupAt(0);
        model.RemoveGroupAt(0);
        // Removing the last group leaves null, not an empty list.
        Assert.Null(model.Grid.GroupDescriptions);
    }

    [Fact]
    public void StylesAreCopiedInAndNullResetsThem()
    {
        C1FlexGridGroupPanel panel = PanelHost.NewPanel();
        GroupPanelStyles styles = new GroupPanelStyles(panel.Styles);
        styles.Group.BackColor = Color.Red;

        // The setter copies the styles, so the later change to the source object does not reach
        // the panel.
        panel.Styles = styles;
        styles.Group.BackColor = Color.Blue;
        Assert.Equal(Color.Red, panel.Styles.Group.BackColor);

        // Null restores the defaults, where Group's background is SystemColors.Control.
        panel.Styles = null;
        Assert.Equal(SystemColors.Control, panel.Styles.Group.BackColor);
        Assert.True(panel.Styles.IsDefault);
        panel.Dispose();
    }

    [Fact]
    public void ElementsDrawWithCopiesOfTheThemesStyles()
    {
        using (PanelHost host = new PanelHost())
        {
            Element label = host.Items[0];
            // The label has no border even though the Group style has one, so it does not draw
            // with the Group style.
            Assert.Equal(Thickness.Empty, label.Style.Border);
            Assert.Equal((Thickness)1, host.Panel.Styles.Group.Border);

            host.GroupBy("Country");
            // Elements hold their own copies, so editing one leaves the panel's styles at their
            // defaults.
            host.Items[0].Style.BackColor = Color.Red;
            Assert.NotEqual(Color.Red, host.Panel.Styles.Group.BackColor);
            Assert.True(host.Panel.Styles.IsDefault);
        }
    }

    [Fact]
    public void StateStylesAlwaysTakeTheLayoutOfTheirStyle()
    {
        C1FlexGridGroupPanel panel = PanelHost.NewPanel();
        Thickness padding = new Thickness(7), margins = new Thickness(5);
        Font font = new Font(FontFamily.GenericSansSerif, 15f);
        Bitmap image = new Bitmap(2, 2);

        GroupStyle group = panel.Styles.Group;
        group.Corners = 3;
        group.Padding = padding;
        group.Margins = margins;
        Style g = group.FrameworkStyle;
        // Hot, pressed and disabled states must follow the base style's corners, padding and
        // margins.
        Assert.All(new[] { g.Hot, g.Pressed, g.Disabled },
            s => Assert.Equal(new object[] { 3, padding, margins }, new object[] { s.Corners.LeftTop, s.Padding, s.Margins }));

        GroupPanelCommonStyle common = panel.Styles.Common;
        common.Font = font;
        common.Padding = padding;
        common.Margins = margins;
        Style c = common.FrameworkStyle;
        Assert.All(new[] { c.Hot, c.Disabled },
            s => Assert.Equal(new object[] { font, padding, margins }, new object[] { s.Font, s.Padding, s.Margins }));

        ClearButtonStyle clear = panel.Styles.ClearButton;
        clear.Image = image;
        clear.Corners = 3;
        clear.Padding = padding;
        clear.Margins = margins;
        Style b = clear.FrameworkStyle;
        Assert.All(new[] { b.Hot, b.Disabled },
            s => Assert.Equal(new object[] { image, 3, padding, margins }, new object[] { s.BackImage, s.Corners.LeftTop, s.Padding, s.Margins }));
        panel.Dispose();
    }

    static BackgroundBrushProvider Background(Dictionary<string, object> theme)
    {
        C1FlexGridGroupPanel panel = PanelHost.NewPanel();
        panel.ThemeChanged(theme);
        BackgroundBrushProvider provider = panel.Styles.Common.FrameworkStyle.BackBrushProvider;
        panel.Dispose();
        return provider;
    }

    [Fact]
    public void ThemesLoadEachKindOfBackgroundAndFontsFromTheirParts()
    {
        const string common = @"C1FlexGrid\C1FlexGridGroupPanel\Common";
        BackgroundBrushProvider linear = Background(new Dictionary<string, object>
        {
            { common + @"\Background", new LinearGradientBackgroundBrush { GradientStyle = LinearGradientMode.Vertical, Color = Color.Red, Color2 = Color.Blue } }
        });
        Assert.Equal(new object[] { GradientMode.Vertical, Color.Red, Color.Blue }, new object[] { linear.GradientMode, linear.BackColor, linear.GradientColor });

        BackgroundBrushProvider radial = Background(new Dictionary<string, object>
        {
            { common + @"\Background", new RadialGradientBackgroundBrush { CenterPoint = new Point(20, 30), Color = Color.Red, Color2 = Color.Blue } }
        });
        Assert.Equal(new object[] { GradientMode.Rectangle, new Point(20, 30) }, new object[] { radial.GradientMode, radial.Center });

        // With no theme entry there is no gradient and the background is white.
        BackgroundBrushProvider none = Background(new Dictionary<string, object>());
        Assert.Equal(new object[] { GradientMode.None, Color.White }, new object[] { none.GradientMode, none.BackColor });

        C1FlexGridGroupPanel panel = PanelHost.NewPanel();
        panel.Font = new Font(FontFamily.GenericSansSerif, 9f);
        // The size arrives as the string "14" and replaces the panel's 9pt size. Bold is applied
        // together with it.
        panel.ThemeChanged(new Dictionary<string, object> { { common + @"\Font\Size", "14" }, { common + @"\Font\Bold", true } });
        Assert.Equal(14f, panel.Styles.Common.Font.Size);
        Assert.True(panel.Styles.Common.Font.Bold);
        panel.Dispose();
    }

    [Fact]
    public void IconsAreTintedWhereTheyAreDarkAndCachedByColour()
    {
        Bitmap icon = new Bitmap(2, 1);
        icon.SetPixel(0, 0, Color.Black);
        // This pixel is fully transparent and must stay transparent after tinting.
        icon.SetPixel(1, 0, Color.FromArgb(0, 0, 0, 0));
        TintedImageCache cache = new TintedImageCache();

        Bitmap tinted = (Bitmap)cache.GetTintedImageFromImage(icon, Color.Red);
        Assert.Equal(Color.Red.ToArgb(), tinted.GetPixel(0, 0).ToArgb());
        Assert.Equal(0, tinted.GetPixel(1, 0).A);
        // The same colour returns the cached bitmap, and a new colour yields a separate one.
        Assert.Same(tinted, cache.GetTintedImageFromImage(icon, Color.Red));
        Assert.NotSame(tinted, cache.GetTintedImageFromImage(icon, Color.Blue));
    }
}
