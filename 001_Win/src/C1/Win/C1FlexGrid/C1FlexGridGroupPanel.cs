using C1.Framework;
using C1.Win.C1Themes;
using C1.Win.C1Themes.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Collections;
using C1.Win.C1FlexGrid.Design;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// Extends <see cref="C1FlexGrid"/> by providing the ability to create groups in grid at runtime. 
    /// The <see cref="C1FlexGridGroupPanel"/> appears as a strip at the top of your grid
    /// and lets the user click columns to move them between the grid and the strip.
    /// </summary>
    [ToolboxItem(true)]
    [LicenseProvider()]
    [ToolboxBitmap(typeof(C1FlexGridGroupPanel), "GroupPanel.png")]
    [Designer(typeof(GroupPanelDesigner))]
    [C1DescriptionAttribute("C1FlexGridGroupPanel", "Extends C1FlexGrid by providing the ability to create groups in grid at runtime.")]
    public class C1FlexGridGroupPanel : XViewHost, IC1ThemeControl
    {
        #region Public

        #region ** fields

        // license validation related members
        static private object s_dummy = new object();
        /// <summary>
        /// Cached across all instances; once set, later constructions skip the licence check and
        /// the lock.
        /// </summary>
        static bool? _th;

        /// <summary>
        /// Last colours seen by _theme_ThemeChanged, used to raise BackColorChanged and
        /// ForeColorChanged only when the value really changes.
        /// </summary>
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;
        private Font _font = SystemFonts.DefaultFont;

        /// <summary>
        /// 240 by 40 pixels, returned from DefaultSize.
        /// </summary>
        static readonly Size _defSize = new Size(240, 40);
        DefaultGridTheme _theme;

        GroupModel _groupModel;
        GroupPanel _groupPanel;
        #endregion

        #region ** ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="C1FlexGridGroupPanel"/> class.
        /// </summary>        
        public C1FlexGridGroupPanel()
        {
            // The null check runs outside the lock, so two first instances built at once may both
            // validate; that only repeats the check.
            if (!_th.HasValue)
                lock (s_dummy)
                {
                    C1.Util.Licensing.ProviderInfo.Validate(typeof(C1FlexGridGroupPanel), this);
                    _th = true;
                }

            // Must run after licensing, and before any property use, because nearly every member
            // dereferences _groupModel, _theme, _groupPanel or XView.
            InitializeGroupPanel();
        }
        #endregion

        #region ** Properties

        #region ** AutoExpandAllGroups
        /// <summary>
        /// Gets or sets whether all the groups within the View are automatically expanded.
        /// </summary>
        [C1Category("Behavior")]
        [C1DescriptionAttribute("C1FlexGridGroupPanel.AutoExpandAllGroups", "Gets or sets whether all the groups within the View are automatically expanded.")]
        [DefaultValue(true)]
        public bool AutoExpandAllGroups
        {
            get
            {
                return _groupModel.ShowGroupTree;
            }
            set
            {
                _groupModel.ShowGroupTree = value;
            }
        }
        #endregion

        #region ** AutoSize
        /// <summary>
        /// Overrides the AutoSize Property to provide an ability to autosize the control on property changes.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                base.AutoSize = value;
            }
        }
        #endregion

        #region ** BackColor

        /// <summary>
        /// The value lives in Styles.Common, which is serialized through Styles, so the colour
        /// itself is not written out again.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BackColor
        {
            get { return Styles.Common.BackColor; }
            set { Styles.Common.BackColor = value; }
        }

        /// <summary>
        /// True when the active colour differs from the one held in _theme.DefaultTheme.
        /// </summary>
        internal bool ShouldSerializeBackColor()
        {
            return !this.BackColor.Equals(((GroupPanelStyles)_theme.DefaultTheme).Common.BackColor);
        }

        /// <summary>
        /// Resets the colour on the active theme, so the change comes back through
        /// _theme_ThemeChanged.
        /// </summary>
        protected void ResetBackColor()
        {
            ((GroupPanelStyles)_theme.CurrentTheme).Common.ResetBackColor();
        }
        #endregion

        #region ** ForeColor

        /// <summary>
        /// Stored in Styles.Common like BackColor; serialization happens through Styles.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color ForeColor
        {
            get { return Styles.Common.ForeColor; }
            set { Styles.Common.ForeColor = value; }
        }

        internal bool ShouldSerializeForeColor()
        {
            return !this.ForeColor.Equals(((GroupPanelStyles)_theme.DefaultTheme).Common.ForeColor);
        }

        protected void ResetForeColor()
        {
            ((GroupPanelStyles)_theme.CurrentTheme).Common.ResetForeColor();
        }
        #endregion

        #region ** BorderColor

        /// <summary>
        /// Gets or sets the color of the control border.
        /// </summary>
        [C1Category("Appearance")]
        [C1DescriptionAttribute("C1FlexGridGroupPanel.BorderColor", "Gets or sets the color of the control border.")]
        public Color BorderColor
        {
            get
            {
                return Styles.Common.BorderColor;
            }
            set
            {
                // Set on both the host view and the style so the outer border and the drawn items
                // match.
                XView.BorderColor = value;
                Styles.Common.BorderColor = value;
            }
        }

        internal bool ShouldSerializeBorderColor()
        {
            return !this.BorderColor.Equals(((GroupPanelStyles)_theme.DefaultTheme).Common.BorderColor);
        }

        internal void ResetBorderColor()
        {
            ((GroupPanelStyles)_theme.CurrentTheme).Common.ResetBorderColor();
        }
        #endregion

        #region ** BorderStyle

        /// <summary>
        /// Gets or sets the BorderStyle value determining the type of border around the control.
        /// </summary>
        [C1Category("Appearance")]
        [C1DescriptionAttribute("C1FlexGridGroupPanel.BorderStyle", "Gets or sets the BorderStyle value determining the type of border around the control.")]
        [DefaultValue(BorderStyle.FixedSingle)]
        public BorderStyle BorderStyle
        {
            get
            {
                return XView.BorderStyle;
            }
            set
            {
                // Skips redundant assignments so the view does not relayout when nothing changed.
                if (XView.BorderStyle != value)
                    XView.BorderStyle = value;
            }
        }

        #endregion

        #region ** BackgroundImage

        /// <summary>
        /// Gets or sets the background image displayed in the control.
        /// </summary>
        [C1Category("Appearance")]
        [C1DescriptionAttribute("C1FlexGridGroupPanel.BackgroundImage", "Gets or sets the background image displayed in the control.")]
        public override Image BackgroundImage
        {
            get
            {
                return Styles.Common.BackgroundImage;
            }
            set
            {
                Styles.Common.BackgroundImage = value;
            }
        }
        #endregion

        #region ** ContextMenuStrip
        /// <summary>
        /// Gets or sets the context menu strip for the <see cref=" C1FlexGridGroupPanel"/> control.
        /// </summary>
        public override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                // Guarded because the base constructor may read this before XView exists.
                if (XView != null)
                    return XView.ContextMenuStrip;
                return null;
            }

            set
            {
                // Detaches from the old strip first, so a replaced menu never keeps raising
                // ContextMenuOpening for this panel.
                if (XView.ContextMenuStrip != null)
                    XView.ContextMenuStrip.Opening -= new CancelEventHandler(ContextMenu_Opening);
                XView.ContextMenuStrip = value;
                if (XView.ContextMenuStrip != null)
                    XView.ContextMenuStrip.Opening += new CancelEventHandler(ContextMenu_Opening);
            }
        }
        #endregion
        
        #region ** FlexGrid

        /// <summary>
        /// Gets or sets the C1FlexGrid that is connected to this C1FlexGridGroupPanel.
        /// </summary>
        [C1Category("Behavior")]
        [C1DescriptionAttribute("C1FlexGridGroupPanel.FlexGrid", "Gets or sets the C1FlexGrid that is connected to this C1FlexGridGroupPanel.")]
        [DefaultValue(null)]
        public C1FlexGrid FlexGrid
        {
            get
            {
                return _groupModel.Grid;
            }
            set
            {
                // Any previous drag controller is disposed and replaced; setting null leaves
                // _dragController disposed but still assigned.
                _groupModel.Grid = value;

                if (_dragController != null) _dragController.Dispose();
                if (value != null) _dragController = new GroupDragController(value, this);
            }
        }
        #endregion

        #region ** HideGroupedColumns
        /// <summary>
        /// Gets or sets whether the control should automatically hide grouped columns.
        /// </summary>
        [C1Category("Behavior")]
        [C1DescriptionAttribute("C1FlexGridGroupPanel.HideGroupedColumns", "Gets or sets whether the control should automatically hide grouped columns.")]
        [DefaultValue(false)]
        public bool HideGroupedColumns
        {
            get
            {
                return _groupModel.HideGroupedColumns;
            }
            set
            {
                _groupModel.HideGroupedColumns = value;
            }
        }
        #endregion

        #region ** MaxGroups
        /// <summary>
        /// Gets or sets the maximum number of groups allowed.
        /// </summary>
        [C1Category("Behavior")]
        [C1DescriptionAttribute("C1FlexGridGroupPanel.MaxGroups", "Gets or sets the maximum number of groups allowed.")]
        [DefaultValue(-1)]
        public int MaxGroups
        {
            // -1 is the default value.
            get
            {
                return _groupModel.MaxGroups;
            }
            set
            {
                _groupModel.MaxGroups = value;
            }
        }
        #endregion

        #region ** ShowClearButton
        /// <summary>
        /// Gets or sets a value indicates whether to show clear button for each group.
        /// </summary>
        [C1Category("Appearance")]
        [C1DescriptionAttribute("C1FlexGridGroupPanel.ShowClearButton", "Gets or sets a value indicates whether to show clear button for each group.")]
        [DefaultValue(true)]
        public bool ShowClearButton
        {
            get
            {
                return _groupModel.ShowClearButton;
            }
            set
            {
                _groupModel.ShowClearButton = value;
            }
        }
        #endregion

        #region ** Styles
        /// <summary>
        /// Gets or sets styles.
        /// </summary>
        [C1Category("Appearance")]
        [C1DescriptionAttribute("Styles", "Gets or sets styles.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public GroupPanelStyles Styles
        {
            get
            {
                return _theme.CurrentTheme as GroupPanelStyles;
            }
            set
            {
                _theme.CurrentTheme = value;
            }
        }

        internal bool ShouldSerializeStyles()
        {
            return !_theme.CurrentTheme.IsDefault;
        }

        internal void ResetStyles()
        {
            _theme.CurrentTheme.Reset();
        }
        #endregion

        #region ** Text
        /// <summary>
        /// Gets or sets the message that appears in the empty group area.
        /// </summary>
        [C1Category("Behavior")]
        [C1DescriptionAttribute("C1FlexGridGroupPanel.Text", "Gets or sets the message that appears in the empty group area.")]
        [DefaultValue("Drag a column here to group by that column.")]
        public override string Text
        {
            get
            {
                return _groupModel.Text;
            }
            set
            {
                // Does nothing while SuppressTextUpdates is true, and TextChanged fires only when
                // the text really changes.
                if (_groupModel.Text != value && !SuppressTextUpdates)
                {
                    _groupModel.Text = value;
                    OnTextChanged(EventArgs.Empty);
                }
            }
        }

        #endregion

        #region ** IconsStyle
        /// <summary>
        /// Style of icons that are used in the C1FlexGridGroupPanel.
        /// </summary>
        [C1DescriptionAttribute("FlexGridGroupPanel.IconsStyle", "Style of icons that are used in the C1FlexGridGroupPanel.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IconsStyle IconsStyle
        {
            // _groupModel can be null while the base class is still constructing, so the fallback
            // style is returned then.
            get
            {
                if (_groupModel != null)
                    return _groupModel.GridIconsStyle;
                else
                    return IconsStyle.White2003;
            }
        }
        #endregion
        #endregion 

        #region ** Events

        #region ** ContextMenuOpening
        /// <summary> 
        /// Occurs when the context menu is opening.
        /// </summary>
        [C1DescriptionAttribute("C1FlexGridGroupPanel.ContextMenuOpening", "Occurs when the context menu is opening.")]
        [C1Category("Appearance")]
        public event CancelEventHandler ContextMenuOpening;
        #endregion

        #region ** StylesChanged
        /// <summary>
        /// Occurs when theme or some style has changed.
        /// </summary>
        [C1DescriptionAttribute("Style.StylesChanged", "Occurs when theme or some style has changed.")]
        [C1Category("Appearance")]
        public event EventHandler StylesChanged;
        #endregion

        #endregion
        #endregion

        #region Internal
        #region ** fields

        /// <summary>
        /// While true, the Text setter ignores assignments.
        /// </summary>
        internal bool SuppressTextUpdates
        {
            get;
            set;
        }

        internal event GroupMouseEventHandler GroupPointerDown;
        internal event GroupMouseEventHandler GroupPointerMove;
        internal event GroupMouseEventHandler GroupPointerUp;
        #endregion
        #endregion

        #region Private

        #region ** fields

        GroupDragController _dragController;
        #endregion

        #region ** methods

        #region ** ctor
        /// <summary>
        /// Order matters: the model and theme must exist before GroupPanel is built from them, and
        /// the context menu needs XView set up.
        /// </summary>
        private void InitializeGroupPanel()
        {
            InitializeComponent(null);

            XView.Dock = DockStyle.Fill;
            XView.BorderStyle = BorderStyle.FixedSingle;
            XView.AutoSizeElement = AutoSizeElement.None;
            XView.ScrollBars = ScrollBars.Both;

            _groupModel = new GroupModel();
            _theme = new DefaultGridTheme();
            _groupPanel = new GroupPanel(_groupModel, _theme);
            _groupPanel.GroupMouseDown += new GroupMouseEventHandler(_groupPanel_MouseDown);
            _groupPanel.GroupMouseMove += new GroupMouseEventHandler(_groupPanel_MouseMove);
            _groupPanel.GroupMouseUp += new GroupMouseEventHandler(_groupPanel_MouseUp);
            _groupPanel.RemoveBorders();

            // Goes through the ContextMenuStrip setter so the Opening handler is attached.
            ContextMenuStrip = new GroupPanelContextMenu(this);

            XView.Element = _groupPanel;

            XView.SizeChanged += new EventHandler(C1FlexGridGroupPanel_SizeChanged);
            _theme.ThemeChanged += new PropertyChangedEventHandler(_theme_ThemeChanged);

            // Seed the cached colours so the first style change compares against real values and
            // not Color.Empty.
            _backColor = BackColor;
            _foreColor = ForeColor;
            _font = Font;

            _groupPanel.RefreshItems();
        }

        /// <summary>
        /// Marks the panel for relayout so items rearrange to the new width.
        /// </summary>
        void C1FlexGridGroupPanel_SizeChanged(object sender, EventArgs e)
        {
            _groupPanel.SetDirty();
        }

        void _groupPanel_MouseDown(object sender, GroupNameEventArgs e)
        {
            OnGroupMouseDown(e);
        }

        void _groupPanel_MouseMove(object sender, GroupNameEventArgs e)
        {
            OnGroupMouseMove(e);
        }

        void _groupPanel_MouseUp(object sender, GroupNameEventArgs e)
        {
            OnGroupMouseUp(e);
        }

        /// <summary>
        /// Only a "Common" change can alter back or fore colour, so only then are those compared.
        /// UpdateStyle and StylesChanged run for every property.
        /// </summary>
        void _theme_ThemeChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Common")
            {
                if (_backColor != BackColor)
                {
                    // Raised before the cache is updated; handlers read the new value through
                    // BackColor.
                    OnBackColorChanged(EventArgs.Empty);
                    _backColor = BackColor;
                }
                if (_foreColor != ForeColor)
                {
                    OnForeColorChanged(EventArgs.Empty);
                    _foreColor = ForeColor;
                }

                UpdateStyle();
            }
            else
                UpdateStyle();
            
            OnStylesChanged(EventArgs.Empty);
        }

        void ContextMenu_Opening(object sender, CancelEventArgs e)
        {
            OnContextMenuOpening(e);
        }
        #endregion

        #region ** Methods

        internal void InsertGroup(string text, int pos, IList<GroupDescription> items)
        {
            _groupModel.AddGroupAt(text, pos, items);
        }

        internal bool CanGroupBy(IList<GroupDescription> items)
        {
            return _groupModel.CanAddGroup(items);
        }

        /// <summary>
        /// Returns -1 for empty space, the panel itself or the empty-text label. Otherwise it
        /// returns the child index of the group item hit.
        /// </summary>
        internal int GetHitGroupIndex()
        {
            Element e = XView.HitTest();
            if ((e == null) || (e is GroupPanel) || (e is EmptyGroupLabel))
                return -1;
            GroupPanelItem item = e as GroupPanelItem;
            return item != null ? _groupPanel.Children.IndexOf(item) : -1;
        }

        /// <summary>
        /// Uses the drop index, meaning the position after the last group, as the count.
        /// </summary>
        internal int GetGroupCount()
        {
            return _groupPanel.GetDropIndex();
        }

        internal IList<GroupDescription> GetGroupDescriptions()
        {
            return _groupModel.GetGroups();
        }

        internal void SetGroupSort(string text, int pos)
        {
            _groupModel.MoveGroup(text, pos);
        }

        internal void RemoveGroup(string text)
        {
            _groupModel.RemoveGroup(text);
        }

        internal void RemoveGroupAt(int index)
        {
            _groupModel.RemoveGroupAt(index);
        }

        internal void ExpandGroupAt(int index)
        {
            _groupModel.ExpandNodesAtLevel(index);
        }

        internal void CollapseGroupAt(int index)
        {
            _groupModel.CollapseNodesAtLevel(index);
        }

        internal void ExpandAllGroups()
        {
            _groupModel.ExpandAll();
        }

        internal void CollapseAllGroups()
        {
            _groupModel.CollapseAll();
        }

        internal void SetHeaderVisible(bool enable)
        {
            _groupPanel.SetDragging(enable);
        }

        internal void ShowAboutBox()
        {
            C1.Util.Licensing.ProviderInfo.ShowAboutBox(this);
        }

        internal int GetGroupIndex(string text)
        {
            return _groupModel.IndexOfGroup(text);
        }
        #endregion

        #region EventHandling

        private void OnGroupMouseDown(GroupNameEventArgs e)
        {
            if (GroupPointerDown != null)
                GroupPointerDown(this, e);
        }

        private void OnGroupMouseMove(GroupNameEventArgs e)
        {
            if (GroupPointerMove != null)
                GroupPointerMove(this, e);
        }

        private void OnGroupMouseUp(GroupNameEventArgs e)
        {
            if (GroupPointerUp != null)
                GroupPointerUp(this, e);
        }
        #endregion

        /// <summary>
        /// HideBorder, ShowBorder and ClearBorder set the control's border; only ClearBorder
        /// restores the item borders.
        /// </summary>
        private void HideBorder()
        {
            this.BorderStyle = BorderStyle.None;
            _groupPanel.RemoveBorders();
        }

        private void ShowBorder()
        {
            this.BorderStyle = BorderStyle.Fixed3D;
            _groupPanel.RemoveBorders();
        }

        internal void ApplyRightToLeft(RightToLeft rt)
        {
            // Reads the control's RightToLeft property; the rt argument is not used. The _groupPanel check
            // covers calls made before initialization.
            if (_groupPanel != null)
                _groupPanel.RightToLeft = this.RightToLeft == RightToLeft.Yes;
        }

        private void ClearBorder()
        {
            this.BorderStyle = BorderStyle.None;
            _groupPanel.RestoreBorders();
        }
        #endregion
        #endregion

        #region Forward to Framework

        /// <summary>
        /// Updates Style Layout.
        /// </summary>
        private void UpdateStyle()
        {
            _groupPanel.RefreshItems();
        }

        /// <summary>
        /// Raises the OnFontChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // _theme is null while the base class is still constructing, when a font change can
            // already arrive.
            if (_theme != null)
                _theme.Font = this.Font;
        }

        /// <summary>
        /// Sets the specified theme.
        /// </summary>
        /// <param name="newTheme"></param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ThemeChanged(object newTheme)
        {
            // A null theme goes to ApplySettings as null; a non-null theme also forces FixedSingle
            // borders.
            StyleReader reader = null;
            if (newTheme != null) reader = new StyleReader(newTheme);

            if (reader != null)
            {
                this.BorderStyle = BorderStyle.FixedSingle;
            }

            _theme.ApplySettings(reader);
        }

        /// <summary>
        /// Raises the <see cref="StylesChanged"/> event.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnStylesChanged(EventArgs e)
        {
            if (StylesChanged != null)
                StylesChanged(this, e);
        }

        /// <summary>
        /// Raises the <see cref="ContextMenuOpening"/> event. 
        /// </summary>
        /// <param name="e">A <see cref="CancelEventArgs"/> that contains the event data.</param>
        protected virtual void OnContextMenuOpening(CancelEventArgs e)
        {
            if (ContextMenuOpening != null)
            {
                ContextMenuOpening(this, e);
            }
        }

        /// <summary>
        /// Gets the default size of the control.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return _defSize;
            }
        }

        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_dragController != null)
                    _dragController.Dispose();
                if (_theme != null)
                {
                    // Handlers are detached before disposal so late events cannot reach a
                    // half-disposed control.
                    _theme.ThemeChanged -= new PropertyChangedEventHandler(_theme_ThemeChanged);
                    _theme.Dispose();
                }
                if (_groupPanel != null)
                {
                    _groupPanel.GroupMouseDown -= new GroupMouseEventHandler(_groupPanel_MouseDown);
                    _groupPanel.GroupMouseMove -= new GroupMouseEventHandler(_groupPanel_MouseMove);
                    _groupPanel.GroupMouseUp -= new GroupMouseEventHandler(_groupPanel_MouseUp);
                    _groupPanel.Dispose();
                }
                if (XView != null)
                    XView.SizeChanged -= new EventHandler(C1FlexGridGroupPanel_SizeChanged);
                // Not guarded by the XView null check above, so it depends on XView still existing
                // here.
                if (XView.ContextMenuStrip != null)
                    XView.ContextMenuStrip.Opening -= new CancelEventHandler(ContextMenu_Opening);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Raises the AutoSizeChanged event.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnAutoSizeChanged(EventArgs e)
        {
            // AutoSize decides whether the element sizes itself in both directions; a forced
            // relayout applies the change at once.
            if (AutoSize)
                XView.AutoSizeElement = AutoSizeElement.VerticalAndHorizontal;
            else
                XView.AutoSizeElement = AutoSizeElement.None;

            _groupPanel.SetDirty(true);
            _groupPanel.Layout();
            base.OnAutoSizeChanged(e);
        }

        /// <summary>
        /// Raises the <see cref="Control.EnabledChanged"/> event.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            _groupPanel.Enabled = Enabled;
        }


        /// <summary>
        /// Raises the <see cref="RightToLeftChanged"/> event.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnRightToLeftChanged(EventArgs e)
        {
            ApplyRightToLeft(RightToLeft);
            base.OnRightToLeftChanged(e);
        }

        /// <summary>
        /// Raises the BackgroundImageLayoutChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBackgroundImageLayoutChanged(EventArgs e)
        {
            // Maps WinForms layouts onto style scaling and alignment; for example Zoom becomes Fit
            // and Center. Unknown values fall back to Tile and TopLeft.
            switch (this.BackgroundImageLayout)
            {
                case ImageLayout.None:
                    Styles.Common.BackImageScaling = ImageScaling.None;
                    Styles.Common.BackImageAlignment = ImageAlignment.TopLeft;
                    break;
                case ImageLayout.Tile:
                    Styles.Common.BackImageScaling = ImageScaling.Tile;
                    Styles.Common.BackImageAlignment = ImageAlignment.TopLeft;
                    break;
                case ImageLayout.Center:
                    Styles.Common.BackImageScaling = ImageScaling.None;
                    Styles.Common.BackImageAlignment = ImageAlignment.Center;
                    break;
                case ImageLayout.Stretch:
                    Styles.Common.BackImageScaling = ImageScaling.Stretch;
                    Styles.Common.BackImageAlignment = ImageAlignment.Center;
                    break;
                case ImageLayout.Zoom:
                    Styles.Common.BackImageScaling = ImageScaling.Fit;
                    Styles.Common.BackImageAlignment = ImageAlignment.Center;
                    break;
                default:
                    Styles.Common.BackImageScaling = ImageScaling.Tile;
                    Styles.Common.BackImageAlignment = ImageAlignment.TopLeft;
                    break;
            }
            base.OnBackgroundImageLayoutChanged(e);
        }
        #endregion
    }
}
