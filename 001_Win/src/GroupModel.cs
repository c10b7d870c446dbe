/*
 * Connects a grouping panel to a C1FlexGrid. It reads the grid's GroupDescriptions into a copy,
 * edits that copy to add, move, remove or trim entries to MaxGroups, and assigns the copy back, so
 * the grid's own list is never edited in place. When the grid raises AfterGroupUpdate, the handler
 * compares the new list with the last snapshot, raises GroupChanged on any difference and sizes
 * the group tree. Text and ShowClearButton raise PropertyChanged, and the grid's IconsStyle
 * changes are forwarded as well. Setting Grid goes through SetGrid, which moves the event handlers
 * from the old grid to the new one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using C1.Win.C1FlexGrid;
using C1.Win.Localization;

internal class GroupModel : INotifyPropertyChanged, IDisposable
{
    private C1FlexGrid _grid;
    private bool _hideGroupedColumns;
    private IList<GroupDescription> _lastGroups;
    private string _text;
    private bool _showGroupTree = true;
    /// <summary>
    /// Any negative value means no limit; otherwise it caps how many entries with Group set may
    /// remain in the grid's list.
    /// </summary>
    private int _maxGroups = -1;
    private bool _showClearButton = true;

    public GroupModel()
    {
        _text = StringsManager.GetString(typeof(GroupPanelRuntimeStrings), "GroupPanelText", "Drag a column here to group by that column.", GroupPanelRuntimeStrings.UICulture);
    }

    /// <summary>
    /// Only stored, with no PropertyChanged; it takes effect at the next AfterGroupUpdate, when
    /// OnAfterGroupUpdate sizes the tree from it.
    /// </summary>
    public bool ShowGroupTree
    {
        get { return _showGroupTree; }
        set
        {
            if (_showGroupTree != value)
            {
                _showGroupTree = value;
            }
        }
    }

    public C1FlexGrid Grid
    {
        get { return _grid; }
        set { SetGrid(value); }
    }

    /// <summary>
    /// Pushed to the grid only if a grid is attached at the moment of the change.
    /// </summary>
    public bool HideGroupedColumns
    {
        get { return _hideGroupedColumns; }
        set
        {
            if (_hideGroupedColumns != value)
            {
                _hideGroupedColumns = value;
                if (_grid != null)
                {
                    _grid.HideGroupedColumns = _hideGroupedColumns;
                }
            }
        }
    }

    public int MaxGroups
    {
        get { return _maxGroups; }
        set
        {
            if (_maxGroups != value)
            {
                _maxGroups = value;
                ApplyMaxGroups();
            }
        }
    }

    public bool ShowClearButton
    {
        get { return _showClearButton; }
        set
        {
            if (_showClearButton != value)
            {
                _showClearButton = value;
                OnPropertyChanged("ShowClearButton");
            }
        }
    }

    public string Text
    {
        get { return _text; }
        set
        {
            if (_text != value)
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }
    }

    /// <summary>
    /// With no grid attached this is default(IconsStyle), the same value SetGrid compares against.
    /// </summary>
    public IconsStyle GridIconsStyle
    {
        get
        {
            if (_grid != null)
            {
                return _grid.IconsStyle;
            }
            return default(IconsStyle);
        }
    }

    public event GroupsChangedEventHandler GroupChanged;

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Detaches the handlers from the current grid; the grid reference itself is kept.
    /// </summary>
    public void Dispose()
    {
        Unsubscribe(_grid);
    }

    /// <summary>
    /// The list is assigned back even when index is past the end and nothing was removed. A list
    /// left empty is assigned as null rather than as an empty list.
    /// </summary>
    public void RemoveGroupAt(int index)
    {
        if (_grid != null)
        {
            IList<GroupDescription> groups = null;
            if (_grid.GroupDescriptions != null)
            {
                groups = new List<GroupDescription>(_grid.GroupDescriptions);
                if (groups.Count > index)
                {
                    groups.RemoveAt(index);
                }
                if (groups.Count == 0)
                {
                    groups = null;
                }
            }
            _grid.GroupDescriptions = groups;
        }
    }

    /// <summary>
    /// When the grid's list has exactly one entry more than previousGroups, that last entry is
    /// dropped first: with two previous entries and three current ones, the third goes before the
    /// limit check. An existing entry for name without Group set is removed and re-inserted as an
    /// ascending grouping at index. An existing grouping entry is left as it is.
    /// </summary>
    internal void AddGroupAt(string name, int index, IList<GroupDescription> previousGroups)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        IList<GroupDescription> groups = GetGroups();
        if (previousGroups.Count == groups.Count - 1)
        {
            groups.RemoveAt(groups.Count - 1);
        }
        if (!CanAddGroup(groups))
        {
            return;
        }

        int existing = IndexOfGroup(name);
        // IndexOfGroup searches the grid's own list, not the copy, so the bound check guards
        // against an index that is no longer inside the possibly shortened copy.
        if (0 <= existing && existing < groups.Count && !groups[existing].Group)
        {
            groups.RemoveAt(existing);
            existing = -1;
        }
        if (existing < 0)
        {
            groups.Insert(index, new GroupDescription(name, ListSortDirection.Ascending, true));
            _grid.GroupDescriptions = groups;
        }
    }

    /// <summary>
    /// Only entries with Group set are counted. Example: with MaxGroups 3 and a list of two
    /// groupings plus one plain sort entry, count is 2, so one more may be added.
    /// </summary>
    internal bool CanAddGroup(IList<GroupDescription> groups)
    {
        int count = 0;
        foreach (GroupDescription group in groups)
        {
            if (group.Group)
            {
                count++;
            }
        }
        return _maxGroups < 0 || count < _maxGroups;
    }

    /// <summary>
    /// Collapses only nodes exactly at level, starting after the fixed rows. BeginUpdate and
    /// EndUpdate bracket the loop around the row changes.
    /// </summary>
    internal void CollapseNodesAtLevel(int level)
    {
        RowCollection rows = Grid?.Rows;
        if (rows == null)
        {
            return;
        }

        Grid.BeginUpdate();
        for (int i = rows.Fixed; i < rows.Count; i++)
        {
            Row row = rows[i];
            if (row != null && row.IsNode)
            {
                int nodeLevel = row.Node.Level;
                if (nodeLevel >= 0 && nodeLevel == level)
                {
                    row.Node.Collapsed = true;
                }
            }
        }
        Grid.EndUpdate();
    }

    /// <summary>
    /// Unlike CollapseNodesAtLevel, this opens every node from level 0 up to level, so the path
    /// down to that level is open. Example: level 1 expands levels 0 and 1 and leaves level 2 as it
    /// was.
    /// </summary>
    internal void ExpandNodesAtLevel(int level)
    {
        RowCollection rows = Grid?.Rows;
        if (rows == null)
        {
            return;
        }

        Grid.BeginUpdate();
        for (int i = rows.Fixed; i < rows.Count; i++)
        {
            Row row = rows[i];
            if (row != null && row.IsNode)
            {
                int nodeLevel = row.Node.Level;
                if (nodeLevel >= 0 && nodeLevel <= level)
                {
                    row.Node.Collapsed = false;
                }
            }
        }
        Grid.EndUpdate();
    }

    /// <summary>
    /// Returns the first position whose PropertyName equals name by ordinal string comparison, or
    /// -1 when there is no grid, no list or no match.
    /// </summary>
    internal int IndexOfGroup(string name)
    {
        if (_grid?.GroupDescriptions != null)
        {
            for (int i = 0; i < _grid.GroupDescriptions.Count; i++)
            {
                if (_grid.GroupDescriptions[i].PropertyName == name)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    internal void ExpandAll()
    {
        SetAllNodesCollapsed(false);
    }

    internal void CollapseAll()
    {
        SetAllNodesCollapsed(true);
    }

    /// <summary>
    /// Always returns a new, non-null list the caller may edit; a grid must be attached.
    /// </summary>
    internal IList<GroupDescription> GetGroups()
    {
        if (_grid.GroupDescriptions != null)
        {
            return new List<GroupDescription>(_grid.GroupDescriptions);
        }
        return new List<GroupDescription>();
    }

    /// <summary>
    /// index is a position in the list before the move. When moving forward, removing the entry
    /// shifts later entries down by one, hence index - 1. Example: in [A,B,C], moving A to 2 gives
    /// [B,A,C], and moving it to 3 gives [B,C,A].
    /// </summary>
    internal void MoveGroup(string name, int index)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        int current = IndexOfGroup(name);
        if (current != index)
        {
            IList<GroupDescription> groups = GetGroups();
            GroupDescription group = groups[current];
            groups.RemoveAt(current);
            if (current < index)
            {
                groups.Insert(index - 1, group);
            }
            else
            {
                groups.Insert(index, group);
            }
            _grid.GroupDescriptions = groups;
        }
    }

    internal void RemoveGroup(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        int index = IndexOfGroup(name);
        if (-1 < index)
        {
            IList<GroupDescription> groups = GetGroups();
            groups.RemoveAt(index);
            _grid.GroupDescriptions = groups;
        }
    }

    private void OnAfterGroupUpdate(object sender, EventArgs e)
    {
        C1FlexGrid grid = sender as C1FlexGrid;
        if (grid == null)
        {
            return;
        }

        IList<GroupDescription> groups = GetGroups();
        // GetGroups never returns null, so the first update always counts as a change, because
        // _lastGroups starts null. After that, two lists match only when they hold the same
        // GroupDescription instances in the same order.
        bool changed = (_lastGroups == null) != (groups == null)
            || (_lastGroups != null && groups != null && !AreSameGroups(_lastGroups, groups));
        if (changed)
        {
            OnGroupChanged(new GroupDescriptionsEventArgs(groups));
        }

        // Tree.Show receives the entry count, for example 2 for two descriptions, or 0 when
        // ShowGroupTree is off.
        if (_showGroupTree)
        {
            if (groups != null)
            {
                grid.Tree.Show(groups.Count);
            }
        }
        else
        {
            grid.Tree.Show(0);
        }
        // A copy is kept, so later changes to the grid's list cannot alter the snapshot.
        _lastGroups = new List<GroupDescription>(groups);
    }

    /// <summary>
    /// Compares by reference, not by content, so a newly created description with the same values
    /// counts as different.
    /// </summary>
    internal static bool AreSameGroups(IList<GroupDescription> first, IList<GroupDescription> second)
    {
        if (first.Count != second.Count)
        {
            return false;
        }
        for (int i = 0; i < first.Count; i++)
        {
            if (!ReferenceEquals(first[i], second[i]))
            {
                return false;
            }
        }
        return true;
    }

    private void Subscribe(C1FlexGrid grid)
    {
        if (grid != null)
        {
            grid.AfterGroupUpdate += OnAfterGroupUpdate;
            grid.PropertyChanged += OnGridPropertyChanged;
        }
    }

    private void OnGridPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Forwards only "IconsStyle" changes, and only from the grid currently attached.
        if (sender as C1FlexGrid == Grid && e.PropertyName == "IconsStyle")
        {
            OnPropertyChanged("IconsStyle");
        }
    }

    private void Unsubscribe(C1FlexGrid grid)
    {
        if (grid != null)
        {
            grid.AfterGroupUpdate -= OnAfterGroupUpdate;
            grid.PropertyChanged -= OnGridPropertyChanged;
        }
    }

    private void OnGroupChanged(GroupDescriptionsEventArgs e)
    {
        GroupChanged?.Invoke(this, e);
    }

    private void OnPropertyChanged(string propertyName)
    {
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }

    private void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Moves the handlers from the old grid to the new one. Raises "IconsStyle" when IconsStyle differs,
    /// with no grid counting as default(IconsStyle).
    /// </summary>
    private void SetGrid(C1FlexGrid grid)
    {
        if (_grid != grid)
        {
            Unsubscribe(_grid);
            // Read before _grid changes, so the old grid's value, or the default when there was no
            // grid, is what gets compared with the new one.
            IconsStyle oldIconsStyle = GridIconsStyle;
            _grid = grid;
            Subscribe(_grid);
            if (GridIconsStyle != oldIconsStyle)
            {
                OnPropertyChanged("IconsStyle");
            }
        }
    }

    private void ApplyMaxGroups()
    {
        if (_grid == null)
        {
            return;
        }

        IList<GroupDescription> groups = GetGroups();
        int count = 0;
        foreach (GroupDescription group in groups)
        {
            if (group.Group)
            {
                count++;
            }
        }
        // Trims entries with Group set from the end, so the first groups and the ungrouped
        // entries survive. Example: limit 2 with [A,B,C,D] leaves [A,B].
        if (groups != null && -1 < _maxGroups && _maxGroups < count)
        {
            // Walks from the end and skips entries without Group set. The loop stops once count
            // reaches the limit, and count covers only entries in this list, so it never runs past
            // the start. A limit of 0 removes every grouped entry.
            for (int i = groups.Count - 1; _maxGroups < count; i--)
            {
                if (groups[i].Group)
                {
                    groups.RemoveAt(i);
                    count--;
                }
            }
            _grid.GroupDescriptions = groups;
        }
    }

    /// <summary>
    /// Used by ExpandAll and CollapseAll: sets every node row after the fixed rows, at any level,
    /// to the same state.
    /// </summary>
    private void SetAllNodesCollapsed(bool collapsed)
    {
        RowCollection rows = Grid?.Rows;
        if (rows == null)
        {
            return;
        }

        Grid.BeginUpdate();
        for (int i = rows.Fixed; i < rows.Count; i++)
        {
            Row row = rows[i];
            if (row != null && row.IsNode && row.Node.Level >= 0)
            {
                row.Node.Collapsed = collapsed;
            }
        }
        Grid.EndUpdate();
    }
}
