/*
 * Event data naming one group, raised by the panel's group mouse events and forwarded to
 * GroupPointerDown, Move and Up.
 */
using System;

internal delegate void GroupMouseEventHandler(object sender, GroupNameEventArgs e);

internal class GroupNameEventArgs : EventArgs
{
    private string _groupName;

    public GroupNameEventArgs(string groupName)
    {
        _groupName = groupName;
    }

    public string GroupName
    {
        get
        {
            return _groupName;
        }
    }
}
