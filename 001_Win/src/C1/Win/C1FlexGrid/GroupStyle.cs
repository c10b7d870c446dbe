/*
 * Keeps the style of a group element in the group panel together with its Hot, Pressed and
 * Disabled sub-styles, and keeps those sub-styles' Corners, Padding, Margins and vertical
 * alignment equal to the group's own. Every setter of those properties and every load ends by
 * copying them down through the three _Update methods, so a sub-style's own geometry does not
 * last. The Hot, Pressed and Disabled properties hand out fresh BaseGroupStyle wrappers over the
 * shared framework sub-styles, and the name each wrapper gets picks its theme default. The
 * ShouldSerialize and Reset pairs compare with and restore from the theme's default Group style,
 * and IsDefault combines them.
 */
using System;
using System.ComponentModel;
using C1.Framework;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// Specifies the style properties that apply only for group elements of the C1FlexGridGroupPanel.
    /// </summary>
    public class GroupStyle : BaseGroupStyle
    {
        /// <summary>
        /// Creates the three sub-styles, named after this style, so "Group" yields "Group\Hot" and
        /// so on; BaseGroupStyle's constructor has already set WordWrap and Path by this point.
        /// </summary>
        internal GroupStyle(string name) : base(name)
        {
            FrameworkStyle.Hot = new Framework.Style(Name + @"\Hot");
            FrameworkStyle.Pressed = new Framework.Style(Name + @"\Pressed");
            FrameworkStyle.Disabled = new Framework.Style(Name + @"\Disabled");
            _Init();
        }

        /// <summary>
        /// Wraps an existing framework style as is, keeping the names its sub-styles already carry.
        /// </summary>
        internal GroupStyle(Framework.Style pstyle) : base(pstyle)
        {
            _Init();
        }

        /// <summary>
        /// Renames the wrapped style's existing sub-styles so they follow the new Name, the same
        /// way the first constructor names them.
        /// </summary>
        internal GroupStyle(Framework.Style pstyle, string name) : base(pstyle, name)
        {
            FrameworkStyle.Hot.Name = Name + @"\Hot";
            FrameworkStyle.Pressed.Name = Name + @"\Pressed";
            FrameworkStyle.Disabled.Name = Name + @"\Disabled";
            _Init();
        }

        private void _Init()
        {
            // Centers content vertically, then pushes that and the current geometry down to each
            // sub-style.
            if (FrameworkStyle != null)
            {
                FrameworkStyle.VerticalAlignment = Alignment.Center;
            }
            _UpdateHot();
            _UpdatePressed();
            _UpdateDisabled();
        }

        #region Public
        /// <summary>
        /// Gets or sets the radii of the element corners.
        /// </summary>
        [C1Description("Style.Corners", "Gets or sets the radii of the element corners."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual int Corners
        {
            // Only the left-top radius is reported; the setter builds the corners from this one
            // value and re-syncs the sub-styles.
            get { return FrameworkStyle.Corners.LeftTop; }
            set { FrameworkStyle.Corners = new Corners(value); _UpdateHot(); _UpdatePressed(); _UpdateDisabled(); }
        }

        internal bool ShouldSerializeCorners()
        {
            // Serialized only when the value differs from the theme's default Group style.
            return !Corners.Equals(_ParentStyle.Corners);
        }

        internal void ResetCorners()
        {
            // Goes through the setter, so the sub-styles pick up the restored value too.
            Corners = _ParentStyle.Corners;
        }

        /// <summary>
        /// Gets or sets the thickness of the padding between the element edges and its content.
        /// </summary>
        [C1Description("Style.Padding", "Gets or sets the thickness of the padding between the element edges and its content."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual Thickness Padding
        {
            get { return FrameworkStyle.Padding; }
            // Each geometry setter re-syncs all three sub-styles, so setting Padding on the group
            // also changes it on Hot, Pressed and Disabled.
            set { FrameworkStyle.Padding = value; _UpdateHot(); _UpdatePressed(); _UpdateDisabled(); }
        }

        internal bool ShouldSerializePadding()
        {
            return !Padding.Equals(_ParentStyle.Padding);
        }

        internal void ResetPadding()
        {
            Padding = _ParentStyle.Padding;
        }

        /// <summary>
        /// Gets or sets the thickness of the margins around the element.
        /// </summary>
        [C1Description("Style.Margins", "Gets or sets the thickness of the margins around the element."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual Thickness Margins
        {
            get { return FrameworkStyle.Margins; }
            set { FrameworkStyle.Margins = value; _UpdateHot(); _UpdatePressed(); _UpdateDisabled(); }
        }

        internal bool ShouldSerializeMargins()
        {
            return !Margins.Equals(_ParentStyle.Margins);
        }

        internal void ResetMargins()
        {
            Margins = _ParentStyle.Margins;
        }
        #endregion

        #region Hot
        /// <summary>
        /// Gets or sets the style to be used when the element is hot.
        /// </summary>
        [C1Description("Style.Hot", "Gets or sets the style to be used when the element is hot."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BaseGroupStyle Hot
        {
            // The name passed in picks the default this wrapper is compared with:
            // BaseGroupStyle.DefaultStyle maps "Group\Hot" to the theme's Group.Hot.
            get
            {
                // Each get wraps the same FrameworkStyle.Hot in a new BaseGroupStyle, so changes made
                // through the returned object reach this style, but the object itself is never the
                // same instance twice.
                return new BaseGroupStyle(FrameworkStyle.Hot, "Group\\Hot") { Provider = Provider };
            }
            set
            {
                // Copies the given style's settings into this style's Hot sub-style through a
                // wrapper; the following _UpdateHot then puts the group's own geometry back, so
                // the Corners, Padding and Margins of the value are not kept.
                if (Hot != null) Hot.LoadFromStyle(value.FrameworkStyle);
                _UpdateHot();
            }
        }

        internal bool ShouldSerializeHot()
        {
            // Compares the Hot sub-style with the theme's Group.Hot, the default its wrapper's
            // name resolves to.
            return !Hot.IsDefault;
        }

        internal void ResetHot()
        {
            // Loads the theme default into the shared Hot sub-style; the wrapper is discarded, but
            // the change stays.
            Hot.LoadFromDefault();
        }
        #endregion

        #region Pressed
        /// <summary>
        /// Gets or sets the style to be used when the element is pressed.
        /// </summary>
        [C1Description("Style.Pressed", "Gets or sets the style to be used when the element is pressed."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BaseGroupStyle Pressed
        {
            get
            {
                return new BaseGroupStyle(FrameworkStyle.Pressed, "Group\\Pressed") { Provider = Provider };
            }
            set
            {
                // Same pattern as Hot: load into the shared Pressed sub-style, then restore the
                // group's geometry on it.
                if (Pressed != null) Pressed.LoadFromStyle(value.FrameworkStyle);
                _UpdatePressed();
            }
        }

        internal bool ShouldSerializePressed()
        {
            return !Pressed.IsDefault;
        }

        internal void ResetPressed()
        {
            Pressed.LoadFromDefault();
        }
        #endregion

        #region Disabled
        /// <summary>
        /// Gets or sets the style to be used when the element is disabled.
        /// </summary>
        [C1Description("Style.Disabled", "Gets or sets the style to be used when the element is disabled."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BaseGroupStyle Disabled
        {
            get
            {
                return new BaseGroupStyle(FrameworkStyle.Disabled, "Group\\Disabled") { Provider = Provider };
            }
            set
            {
                if (Disabled != null) Disabled.LoadFromStyle(value.FrameworkStyle);
                _UpdateDisabled();
            }
        }

        internal bool ShouldSerializeDisabled()
        {
            return !Disabled.IsDefault;
        }

        internal void ResetDisabled()
        {
            Disabled.LoadFromDefault();
        }
        #endregion

        #region Private
        /// <summary>
        /// Copies the group's Corners, Padding, Margins and VerticalAlignment to the Hot sub-style;
        /// _UpdatePressed and _UpdateDisabled do the same for their sub-styles.
        /// </summary>
        private void _UpdateHot()
        {
            FrameworkStyle.Hot.Corners = FrameworkStyle.Corners;
            FrameworkStyle.Hot.Padding = FrameworkStyle.Padding;
            FrameworkStyle.Hot.Margins = FrameworkStyle.Margins;
            FrameworkStyle.Hot.VerticalAlignment = FrameworkStyle.VerticalAlignment;
        }

        private void _UpdatePressed()
        {
            FrameworkStyle.Pressed.Corners = FrameworkStyle.Corners;
            FrameworkStyle.Pressed.Padding = FrameworkStyle.Padding;
            FrameworkStyle.Pressed.Margins = FrameworkStyle.Margins;
            FrameworkStyle.Pressed.VerticalAlignment = FrameworkStyle.VerticalAlignment;
        }

        private void _UpdateDisabled()
        {
            FrameworkStyle.Disabled.Corners = FrameworkStyle.Corners;
            FrameworkStyle.Disabled.Padding = FrameworkStyle.Padding;
            FrameworkStyle.Disabled.Margins = FrameworkStyle.Margins;
            FrameworkStyle.Disabled.VerticalAlignment = FrameworkStyle.VerticalAlignment;
        }

        private GroupStyle _ParentStyle
        {
            // The theme's default Group style, obtained through DefaultStyle, which is null when
            // there is no provider.
            get { return (GroupStyle)DefaultStyle; }
        }
        #endregion

        #region Overrides
        internal override void LoadFromSettings(StyleReader storage)
        {
            // Loads the base properties first, then the three sub-styles from their own paths, and
            // only then the group's geometry; the geometry setters and the final updates then
            // overwrite whatever geometry the sub-styles read.
            base.LoadFromSettings(storage);

            // sub-styles
            Hot.LoadFromSettings(storage);
            Pressed.LoadFromSettings(storage);
            Disabled.LoadFromSettings(storage);

            // parentstyle, for merging properties
            GroupStyle parentStyle = _ParentStyle;
            // Each key falls back to the theme default; for example, with no
            // "C1FlexGrid\C1FlexGridGroupPanel\Group\Margins" entry, Margins takes
            // parentStyle.Margins. Without a theme the geometry is left as it was.
            if (parentStyle != null)
            {
                Margins = GetThickness(storage, Path + @"\Margins", parentStyle.Margins);
                Padding = GetThickness(storage, Path + @"\Padding", parentStyle.Padding);
                Corners = storage.GetInt(Path + @"\Corners", parentStyle.Corners);
            }

            // These calls are needed when parentStyle is null, since then no setter ran to re-sync
            // the sub-styles.
            _UpdateHot();
            _UpdatePressed();
            _UpdateDisabled();
        }

        internal override void LoadFromStyle(Framework.Style src)
        {
            // Copies the source's sub-styles before its geometry, so the geometry setters leave
            // the sub-styles with the source's top-level values.
            base.LoadFromStyle(src);

            // sub-styles
            Hot.LoadFromStyle(src.Hot);
            Pressed.LoadFromStyle(src.Pressed);
            Disabled.LoadFromStyle(src.Disabled);

            // margins, padding, corners
            Margins = src.Margins;
            Padding = src.Padding;
            // Only the source's left-top radius is carried over and passed to the single-value
            // setter.
            Corners = src.Corners.LeftTop;
        }

        internal override bool IsDefault
        {
            get
            {
                // The style counts as default only when the base properties, all three geometry
                // values and all three sub-styles match the theme.
                return base.IsDefault
                    && !ShouldSerializeMargins()
                    && !ShouldSerializePadding()
                    && !ShouldSerializeCorners()
                    && !ShouldSerializeHot()
                    && !ShouldSerializePressed()
                    && !ShouldSerializeDisabled();
            }
        }

        internal override BasePropStyle DefaultStyle
        {
            get
            {
                // Unlike the base version, this ignores Name and returns the theme's Group style
                // whenever a provider exists, so it does not throw for other names.
                if (Provider != null)
                {
                    return ((GroupPanelStyles)Provider.DefaultTheme).Group;
                }
                return null;
            }
        }

        #endregion
    }
}
