/*
 * Carries a snapshot array of group descriptions for group-change notifications. A null list
 * leaves Groups null.
 */
using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;

internal delegate void GroupsChangedEventHandler(object sender, GroupDescriptionsEventArgs e);

internal class GroupDescriptionsEventArgs : EventArgs
{
    private GroupDescription[] _items;

    public GroupDescriptionsEventArgs(IList<GroupDescription> items)
    {
        // ToArray copies the list, so later edits to the caller's list do not reach Groups.
        if (items != null)
            _items = System.Linq.Enumerable.ToArray(items);
    }

    public GroupDescription[] Groups
    {
        get 
        { 
            return _items; 
        }
    }

}
