/*
 * Builds a group-by panel whose contents follow a GroupModel. GroupPanel subscribes to the model's
 * GroupChanged and PropertyChanged events and rebuilds its children on each change: one
 * GroupPanelItem per description whose Group flag is set, or a single EmptyGroupLabel showing the
 * model's text when there are none. Items pass mouse down, move and up to their parent panel,
 * which raises its own GroupMouse events carrying the grouped property name. While a drag is
 * active, SetDragging turns on a marker that Render paints. GetDropIndex turns the mouse position
 * into an insertion index using the same midpoint rules. Every element styles itself from the
 * shared theme's CurrentTheme, cast to GroupPanelStyles.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using C1.Win.C1FlexGrid;
using C1.Framework;

using BaseStyle = C1.Win.C1FlexGrid.BaseStyle;


/// <summary>
/// One entry in the panel for a grouped column. It holds a caption label and a clear button as
/// children and is styled from the theme's group style.
/// </summary>
internal class GroupPanelItem : RowPanel
{
	/// <summary>
	/// Set on mouse down and cleared on mouse up, so OnMouseMove reasserts IsPressed only when the
	/// press started on this item.
	/// </summary>
	bool _pressed;
	private GroupPanelLabel _caption;
	private GroupPanelClearButton _clearButton;
	private DefaultGridTheme _theme;
	/// <summary>
	/// The grouped property name. It is used to find the group in the model and is the text passed
	/// in the panel's mouse events.
	/// </summary>
	private string _groupedColumnName;

	/// <summary>
	/// Shows the clear button by default.
	/// </summary>
	internal GroupPanelItem(string caption, string groupedColumnName, DefaultGridTheme theme)
		: this(caption, groupedColumnName, true, theme)
	{
	}

	internal GroupPanelItem(string caption, string groupedColumnName, bool showClearButton, DefaultGridTheme theme)
	{
		// Needed so the item receives the mouse overrides below.
		HitTestable = true;

		_groupedColumnName = groupedColumnName;

		_theme = theme;

		_caption = new GroupPanelLabel(caption);
		_clearButton = new GroupPanelClearButton(_theme);

		Children.Add(_caption);
		Children.Add(_clearButton);

		ClearButtonVisible = showClearButton;

		// Runs after both children are added, because ApplyStyle also refreshes the clear button's
		// style.
		ApplyStyle();
	}

	/// <summary>
	/// Asks the owning panel to remove this group from the model, and does nothing when the item's
	/// parent is not a GroupPanel. The panel changes its children only when the model raises
	/// GroupChanged, at which point this item is discarded.
	/// </summary>
	internal void RequestRemove()
	{
		GroupPanel owner = Owner;
		if (owner != null)
			owner.RemoveGroupItem(this);
	}

	internal string PropertyName
	{
		get { return _groupedColumnName; }
		private set { _groupedColumnName = value; }
	}

	internal bool ClearButtonVisible
	{
		set { _clearButton.Visible = value; }
	}

	internal string Caption
	{
		get { return _caption.Text; }
		set { _caption.Text = value; }
	}

	#region IP and events
	/// <summary>
	/// Falls back to the default IconsStyle while the item is detached from a panel.
	/// </summary>
	internal IconsStyle Icons
	{
		get
		{
			if (Owner == null)
				return default(IconsStyle);
			return Owner.Icons;
		}
	}

	public override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		IsPressed = true;
		_pressed = true;

		if (Owner != null)
			Owner.NotifyGroupMouseDown(_groupedColumnName);
	}

	public override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);

		if (_pressed == true)
			IsPressed = true;

		if (Owner != null)
			Owner.NotifyGroupMouseMove(_groupedColumnName);
	}

	public override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		IsPressed = false;
		_pressed = false;

		if (Owner != null)
			Owner.NotifyGroupMouseUp(_groupedColumnName);
	}
	#endregion

	#region internal
	/// <summary>
	/// Replaces the item's style with the result of CloneStyle on the theme's group style, then has
	/// the clear button update its own style. GroupPanel.RefreshItems calls this after theme or
	/// icon changes.
	/// </summary>
	internal void ApplyStyle()
	{
		Style = Styles.CloneStyle(Styles.Group.FrameworkStyle);
		_clearButton.UpdateStyle();
	}

	#endregion internal

	#region Private members
	/// <summary>
	/// Null when the parent is not a GroupPanel; every caller checks for that.
	/// </summary>
	private GroupPanel Owner
	{
		get { return Parent as GroupPanel; }
	}

	private GroupPanelStyles Styles
	{
		get { return _theme.CurrentTheme as GroupPanelStyles; }
	}
	#endregion Private members
}

/// <summary>
/// The panel itself. It owns the model subscriptions, lays out the items in a descending staircase,
/// and draws the drop marker during drags.
/// </summary>
internal class GroupPanel : RowPanel, IDisposable
{
	#region Constants
	/// <summary>
	/// Gap between items, also used as the pixel width of the drop marker bar.
	/// </summary>
	internal const int SpaceBetweenItems = 2;
	#endregion Constants

	private GroupModel _groupBinding;
	/// <summary>
	/// Remembered because RefreshItems replaces Style, which would otherwise bring the theme
	/// borders back.
	/// </summary>
	private bool _bordersRemoved;
	/// <summary>
	/// Set by SetDragging and read only by Render.
	/// </summary>
	private bool _groupDropMarkerVisible;
	private DefaultGridTheme _theme;

	#region Constructors
	internal GroupPanel(GroupModel groupBinding, DefaultGridTheme theme)
	{
		_groupBinding = groupBinding;
		_theme = theme;

		// These subscriptions are removed again in Dispose.
		_groupBinding.GroupChanged += new GroupsChangedEventHandler(OnGroupingChanged);
		_groupBinding.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);

		HitTestable = true;

		// With no groups this adds the EmptyGroupLabel. It also calls RefreshItems, so
		// RefreshItems runs twice during construction.
		RenderNewGroupDescription();
		RefreshItems();
	}
	#endregion Constructors

	#region Events
	internal event GroupMouseEventHandler GroupMouseDown;
	internal event GroupMouseEventHandler GroupMouseMove;
	internal event GroupMouseEventHandler GroupMouseUp;

	#endregion Events

	#region IP

	/// <summary>
	/// Removes the group by looking up the item's property name in the model; an index of -1 is
	/// ignored. Children are not touched here, since they are rebuilt from the model's GroupChanged
	/// event.
	/// </summary>
	public void RemoveGroupItem(GroupPanelItem item)
	{
		if (Children != null)
		{
			int index = _groupBinding.IndexOfGroup(item.PropertyName);
			if (index > -1)
			{
				_groupBinding.RemoveGroupAt(index);
			}
		}
	}

	#endregion IP

	#region API

	/// <summary>
	/// Does work only when dirty. An auto-sizing host is resized to the content size. Otherwise the
	/// panel is made at least as large as the host's area after the style deflation and the border.
	/// For example, a host 300 wide with a FixedSingle 1-pixel border gives 300 minus the deflation
	/// minus 2, so 120 pixels of content still yields a panel as wide as that area.
	/// </summary>
	public override void Layout(Graphics g)
	{
		if (IsDirty)
		{
			LayoutChildren(g);

			var size = ComputeSize();
			Control host = HostControl.Parent;
			if (host.AutoSize)
				host.Size = size;
			else
			{
				XView view = HostControl as XView;
				if (view != null)
				{
					int width = Style.DeflateWidth(host.Width);
					int height = Style.DeflateHeight(host.Height);

					BorderStyle bs = view.BorderStyle;
					if (bs == BorderStyle.FixedSingle)
					{
						width -= SystemInformation.BorderSize.Width * 2;
						height -= SystemInformation.BorderSize.Height * 2;
					}
					else if (bs == BorderStyle.Fixed3D)
					{
						width -= SystemInformation.Border3DSize.Width * 2;
						height -= SystemInformation.Border3DSize.Height * 2;
					}
					size.Width = Math.Max(size.Width, width);
					size.Height = Math.Max(size.Height, height);
				}

				Size = size;
			}

			// Runs after sizing so the staircase offsets are applied to the final layout.
			AlignChildren(g);

			SetDirty(false);
		}
	}

	/// <summary>
	/// Unsubscribes from the model. Removal with a new delegate instance works because delegates
	/// compare equal by target and method.
	/// </summary>
	public void Dispose()
	{
		if (_groupBinding != null)
		{
			_groupBinding.GroupChanged -= new GroupsChangedEventHandler(OnGroupingChanged);
			_groupBinding.PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
		}
	}

	/// <summary>
	/// Returns an insertion index from 0 to count, using only the mouse X converted to client
	/// coordinates and bounds shifted by the scroll position. In left-to-right order, X left of the
	/// first item's midpoint gives 0, X right of the last item's midpoint gives count, and X
	/// between the midpoints of items i and i+1 gives i+1; right-to-left mirrors the comparisons.
	/// Example: content spans 10–60 and 70–120, so the midpoints are 35 and 95; X=20 gives 0, X=50
	/// gives 1 and X=100 gives 2.
	/// </summary>
	internal int GetDropIndex()
	{
		Point mousePos = PointToClient(Control.MousePosition);
		ElementList children = Children;
		Point scrollPosition = Point.Empty;
		if (HostControl is XView)
		{
			scrollPosition = ((XView)HostControl).ScrollPosition; //to take into account Vertical scrollbar
		}
		int count = children.Count;
		if (count > 0)
		{
			Element first = children[0];
			Rectangle firstRect = first.Bounds;
			firstRect = new Rectangle(firstRect.Left + scrollPosition.X, firstRect.Top + scrollPosition.Y, firstRect.Width, firstRect.Height);
			Thickness firstMargins = new Thickness();
			if (first.Style != null)
			{
				firstMargins = first.Style.Margins;
			}
			int firstLeft = firstRect.X + firstMargins.Left;
			// Width of the item's content area with its margins removed, so midpoints are measured
			// on the visible item.
			int firstWidth = firstRect.Width - firstMargins.Width;

			//Empty text element case
			if (first != null && children[0] is EmptyGroupLabel)
				return 0;

			if (first != null)
			{

				//Dropping in the first half of the first group
				if (RightToLeft && (firstLeft + firstWidth / 2) <= mousePos.X)
					return 0;
				if (!RightToLeft && mousePos.X <= (firstLeft + firstWidth / 2))
					return 0;
			}


			Element last = children[count - 1];
			Rectangle lastRect = last.Bounds;
			lastRect = new Rectangle(lastRect.Left + scrollPosition.X, lastRect.Top + scrollPosition.Y, lastRect.Width, lastRect.Height);
			Thickness lastMargins = new Thickness();
			if (last.Style != null)
			{
				lastMargins = last.Style.Margins;
			}
			int lastLeft = lastRect.X + lastMargins.Left;
			int lastWidth = lastRect.Width - lastMargins.Width;

			if (last != null)
			{
				if (RightToLeft && mousePos.X <= (lastLeft + lastWidth / 2))
					return count;
				if (!RightToLeft && (lastLeft + lastWidth / 2) <= mousePos.X)
					return count;
			}

			for (int i = 0; i < count - 1; i++)
			{
				Element item1 = children[i];
				Element item2 = children[i + 1];

				Rectangle item1Rect = item1.Bounds;
				item1Rect = new Rectangle(item1Rect.Left + scrollPosition.X, item1Rect.Top + scrollPosition.Y, item1Rect.Width, item1Rect.Height);
				Thickness item1Margins = new Thickness();
				if (item1.Style != null)
				{
					item1Margins = item1.Style.Margins;
				}
				Rectangle item2Rect = item2.Bounds;
				item2Rect = new Rectangle(item2Rect.Left + scrollPosition.X, item2Rect.Top + scrollPosition.Y, item2Rect.Width, item2Rect.Height);
				Thickness item2Margins = new Thickness();
				if (item2.Style != null)
				{
					item2Margins = item2.Style.Margins;
				}

				int item1Left = item1Rect.X + item1Margins.Left;
				int item1Width = item1Rect.Width - item1Margins.Width;
				int item2Left = item2Rect.X + item2Margins.Left;
				int item2Width = item2Rect.Width - item2Margins.Width;

				if (RightToLeft && (item2Left + item2Width / 2) <= mousePos.X && mousePos.X <= (item1Left + item1Width / 2))
					return (i + 1);
				if (!RightToLeft && (item1Left + item1Width / 2) <= mousePos.X && mousePos.X <= (item2Left + item2Width / 2))
					return (i + 1);
			}
		}

		// Reached with no children, or when X falls in no band.
		return 0;
	}

	/// <summary>
	/// Zeroes the border in the normal, hot and disabled states; the flag makes RefreshItems repeat
	/// this.
	/// </summary>
	internal void RemoveBorders()
	{
		_bordersRemoved = true;

		Style.Border = new Thickness(0);
		Style.Hot.Border = new Thickness(0);
		Style.Disabled.Border = new Thickness(0);
	}

	internal void OnGroupMouseDown(GroupNameEventArgs e)
	{
		if (GroupMouseDown != null)
			GroupMouseDown(this, e);
	}

	/// <summary>
	/// Wraps the name in GroupNameEventArgs. The sender of the raised event is the panel, not the
	/// item.
	/// </summary>
	internal void NotifyGroupMouseDown(string text)
	{
		OnGroupMouseDown(new GroupNameEventArgs(text));
	}

	internal void OnGroupMouseMove(GroupNameEventArgs e)
	{
		if (GroupMouseMove != null)
			GroupMouseMove(this, e);
	}

	internal void NotifyGroupMouseMove(string text)
	{
		OnGroupMouseMove(new GroupNameEventArgs(text));
	}

	internal void OnGroupMouseUp(GroupNameEventArgs e)
	{
		if (GroupMouseUp != null)
			GroupMouseUp(this, e);
	}

	internal void NotifyGroupMouseUp(string text)
	{
		OnGroupMouseUp(new GroupNameEventArgs(text));
	}

	/// <summary>
	/// Invalidates so that Render adds or removes the marker.
	/// </summary>
	internal void SetDragging(bool value)
	{
		_groupDropMarkerVisible = value;

		Invalidate();
	}

	/// <summary>
	/// Draws the base content first, then, while dragging, applies the same midpoint tests as
	/// GetDropIndex, with bounds offset by clipRect instead of the scroll position. It paints a
	/// SpaceBetweenItems-wide bar at the chosen gap; the first case that matches draws and returns.
	/// </summary>
	public override void Render(System.Drawing.Graphics g, System.Drawing.Rectangle clipRect)
	{
		base.Render(g, clipRect);

		if (_groupDropMarkerVisible == true)
		{
			Point mousePos = PointToClient(Control.MousePosition);
			ElementList children = Children;
			int count = children.Count;
			if (count > 0)
			{
				using (SolidBrush brush = new SolidBrush(Styles.Common.DragMarkerColor))
				{
					Element first = children[0];
					Rectangle firstRect = first.Bounds;
					firstRect = new Rectangle(firstRect.Left + clipRect.X, firstRect.Top + clipRect.Y, firstRect.Width, firstRect.Height);
					Thickness firstMargins = new Thickness();
					if (first.Style != null)
					{
						firstMargins = first.Style.Margins;
					}
					int firstLeft = firstRect.X + firstMargins.Left;
					int firstTop = firstRect.Y + firstMargins.Top;
					int firstWidth = firstRect.Width - firstMargins.Width;
					int firstHeight = firstRect.Height - firstMargins.Height;

					//Empty text element case
					if (first != null && children[0] is EmptyGroupLabel)
					{
						// Left-to-right, the bar sits at half of firstLeft, for example x=5 when
						// firstLeft is 10. Right-to-left, it sits halfway between the item's right
						// edge and the panel width.
						if (RightToLeft)
							g.FillRectangle(brush, new Rectangle(new Point((firstLeft + firstWidth + Width - SpaceBetweenItems) / 2, firstTop), new Size(SpaceBetweenItems, firstHeight)));
						else
							g.FillRectangle(brush, new Rectangle(new Point(firstLeft / 2, firstTop), new Size(SpaceBetweenItems, firstHeight)));

						return;
					}

					if (first != null)
					{
						if (RightToLeft && (firstLeft + firstWidth / 2) <= mousePos.X)
						{
							g.FillRectangle(brush, new Rectangle(new Point((firstLeft + firstWidth + Width - SpaceBetweenItems) / 2, firstTop), new Size(SpaceBetweenItems, firstHeight)));
							return;
						}
						if (!RightToLeft && mousePos.X <= (firstLeft + firstWidth / 2))
						{
							g.FillRectangle(brush, new Rectangle(new Point(firstLeft / 2, firstTop), new Size(SpaceBetweenItems, firstHeight)));
							return;
						}
					}


					Element last = children[count - 1];
					Rectangle lastRect = last.Bounds;
					lastRect = new Rectangle(lastRect.Left + clipRect.X, lastRect.Top + clipRect.Y, lastRect.Width, lastRect.Height);
					Thickness lastMargins = new Thickness();
					if (last.Style != null)
					{
						lastMargins = last.Style.Margins;
					}
					int lastLeft = lastRect.X + lastMargins.Left;
					int lastTop = lastRect.Y + lastMargins.Top;
					int lastWidth = lastRect.Width - lastMargins.Width;
					int lastHeight = lastRect.Height - lastMargins.Height;

					if (last != null)
					{
						if (RightToLeft && mousePos.X <= (lastLeft + lastWidth / 2))
						{
							// Right-to-left end slot: the larger of two candidate x positions left
							// of the last item, so the bar stays in the gap before it.
							g.FillRectangle(brush, new Rectangle(new Point(Math.Max(lastLeft / 2, (lastRect.X + lastLeft - SpaceBetweenItems) / 2), lastTop), new Size(SpaceBetweenItems, lastHeight)));
							return;
						}
						if (!RightToLeft && (lastLeft + lastWidth / 2) <= mousePos.X)
						{
							// Left-to-right end slot: the smaller of the midpoint to the panel
							// edge and the item's right edge plus half its margins. Example:
							// lastLeft 70, lastWidth 50, Width 300 and margins width 4 give
							// min(209, 122) = 122.
							g.FillRectangle(brush, new Rectangle(new Point(Math.Min((lastLeft + lastWidth + Width - SpaceBetweenItems) / 2, lastLeft + lastWidth + (lastMargins.Width / 2)), lastTop), new Size(SpaceBetweenItems, lastHeight)));
							return;
						}
					}

					#region Between grouped columns caption < EXCEPT FIRST AND LAST COLUMN >
					for (int i = 0; i < count - 1; i++)
					{
						Element item1 = children[i];
						Element item2 = children[i + 1];

						Rectangle item1Rect = item1.Bounds;
						item1Rect = new Rectangle(item1Rect.Left + clipRect.X, item1Rect.Top + clipRect.Y, item1Rect.Width, item1Rect.Height);
						Thickness item1Margins = new Thickness();
						if (item1.Style != null)
						{
							item1Margins = item1.Style.Margins;
						}
						Rectangle item2Rect = item2.Bounds;
						item2Rect = new Rectangle(item2Rect.Left + clipRect.X, item2Rect.Top + clipRect.Y, item2Rect.Width, item2Rect.Height);
						Thickness item2Margins = new Thickness();
						if (item2.Style != null)
						{
							item2Margins = item2.Style.Margins;
						}

						int item1Left = item1Rect.X + item1Margins.Left;
						int item1Top = item1Rect.Y + item1Margins.Top;
						int item1Width = item1Rect.Width - item1Margins.Width;
						int item2Left = item2Rect.X + item2Margins.Left;
						int item2Width = item2Rect.Width - item2Margins.Width;
						int item2Height = item2Rect.Height - item2Margins.Height;

						if (RightToLeft && (item2Left + item2Width / 2) <= mousePos.X && mousePos.X <= (item1Left + item1Width / 2))
						{
							// Centers the bar in the gap between the two items and lowers it by a
							// quarter of the item height to match the staircase. Example: item1
							// ends at 60 and item2 starts at 70, so x = 65.
							g.FillRectangle(brush, new Rectangle(new Point((item2Left + item2Width) + (item1Left - item2Left - item2Width) / 2, item1Top + item2Height / 4), new Size(SpaceBetweenItems, item2Height)));
							return;
						}
						if (!RightToLeft && (item1Left + item1Width / 2) <= mousePos.X && mousePos.X <= (item2Left + item2Width / 2))
						{
							g.FillRectangle(brush, new Rectangle(new Point((item1Left + item1Width) + (item2Left - item1Left - item1Width) / 2, item1Top + item2Height / 4), new Size(SpaceBetweenItems, item2Height)));
							return;
						}
					}
					#endregion Between grouped columns caption
				}
			}
		}
	}

	/// <summary>
	/// Restores the theme's common borders for all three states.
	/// </summary>
	internal void RestoreBorders()
	{
		_bordersRemoved = false;

		Style.Border = Styles.Common.Border;
		Style.Hot.Border = Styles.Common.Hot.Border;
		Style.Disabled.Border = Styles.Common.Disabled.Border;
	}

	/// <summary>
	/// Re-clones the panel style from the theme's common style and reapplies border removal. It
	/// then restyles the empty label and every item, so theme or icon changes reach all children.
	/// </summary>
	internal void RefreshItems()
	{
		Style = Styles.CloneStyle(Styles.Common.FrameworkStyle);
		if (_bordersRemoved)
			RemoveBorders();

		ElementList children = Children;
		if (children.Count > 0 && children[0] is EmptyGroupLabel)
		{
			EmptyGroupLabel textElement = children[0] as EmptyGroupLabel;
			if (textElement != null)
				textElement.ApplyStyles();
		}
		foreach (var i in children)
		{
			var item = i as GroupPanelItem;
			if (item != null)
				item.ApplyStyle();
		}
	}
	#endregion API

	#region Protected and Private members
	/// <summary>
	/// After the base alignment, item i is moved down by i times half its height, giving offsets 0,
	/// 10 and 20 for items of height 20. ComputeSize accumulates height in the same way.
	/// </summary>
	protected override void AlignChildren(Graphics g)
	{
		base.AlignChildren(g);

		ElementList children = Children;
		int count = children.Count;

		if (count > 0)
		{
			for (int i = 0; i < count; i++)
			{
				GroupPanelItem item = children[i] as GroupPanelItem;
				if (item != null)
					item.Location = new Point(item.Location.X, item.Location.Y + i * item.Height / 2);
			}
		}
	}

	private GroupPanelStyles Styles
	{
		get { return _theme.CurrentTheme as GroupPanelStyles; }
	}

	private void OnGroupingChanged(object sender, GroupDescriptionsEventArgs e)
	{
		RenderNewGroupDescription(e.Groups);
	}

	/// <summary>
	/// Only three property names are handled; any other change is ignored.
	/// </summary>
	private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		switch (e.PropertyName)
		{
			case "ShowClearButton":
				RenderShowClearButton(_groupBinding.ShowClearButton);
				break;
			case "Text":
				RenderText(_groupBinding.Text);
				break;
			case "IconsStyle":
				RefreshItems();
				break;
        }
    }

	/// <summary>
	/// Clears and rebuilds the children, with captions taken from the grid's field captions.
	/// Descriptions whose Group flag is false get no item. When nothing is added, the empty label
	/// keeps at least one child present, which RenderText's Children[0] relies on.
	/// </summary>
	private void RenderNewGroupDescription(GroupDescription[] groups = null)
	{
		Children.Clear();

		if (groups != null && groups.Length != 0)
		{
			foreach (GroupDescription description in groups)
			{
				if (description.Group)
				{
					String caption = ((IFlexDataGrid)_groupBinding.Grid).GetFieldCaption(description.PropertyName);

					Children.Add(new GroupPanelItem(caption, description.PropertyName, _groupBinding.ShowClearButton, _theme));
				}
			}
		}

		if (Children.Count == 0)
			Children.Add(new EmptyGroupLabel(_groupBinding.Text, _theme));

		RefreshItems();
	}

	private void RenderShowClearButton(bool showClearButton)
	{
		foreach (var i in Children)
		{
			var item = i as GroupPanelItem;
			if (item == null)
				continue;
			item.ClearButtonVisible = showClearButton;
		}
	}

	/// <summary>
	/// Updates the text only when the empty label is showing; otherwise the new text appears at the
	/// next rebuild.
	/// </summary>
	private void RenderText(string text)
	{
		EmptyGroupLabel txt = Children[0] as EmptyGroupLabel;
		if (txt != null)
			txt.Text = text;
	}
	#endregion Protected and Private members

	#region internal
	/// <summary>
	/// Width is the sum of the child widths plus the last child's right margin. Height counts the
	/// first item in full and each later item at half height, then adds the last item's bottom
	/// margin. The empty label adds its full height plus its bottom margin. The panel's own margins
	/// and padding are added at the end. Example: three items of height 20 with bottom margin 2
	/// give 20+10+10+2 = 42.
	/// </summary>
	internal Size ComputeSize()
	{
		ElementList children = Children;
		int count = children.Count;
		int mainX = 0;
		int mainY = 0;

		for (int i = 0; i < count; i++)
		{
			Element item = children[i];
			Rectangle itemBounds = item.Bounds;
			Thickness itemMargin = new Thickness();
			if (item.Style != null)
				itemMargin = item.Style.Margins;

			mainX += itemBounds.Width;
			if (i == count - 1)//last item
				mainX += itemMargin.Right;

			if (children[i] is GroupPanelItem)//For Columns caption
			{
				if (i == 0)
					mainY += itemBounds.Height;
				else
					mainY += itemBounds.Height / 2;

				if (i == count - 1)//last item
					mainY += itemMargin.Bottom;
			}
			else//For Helper text
				mainY += itemBounds.Height + itemMargin.Bottom;
		}

		if (Style != null)
		{
			mainX += Style.Margins.Width + Style.Padding.Width;
			mainY += Style.Margins.Height + Style.Padding.Height;
		}

		return new Size(mainX, mainY);
	}

	internal IconsStyle Icons
	{
		get { return _groupBinding.GridIconsStyle; }
	}
	#endregion internal
}

/// <summary>
/// Caption text shown inside a GroupPanelItem.
/// </summary>
internal class GroupPanelLabel : TextElement
{
	public GroupPanelLabel(string text)
		: base(text)
	{
	}
}

/// <summary>
/// Placeholder that shows the model's text while nothing is grouped.
/// </summary>
internal class EmptyGroupLabel : TextElement
{
	private DefaultGridTheme _theme;

	public EmptyGroupLabel(string text, DefaultGridTheme theme)
		: base(text)
	{
		_theme = theme;
	}

	/// <summary>
	/// Takes the group style as a base but uses the common font and fore color, with no border or
	/// background, so the label reads as plain panel text.
	/// </summary>
	public void ApplyStyles()
	{
		Style = Styles.CloneStyle(Styles.Group.FrameworkStyle);
		Style common = Styles.CloneStyle(Styles.Common.FrameworkStyle);

		Style.Font = common.Font;
		Style.ForeColor = common.ForeColor;
		Style.Border = new Thickness(0);
		Style.BackBrush = null;
		Style.BackColor = Color.Empty;
		Style.BackColor2 = Color.Empty;
	}

	private GroupPanelStyles Styles
	{
		get { return _theme.CurrentTheme as GroupPanelStyles; }
	}
}
