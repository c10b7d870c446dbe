using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Design;
using Xunit;

/// <summary>
/// The group panel's jobs, through the panel as a host joins it to a grid on screen.
/// </summary>
public class PanelTests
{
    [Fact]
    public void ShowsTheHintThenOneItemPerGroupInOrder()
    {
        using (PanelHost host = new PanelHost())
        {
            // With no groups, the panel holds only the hint label.
            Assert.Equal("Drag a column here to group by that column.", Assert.IsType<EmptyGroupLabel>(Assert.Single(host.Items)).Text);

            host.GroupBy("Country", "Year");

            // Captions come from the columns' captions, not from their names.
            Assert.Equal(new[] { "Country name", "Year" }, host.Items.Cast<GroupPanelItem>().Select(i => i.Caption));
        }
    }

    static bool MarkerShown(PanelHost host)
    {
        // This reads a private field, so renaming the field breaks the helper.
        return (bool)typeof(GroupPanel).GetField("_groupDropMarkerVisible", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.Panel.XView.Element);
    }

    /// <summary>Presses a header, drags it over the grid onto the panel point and releases it there.</summary>
    static bool DragHeader(PanelHost host, int column, Point drop)
    {
        Mouse.MoveTo(host.HeaderPoint(column));
        Mouse.Down();
        // The drag passes over the grid before it reaches the panel.
        Mouse.MoveTo(host.Grid.PointToScreen(new Point(300, 150)));
        Mouse.MoveTo(drop);
        Mouse.MoveTo(new Point(drop.X + 1, drop.Y));
        // The marker is read before release, since after a drop it is hidden again.
        bool marker = MarkerShown(host);
        Mouse.Up();
        return marker;
    }

    [Fact]
    public void DraggingAHeaderOntoThePanelGroupsAtTheDropPosition()
    {
        using (PanelHost host = new PanelHost())
        {
            Assert.True(DragHeader(host, 0, host.ScreenPoint(host.Items[0])));
            Assert.Equal(new[] { "Country" }, host.GroupNames());

            // Dropping on the left fifth of the first item inserts the new group before it.
            Assert.True(DragHeader(host, 2, host.ScreenPoint(host.Items[0], 0.2f)));
            Assert.Equal(new[] { "Year", "Country" }, host.GroupNames());
            Assert.False(MarkerShown(host));

            host.Panel.MaxGroups = 2;
            // Once MaxGroups is reached, no marker shows and the drop changes nothing.
            Assert.False(DragHeader(host, 1, host.ScreenPoint(host.Items[1], 0.8f)));
            Assert.Equal(new[] { "Year", "Country" }, host.GroupNames());
        }
    }

    [Fact]
    public void DraggingAGroupOntoTheGridRemovesItAndAlongThePanelMovesIt()
    {
        using (PanelHost host = new PanelHost())
        {
            host.GroupBy("Country", "City", "Year");

            // Dropping at nine tenths of the last item moves the first group to the end.
            Mouse.Drag(host.ScreenPoint(host.Items[0]), host.ScreenPoint(host.Items[1]), host.ScreenPoint(host.Items[2], 0.9f));
            Assert.Equal(new[] { "City", "Year", "Country" }, host.GroupNames());

            // A group dropped on the grid is removed, and the rest keep their order.
            Mouse.Drag(host.ScreenPoint(host.Items[1]), host.Grid.PointToScreen(new Point(200, 200)));
            Assert.Equal(new[] { "City", "Country" }, host.GroupNames());
            Assert.Equal(new[] { "City", "Country name" }, host.Items.Cast<GroupPanelItem>().Select(i => i.Caption));
        }
    }

    [Fact]
    public void TheClearButtonRemovesItsGroupAndShowClearButtonHidesIt()
    {
        using (PanelHost host = new PanelHost())
        {
            host.GroupBy("Country", "City");

            // Children[1] of an item is its clear button.
            Mouse.Click(host.ScreenPoint(host.Items[1].Children[1]));
            Assert.Equal(new[] { "Country" }, host.GroupNames());

            host.Panel.ShowClearButton = false;
            Mouse.Pump();
            Assert.False(host.Items[0].Children[1].Visible);
            // A click where the hidden button was clears nothing.
            Mouse.Click(host.ScreenPoint(host.Items[0], 0.95f));
            Assert.Equal(new[] { "Country" }, host.GroupNames());

            host.Panel.ShowClearButton = true;
            // Turning the option back on shows the button without a Pump.
            Assert.True(host.Items[0].Children[1].Visible);
        }
    }

