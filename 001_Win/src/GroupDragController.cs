/*
 * Coordinates drag-to-group between a grid and its group panel through event handlers. A left
 * press on a column header cell in the grid, or on a group in the panel, stores a field name in
 * _fieldName, the single drag state both sides share. While it is set, moving over the panel
 * toggles the panel's header hint and cancels the grid's own column dragging. Releasing over the
 * panel adds a group; releasing a panel group over the grid removes it, and releasing it anywhere
 * else re-sorts it. Both release handlers hide the header and clear the field name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1FlexGrid;

internal class GroupDragController : IDisposable
{
    #region Fields
    /// <summary>
    /// Group descriptions captured at mouse-down, passed to InsertGroup on release instead of the
    /// panel's state at that moment.
    /// </summary>
    private IList<GroupDescription> _dragGroups;
    private C1FlexGrid _grid;
    private C1FlexGridGroupPanel _groupPanel;
    private string _fieldName;
    #endregion

    internal string DragFieldName
    {
        get
        {
            return _fieldName;
        }
        set
        {
            _fieldName = value;
        }
    }

    /// <summary>
    /// Lets other code end a panel drag as if the pointer had been released on a panel group.
    /// </summary>
    internal void HandleGroupPanelEvent(object sender, GroupNameEventArgs e)
    {
        _DragPanel_DragCompleted(sender, e);
    }

    #region Constructor
    public GroupDragController(C1FlexGrid grid, C1FlexGridGroupPanel groupPanel)
    {
        this._grid = grid;
        this._groupPanel = groupPanel;
        // Dispose removes these handlers again, so call it to detach from the grid and panel.
        SubscribeControllerEvents(this._grid, this._groupPanel);
    }
    #endregion

    #region Dispose
    public void Dispose()
    {
        UnsubscribeControllerEvents(this._grid, this._groupPanel);
    }
    #endregion

    #region Local grid event handlers
    private void _FlexGrid_BeforeMouseDown(object sender, BeforeMouseDownEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            C1FlexGrid grid = sender as C1FlexGrid;
            if (grid != null)
            {
                if ((e.Button & MouseButtons.Left) == 0) return;
                // Only a data column's cell in the fixed header rows starts a drag; fixed columns
                // and body cells return with the field name unchanged.
                HitTestInfo hitTestInfo = grid.HitTest(e.X, e.Y);
                if (hitTestInfo.Type != HitTestTypeEnum.ColumnHeader) return;
                if (hitTestInfo.Row >= grid.Rows.Fixed) return;
                ColumnCollection cols = grid.Cols;
                if (hitTestInfo.Column < cols.Fixed) return;
                // When no field name is found for the cell, no snapshot is taken.
                _fieldName = ((IFlexDataGrid)grid).GetFieldNameByPos(hitTestInfo.Row, hitTestInfo.Column);
                if (_fieldName == null) return;
                this._dragGroups = _groupPanel.GetGroupDescriptions();
            }
        }
    }

    private void _FlexGrid_BeforeDragColumn(object sender, DragRowColEventArgs e)
    {
        if ((sender as C1FlexGrid) != null && _IsMouseOnPanel()
            && !string.IsNullOrEmpty(_fieldName))
        {
            // Cancelling keeps the grid from moving columns while the pointer is over the panel
            // during a grouping drag; DraggingColumn does the same on each move.
            e.Cancel = true;
        }
    }

    private void _FlexGrid_DraggingColumn(object sender, DragRowColEventArgs e)
    {
        if ((sender as C1FlexGrid) != null && _IsMouseOnPanel()
            && !string.IsNullOrEmpty(_fieldName))
        {
            e.Cancel = true;
        }
    }

    private void _FlexGrid_MouseMove(object sender, MouseEventArgs e)
    {
        if ((sender as C1FlexGrid) != null && !string.IsNullOrEmpty(_fieldName))
        {
            IList<GroupDescription> current = _groupPanel.GetGroupDescriptions();

            if (_IsMouseOnPanel())
            {
                // The header hint shows only over the panel and when the panel accepts the current
                // groups; otherwise it stays hidden.
                if (_groupPanel.CanGroupBy(current))
                {
                    _groupPanel.SetHeaderVisible(true);
                }
                else
                {
                    _groupPanel.SetHeaderVisible(false);
                }
            }
            else
            {
                _groupPanel.SetHeaderVisible(false);
            }
        }
    }

    private void _FlexGrid_MouseUp(object sender, MouseEventArgs e)
    {
        if ((sender as C1FlexGrid) != null && _IsMouseOnPanel())
        {
            // Appends the dragged field as the last group level, at a position equal to the
            // current group count, so it becomes the third level when two groups exist.
            _groupPanel.InsertGroup(_fieldName, _groupPanel.GetGroupCount(), this._dragGroups);
        }
        _groupPanel.SetHeaderVisible(false);
        _fieldName = null;
    } 
    #endregion

    #region Local panel event handlers

    private void _DragPanel_DragStarting(object sender, GroupNameEventArgs e)
    {
        // Control.MouseButtons reads the button state at that moment, so only a left-button press
        // records the group name.
        if (Control.MouseButtons == MouseButtons.Left)
        {
            this._fieldName = e.GroupName;
        }
    }

    private void _DragPanel_DragOver(object sender, GroupNameEventArgs e)
    {
        if ((sender as C1FlexGridGroupPanel) != null && !string.IsNullOrEmpty(_fieldName))
        {
            // Over the grid the header hint is hidden; anywhere else it is shown.
            if (_IsMouseOnGrid())
            {
                _groupPanel.SetHeaderVisible(false);
            }
            else
            {
                _groupPanel.SetHeaderVisible(true);
            }
        }
    }

    private void _DragPanel_DragCompleted(object sender, GroupNameEventArgs e)
    {
        if (_grid != null)
        {
            // Released over the grid, the group is removed; released anywhere else, SetGroupSort
            // is called with the group count.
            if (_IsMouseOnGrid())
            {
                _groupPanel.RemoveGroup(_fieldName);
            }
            else
            {
                _groupPanel.SetGroupSort(_fieldName, _groupPanel.GetGroupCount());
            }
        }
        _groupPanel.SetHeaderVisible(false);
        _fieldName = null;
    } 
    #endregion

    #region Private methods

    /// <summary>
    /// Each subscription here has a matching removal in UnsubscribeControllerEvents; a null grid or
    /// panel is skipped on both sides.
    /// </summary>
    private void SubscribeControllerEvents(C1FlexGrid grid, C1FlexGridGroupPanel groupPanel)
    {
        if (grid != null)
        {
            grid.BeforeDragColumn += new DragRowColEventHandler(_FlexGrid_BeforeDragColumn);
            grid.DraggingColumn += new DragRowColEventHandler(_FlexGrid_DraggingColumn);
            grid.BeforeMouseDown += new BeforeMouseDownEventHandler(_FlexGrid_BeforeMouseDown);
            grid.MouseMove += new MouseEventHandler(_FlexGrid_MouseMove);
            grid.MouseUp += new MouseEventHandler(_FlexGrid_MouseUp);
        }
        if (groupPanel != null)
        {
            groupPanel.GroupPointerDown += new GroupMouseEventHandler(_DragPanel_DragStarting);
            groupPanel.GroupPointerMove += new GroupMouseEventHandler(_DragPanel_DragOver);
            groupPanel.GroupPointerUp += new GroupMouseEventHandler(_DragPanel_DragCompleted);
        }
    }

    private void UnsubscribeControllerEvents(C1FlexGrid grid, C1FlexGridGroupPanel groupPanel)
    {
        if (grid != null)
        {
            grid.BeforeMouseDown -= new BeforeMouseDownEventHandler(_FlexGrid_BeforeMouseDown);
            grid.BeforeDragColumn -= new DragRowColEventHandler(_FlexGrid_BeforeDragColumn);
            grid.DraggingColumn -= new DragRowColEventHandler(_FlexGrid_DraggingColumn);
            grid.MouseMove -= new MouseEventHandler(_FlexGrid_MouseMove);
            grid.MouseUp -= new MouseEventHandler(_FlexGrid_MouseUp);
        }
        if (groupPanel != null)
        {
            groupPanel.GroupPointerDown -= new GroupMouseEventHandler(_DragPanel_DragStarting);
            groupPanel.GroupPointerMove -= new GroupMouseEventHandler(_DragPanel_DragOver);
            groupPanel.GroupPointerUp -= new GroupMouseEventHandler(_DragPanel_DragCompleted);
        }
    }

    private bool _IsMouseOnPanel()
    {
        System.Drawing.Point mousePos = Control.MousePosition;
        // Bounds are in the parent's coordinates, so they are converted through the parent to
        // screen space before comparing with Control.MousePosition; the panel must have a parent.
        Rectangle panelRect = _groupPanel.Parent.RectangleToScreen(_groupPanel.Bounds);
        return _groupPanel.Visible && _groupPanel.Enabled && panelRect.Contains(mousePos);
    }

    private bool _IsMouseOnGrid()
    {
        System.Drawing.Point mousePos = Control.MousePosition;
        Rectangle rect = _grid.Parent.RectangleToScreen(_grid.Bounds);
        // A hidden or disabled grid never counts as under the mouse.
        return _grid.Visible && _grid.Enabled && rect.Contains(mousePos);
    } 
    #endregion
}
