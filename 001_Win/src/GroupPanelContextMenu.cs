/*
 * A context menu for the group panel that offers either per-group or whole-grid grouping commands.
 * Both sets of three items are built once, with icons for the panel's icon style. Each time the
 * menu opens, it asks the panel which group is under the pointer: a hit shows Expand, Collapse and
 * Clear for that group index, and a miss shows Full Expand, Full Collapse and Clear Grouping. The
 * per-group handlers reset the stored index to -1 after running, so a later click does nothing
 * until a new opening or GroupIndex assignment sets it again.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1FlexGrid;

internal class GroupPanelContextMenu : ContextMenuStrip
{
    #region Fields
    /// <summary>
    /// -1 means no group was hit; otherwise it holds the group's position in the panel, set on
    /// opening or through GroupIndex.
    /// </summary>
    private int _groupLevel = -1;

    private C1FlexGridGroupPanel _groupPanel;

    private ToolStripMenuItem _contextMenuClearGroup;
    private ToolStripMenuItem _contextMenuClearAll;
    private ToolStripMenuItem _contextMenuCollapseGroup;
    private ToolStripMenuItem _contextMenuExpandGroup;
    private ToolStripMenuItem _contextMenuCollapseFull;
    private ToolStripMenuItem _contextMenuExpandFull;

    #endregion

    internal int GroupIndex
    {
        get { return this._groupLevel; }
        set { this._groupLevel = value; }
    }

    #region Local event handler

    /// <summary>
    /// These wrappers run the same handlers as the menu items and act on the current GroupIndex, so
    /// set it or open the menu first for the per-group ones.
    /// </summary>
    internal void OnClearClick(object sender, EventArgs e)
    {
        _contextMenuClearGroup_Click(sender, e);
    }

    internal void OnExpandClick(object sender, EventArgs e)
    {
        _contextMenuExpandGroup_Click(sender, e);
    }

    internal void OnCollapseClick(object sender, EventArgs e)
    {
        _contextMenuCollapseGroup_Click(sender, e);
    }

    internal void OnFullCollapseClick(object sender, EventArgs e)
    {
        _contextMenuCollapseAll_Click(sender, e);
    }

    internal void OnFullExpandClick(object sender, EventArgs e)
    {
        _contextMenuExpandAll_Click(sender, e);
    }

    #endregion

    #region Constructor
    public GroupPanelContextMenu(C1FlexGridGroupPanel groupPanel) : base()
    {
        this._groupPanel = groupPanel;
        this.Opening += new CancelEventHandler(_contextMenu_Opening);
        _Initialize();
        // Shows the per-group set until the first opening picks a set.
        _ShowGroupContextMenuItems();
    }
    #endregion

    #region Destructor
    protected override void Dispose(bool disposing)
    {
        // Unhooks the Click handlers added in the two initialize methods before the base disposal.
        if (disposing)
        {
            if (_contextMenuExpandFull != null)
                _contextMenuExpandFull.Click -= new EventHandler(_contextMenuExpandAll_Click);
            if (_contextMenuCollapseFull != null)
                _contextMenuCollapseFull.Click -= new EventHandler(_contextMenuCollapseAll_Click);
            if (_contextMenuClearAll != null)
                _contextMenuClearAll.Click -= new EventHandler(_contextMenuClearAll_Click);
            if (_contextMenuExpandGroup != null)
                _contextMenuExpandGroup.Click -= new EventHandler(_contextMenuExpandGroup_Click);
            if (_contextMenuCollapseGroup != null)
                _contextMenuCollapseGroup.Click -= new EventHandler(_contextMenuCollapseGroup_Click);
            if (_contextMenuClearGroup != null)
                _contextMenuClearGroup.Click -= new EventHandler(_contextMenuClearGroup_Click);
        }
        base.Dispose(disposing);
    }
    #endregion

    #region Private methods

    private void _contextMenu_Opening(object sender, CancelEventArgs e)
    {
        // Any value above -1 counts as a group hit and shows the per-group items; any other value
        // shows the full set.
        this._groupLevel = _groupPanel.GetHitGroupIndex();
        if (this._groupLevel > -1)
        {
            _ShowGroupContextMenuItems();
        }
        else
        {
            _ShowFullContextMenuItems();
        }
    }

    private void _contextMenuExpandAll_Click(object sender, EventArgs e)
    {
        C1FlexGrid gridControl = _groupPanel.FlexGrid;
        if (gridControl != null)
        {
            // The null-conditional makes a missing GroupDescriptions compare as false, so nothing
            // runs when the grid has no groups.
            if (gridControl.GroupDescriptions?.Count > 0)
            {
                _groupPanel.ExpandAllGroups();
            }
        }
    }

    private void _contextMenuCollapseAll_Click(object sender, EventArgs e)
    {
        C1FlexGrid gridControl = _groupPanel.FlexGrid;
        if (gridControl != null)
        {
            if (gridControl.GroupDescriptions?.Count > 0)
            {
                _groupPanel.CollapseAllGroups();
            }
        }
    }

    private void _contextMenuClearAll_Click(object sender, EventArgs e)
    {
        C1FlexGrid gridControl = _groupPanel.FlexGrid;
        // Runs only when some grouping exists, then drops it by assigning null.
        if (gridControl != null && gridControl.GroupDescriptions != null)
        {
            gridControl.GroupDescriptions = null;
        }
    }

    /// <summary>
    /// The handlers that run for each group item act on the group the menu was opened over: the
    /// Expand item calls ExpandGroupAt, Collapse calls CollapseGroupAt, and Clear calls RemoveGroupAt.
    /// </summary>
    private void _contextMenuExpandGroup_Click(object sender, EventArgs e)
    {
        if (this._groupLevel > -1)
        {
            C1FlexGrid gridControl = _groupPanel.FlexGrid;
            if (gridControl != null && gridControl.GroupDescriptions != null)
            {
                _groupPanel.ExpandGroupAt(this._groupLevel);
            }
        }
        // Reset even when nothing ran, so the index never carries over to another click.
        this._groupLevel = -1;
    }

    private void _contextMenuCollapseGroup_Click(object sender, EventArgs e)
    {
        if (this._groupLevel > -1)
        {
            C1FlexGrid gridControl = _groupPanel.FlexGrid;
            if (gridControl != null && gridControl.GroupDescriptions != null)
            {
                _groupPanel.CollapseGroupAt(this._groupLevel);
            }
        }
        this._groupLevel = -1;
    }

    private void _contextMenuClearGroup_Click(object sender, EventArgs e)
    {
        // Unlike Expand and Collapse, this does not require the grid or its GroupDescriptions; the
        // panel removes the group by index.
        if (this._groupLevel > -1 && _groupPanel != null)
        {
            _groupPanel.RemoveGroupAt(this._groupLevel);
        }
        this._groupLevel = -1;
    }

    private void _Initialize()
    {
        _InitializeFullContextMenuItems();
        _InitializeGroupContextMenuItems();
    }

    private void _InitializeFullContextMenuItems()
    {
        // Icon resources are named after the icon style, for example "Flat.FullExpand.png"; the
        // style is read once here, so later changes to the panel's IconsStyle do not update these
        // images.
        string iconPath = Enum.GetName(typeof(IconsStyle), this._groupPanel.IconsStyle) + ".";

        _contextMenuExpandFull = new ToolStripMenuItem(GroupPanelRuntimeStrings.Labels.FullExpand);
        // LoadResourceImage returns the resource untinted, unlike the clear button's images.
        _contextMenuExpandFull.Image = TintedImageCache.LoadResourceImage(iconPath + "FullExpand.png");
        _contextMenuExpandFull.Click += new EventHandler(_contextMenuExpandAll_Click);
        _contextMenuCollapseFull = new ToolStripMenuItem(GroupPanelRuntimeStrings.Labels.FullCollapse);
        _contextMenuCollapseFull.Image = TintedImageCache.LoadResourceImage(iconPath + "FullCollapse.png");
        _contextMenuCollapseFull.Click += new EventHandler(_contextMenuCollapseAll_Click);
        _contextMenuClearAll = new ToolStripMenuItem(GroupPanelRuntimeStrings.Labels.ClearGrouping);
        _contextMenuClearAll.Image = TintedImageCache.LoadResourceImage(iconPath + "ClearGrouping.png");
        _contextMenuClearAll.Click += new EventHandler(_contextMenuClearAll_Click);
    }

    private void _InitializeGroupContextMenuItems()
    {
        string iconPath = Enum.GetName(typeof(IconsStyle), this._groupPanel.IconsStyle) + ".";

        _contextMenuExpandGroup = new ToolStripMenuItem(GroupPanelRuntimeStrings.Labels.Expand);
        _contextMenuExpandGroup.Image = TintedImageCache.LoadResourceImage(iconPath + "Expand.png");
        _contextMenuExpandGroup.Click += new EventHandler(_contextMenuExpandGroup_Click);
        _contextMenuCollapseGroup = new ToolStripMenuItem(GroupPanelRuntimeStrings.Labels.Collapse);
        _contextMenuCollapseGroup.Image = TintedImageCache.LoadResourceImage(iconPath + "Collapse.png");
        _contextMenuCollapseGroup.Click += new EventHandler(_contextMenuCollapseGroup_Click);
        _contextMenuClearGroup = new ToolStripMenuItem(GroupPanelRuntimeStrings.Labels.Clear);
        _contextMenuClearGroup.Image = TintedImageCache.LoadResourceImage(iconPath + "Clear.png");
        _contextMenuClearGroup.Click += new EventHandler(_contextMenuClearGroup_Click);
    }

    private void _ShowFullContextMenuItems()
    {
        // Clearing first swaps the visible set; the removed items stay referenced by their fields
        // for the next opening.
        this.Items.Clear();
        this.Items.Add(_contextMenuExpandFull);
        this.Items.Add(_contextMenuCollapseFull);
        this.Items.Add(_contextMenuClearAll);
    }

    private void _ShowGroupContextMenuItems()
    {
        this.Items.Clear();
        this.Items.Add(_contextMenuExpandGroup);
        this.Items.Add(_contextMenuCollapseGroup);
        this.Items.Add(_contextMenuClearGroup);
    }
    #endregion
}