    /// <summary>Opens the panel's context menu with a right click at the point.</summary>
    static ContextMenuStrip OpenMenu(PanelHost host, Point at)
    {
        Mouse.Click(at, MouseButtons.Right);
        ContextMenuStrip menu = host.Panel.ContextMenuStrip;
        Assert.True(menu.Visible);
        return menu;
    }

    /// <summary>Clicks a menu item where it is shown on screen.</summary>
    static void Choose(ContextMenuStrip menu, string text)
    {
        ToolStripItem item = menu.Items.Cast<ToolStripItem>().Single(i => i.Text == text);
        Mouse.Click(menu.PointToScreen(new Point(item.Bounds.X + item.Bounds.Width / 2, item.Bounds.Y + item.Bounds.Height / 2)));
    }

    static bool[] Collapsed(PanelHost host, int level)
    {
        // Gives the distinct collapse states of the nodes at one level, so { false } means all of
        // them are expanded.
        return host.Grid.Rows.Where(r => r.IsNode && r.Node.Level == level).Select(r => r.Node.Collapsed).Distinct().ToArray();
    }

    [Fact]
    public void TheMenuOverAGroupExpandsCollapsesAndClearsThatGroup()
    {
        using (PanelHost host = new PanelHost())
        {
            host.GroupBy("Country", "Year");
            host.Grid.Tree.Show(0);

            ContextMenuStrip menu = OpenMenu(host, host.ScreenPoint(host.Items[1]));
            // Over a group, the menu acts on that group only.
            Assert.Equal(new[] { "Expand", "Collapse", "Clear" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
            Choose(menu, "Expand");
            Assert.Equal(new[] { false }, Collapsed(host, 0));
            Assert.Equal(new[] { false }, Collapsed(host, 1));

            Choose(OpenMenu(host, host.ScreenPoint(host.Items[0])), "Collapse");
            // Collapsing the first group leaves the level-1 nodes as they were.
            Assert.Equal(new[] { true }, Collapsed(host, 0));
            Assert.Equal(new[] { false }, Collapsed(host, 1));

            Choose(OpenMenu(host, host.ScreenPoint(host.Items[0])), "Clear");
            Assert.Equal(new[] { "Year" }, host.GroupNames());
        }
    }

    [Fact]
    public void TheMenuElsewhereExpandsCollapsesAndClearsAllGroups()
    {
        using (PanelHost host = new PanelHost())
        {
            host.GroupBy("Country", "Year");
            // A point near the panel's bottom right corner, away from every item.
            Point empty = host.Panel.PointToScreen(new Point(host.Panel.Width - 20, host.Panel.Height - 10));

            ContextMenuStrip menu = OpenMenu(host, empty);
            Assert.Equal(new[] { "Full Expand", "Full Collapse", "Clear Grouping" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
            Choose(menu, "Full Collapse");
            Assert.DoesNotContain(host.Grid.Rows, r => r.IsNode && !r.Node.Collapsed);

            Choose(OpenMenu(host, empty), "Full Expand");
            Assert.DoesNotContain(host.Grid.Rows, r => r.IsNode && r.Node.Collapsed);

            Choose(OpenMenu(host, empty), "Clear Grouping");
            // Clear Grouping leaves null rather than an empty array, and the hint comes back.
            Assert.Null(host.Grid.GroupDescriptions);
            Assert.IsType<EmptyGroupLabel>(Assert.Single(host.Items));
        }
    }

    [Fact]
    public void BehaviourPropertiesReachTheGrid()
    {
        using (PanelHost host = new PanelHost())
        {
            host.GroupBy("Country", "Year");
            Assert.DoesNotContain(host.Grid.Rows, r => r.IsNode && r.Node.Collapsed);

            host.Panel.AutoExpandAllGroups = false;
            host.GroupBy("Country", "City");
            Assert.DoesNotContain(host.Grid.Rows, r => r.IsNode && !r.Node.Collapsed);
            // Only the top-level nodes stay visible, plus the one fixed row.
            Assert.Equal(host.Grid.Rows.Count(r => r.IsNode && r.Node.Level == 0) + 1, host.Grid.Rows.Count(r => r.Visible));

            host.Panel.HideGroupedColumns = true;
            Assert.Equal(new[] { "Year" }, host.Grid.Cols.Where(c => c.Visible).Select(c => c.Name));

            // Lowering MaxGroups drops the groups past the limit, and the dropped group's column
            // shows again.
            host.Panel.MaxGroups = 1;
            Assert.Equal(new[] { "Country" }, host.GroupNames());
            Assert.Equal(new[] { "City", "Year" }, host.Grid.Cols.Where(c => c.Visible).Select(c => c.Name));

            host.Panel.MaxGroups = -1;
            host.Grid.GroupDescriptions = new[]
            {
                new GroupDescription("Year", ListSortDirection.Ascending, false),
                new GroupDescription("Country", ListSortDirection.Ascending, true),
                new GroupDescription("City", ListSortDirection.Ascending, true)
            };
            host.Panel.MaxGroups = 1;
            Assert.Equal(new[] { "Year", "Country" }, host.GroupNames());

            int changed = 0;
            host.Panel.TextChanged += (s, e) => changed++;
            // The second identical Text raises no TextChanged, and a set made while
            // SuppressTextUpdates is on is ignored.
            host.Panel.Text = "Drop here";
            host.Panel.Text = "Drop here";
            host.Panel.SuppressTextUpdates = true;
            host.Panel.Text = "ignored";
            host.Panel.SuppressTextUpdates = false;
            host.Grid.GroupDescriptions = null;
            Assert.Equal(1, changed);
            Assert.Equal("Drop here", Assert.IsType<EmptyGroupLabel>(Assert.Single(host.Items)).Text);
        }
    }

    [Fact]
    public void TheDesignerOffersAboutAsVerbAndAction()
    {
        PanelHost.NewPanel().Dispose();
        using (DesignSurface surface = new DesignSurface(typeof(Form)))
        {
            IDesignerHost designerHost = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            C1FlexGridGroupPanel panel = (C1FlexGridGroupPanel)designerHost.CreateComponent(typeof(C1FlexGridGroupPanel));
            GroupPanelDesigner designer = Assert.IsType<GroupPanelDesigner>(designerHost.GetDesigner(panel));
            Assert.Equal("About C1FlexGridGroupPanel", Assert.Single(designer.Verbs.Cast<DesignerVerb>()).Text);
            Assert.Equal("About C1FlexGridGroupPanel", Assert.Single(designer.ActionLists[0].GetSortedActionItems().Cast<DesignerActionItem>()).DisplayName);

            string shown = null;
            // The about box is modal, so Invoke blocks. This timer ticks inside the box's loop to
            // record its title and close it.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text.StartsWith("About"));
                if (box == null) return;
                shown = box.Text;
                box.Close();
                timer.Stop();
            };
            timer.Start();
            designer.Verbs[0].Invoke();
            Assert.Equal("About C1FlexGridGroupPanel", shown);
        }
    }

    /// <summary>Resources that name each string's key and the culture it was asked for.</summary>
    class NamingResources : ResourceManager
    {
        /// <summary>
        /// Returns the culture and the key, so a test sees which string was asked for and in which
        /// culture.
        /// </summary>
        public override string GetString(string name, CultureInfo culture)
        {
            return culture.Name + ":" + name;
        }
    }

    [Fact]
    public void StringsComeFromAnAssignedResourceManagerForTheUICulture()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        // These managers are static, and the finally block sets them back to null for the other
        // tests.
        GroupPanelRuntimeStrings.ResourceManager = new NamingResources();
        GroupPanelDesignStrings.ResourceManager = new NamingResources();
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        try
        {
            using (PanelHost host = new PanelHost())
            {
                Assert.Equal("fr-FR:GroupPanelText", ((EmptyGroupLabel)host.Items[0]).Text);
                Assert.Equal(new[] { "fr-FR:Expand", "fr-FR:Collapse", "fr-FR:Clear" }, host.Panel.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal("fr-FR:AboutGroupPanel", GroupPanelDesignStrings.AboutGroupPanel);
            }
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
            GroupPanelRuntimeStrings.ResourceManager = null;
            GroupPanelDesignStrings.ResourceManager = null;
        }
    }

    [Fact]
    public void APanelBuiltWithoutALicenceIsRefused()
    {
        FieldInfo cache = typeof(C1FlexGridGroupPanel).GetField("_th", BindingFlags.NonPublic | BindingFlags.Static);
        object before = cache.GetValue(null);
        // With the static cache cleared, the constructor must throw LicenseException. The old
        // value is put back afterwards so later panels in the process can be built.
        cache.SetValue(null, null);
        try
        {
            Assert.Throws<LicenseException>(() => new C1FlexGridGroupPanel());
        }
        finally
        {
            cache.SetValue(null, before);
        }
    }
}
