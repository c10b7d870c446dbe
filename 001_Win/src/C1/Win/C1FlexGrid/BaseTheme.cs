/*
 * Keeps a named set of grid styles for a theme, each stored as a private copy, and turns changes
 * to those copies into PropertyChanged events. SetStyle clones the incoming style under the given
 * key and subscribes the clone and its Hot, Pressed, HotPressed and Disabled sub-styles to
 * OnStyleValueChanged. It then raises PropertyChanged with the key. CopyFrom rebuilds the whole
 * set the same way from another theme. The _notificationsEnabled flag gates both event paths,
 * CloneStyle turns it off while Clone runs, and Dispose detaches the handler from every stored
 * style.
 */
namespace C1.Win.C1FlexGrid {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using C1.Framework;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class BaseTheme : IDisposable {
        /// <summary>
        /// Keyed by each Style's Name through StyleCollection, so a stored style's Name must equal
        /// its key; the private CloneStyle(value, name) sets the name before the copy is inserted.
        /// </summary>
        private StyleCollection _styles;
        private GridThemeBase _provider;

        public BaseTheme()
        {
            _styles = new StyleCollection();
        }

        /// <summary>
        /// Takes the prototype's provider, then copies its styles through CopyFrom, which also
        /// creates the collection.
        /// </summary>
        public BaseTheme(BaseTheme prototype)
        {
            Provider = prototype.Provider;
            CopyFrom(prototype);
        }

        /// <summary>
        /// Unlike the other constructors, this one rejects a null provider with
        /// NullReferenceException.
        /// </summary>
        internal BaseTheme(GridThemeBase provider)
        {
            if (provider == null)
                throw new NullReferenceException("ThemeProvider is null!");
            _styles = new StyleCollection();
            _provider = provider;
        }

        internal BaseTheme(BaseTheme baseTheme, GridThemeBase provider)
        {
            Provider = provider;
            CopyFrom(baseTheme);
        }

        public abstract void Reset();

        internal abstract bool IsDefault { get; }

        internal bool HasCustomStyles { get { return !IsDefault; } }

        internal abstract void LoadFromSettings(StyleReader reader);

        /// <summary>
        /// Hooks the style and whichever of its four state sub-styles exist.
        /// UnsubscribeOnStyleChanged walks the same list, so replacement and Dispose detach every
        /// handler added here.
        /// </summary>
        protected virtual void SubscribeOnStyleChanged(Style item){
            item.StyleChanged += OnStyleValueChanged;
            if (item.Hot != null){
                item.Hot.StyleChanged += OnStyleValueChanged;
            }
            if (item.Pressed != null){
                item.Pressed.StyleChanged += OnStyleValueChanged;
            }
            if (item.HotPressed != null){
                item.HotPressed.StyleChanged += OnStyleValueChanged;
            }
            if (item.Disabled != null){
                item.Disabled.StyleChanged += OnStyleValueChanged;
            }
        }

        protected virtual void UnsubscribeOnStyleChanged(Style item){
            item.StyleChanged -= OnStyleValueChanged;
            if (item.Hot != null){
                item.Hot.StyleChanged -= OnStyleValueChanged;
            }
            if (item.Pressed != null){
                item.Pressed.StyleChanged -= OnStyleValueChanged;
            }
            if (item.HotPressed != null){
                item.HotPressed.StyleChanged -= OnStyleValueChanged;
            }
            if (item.Disabled != null){
                item.Disabled.StyleChanged -= OnStyleValueChanged;
            }
        }
        #region " -- Notification -- "

        private bool _notificationsEnabled = true;

        internal bool NotificationsEnabled
        {
            get { return _notificationsEnabled; }
            set { _notificationsEnabled = value; }
        }

        internal GridThemeBase Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
		protected void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// suppress to avoid exceptions at Designer
			if (_notificationsEnabled)
			{
				if (PropertyChanged != null)
					PropertyChanged(sender, e);
			}
		}
		#endregion

        /// <summary>
        /// The event carries the sending style's own Name, which for a stored top-level style is
        /// the key it was saved under.
        /// </summary>
        void OnStyleValueChanged(object sender, EventArgs e)
        {
            // suppress to avoid exceptions at Designer
            if (_notificationsEnabled)
            {
                if (PropertyChanged != null)
                    PropertyChanged(sender, new System.ComponentModel.PropertyChangedEventArgs(((Style)sender).Name));
            }
        }

        #region Cloning
      
        /// <summary>
        /// Notifications are off during Clone so its change events do not reach PropertyChanged.
        /// They are set back afterwards to what they were before.
        /// </summary>
        internal Style CloneStyle(Style value)
        {
            // suppress to avoid exceptions at Designer
            bool notificationsEnabled = _notificationsEnabled;
            _notificationsEnabled = false;

            Style theStyle;
            try
            {
                theStyle = value.Clone();
            }
            finally
            {
                // resume notification
                _notificationsEnabled = notificationsEnabled;
            }

            // Removes this theme's handler from the clone, so the copy leaves here unsubscribed
            // and the private overload can attach the handler after renaming it.
            UnsubscribeOnStyleChanged(theStyle);

            return theStyle;
        }

        internal StyleCollection Styles
        {
            get
            {
                return this._styles;
            }
        }

        /// <summary>
        /// Starts from a new, empty collection, so every source style goes down SetStyle's add
        /// branch and raises one PropertyChanged per style.
        /// </summary>
        internal void CopyFrom(BaseTheme baseTheme)
        {
            _styles = new StyleCollection();

            foreach (Style styleContext in baseTheme.Styles)
            {
                this.SetStyle(this.CloneStyle(styleContext), styleContext.Name);
            }
        }

        /// <summary>
        /// Gets the instance of <see cref="Style"/> class that is associated with key.
        /// </summary>
        /// <param name="name">An Style object Name used as key to associate an instance of Style with a GridStyleElement.</param>
        /// <returns> An instance of <see cref="Style"/> that is associated with key.</returns>
        protected Style GetStyle(string name)
        {
            try
            {
                return _styles[name];
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// Assigns a key to a particular instance of <see cref="Style"/> class.
        /// </summary>
        /// <param name="value">A instance of <see cref="Style"/> created for a particular style element.</param>
        /// <param name="name">A user defined string key to be associated with Style object(value).</param>
        protected void SetStyle(Style value, string name)
        {
            // A null value is ignored. The stored item is always a fresh copy named after the key,
            // never the caller's instance, so later edits to value do not reach the theme.
            // Example: if "Header" sits at index 2 and a different style is set under "Header",
            // the old copy is unhooked, index 2 receives the new copy, and PropertyChanged fires
            // with "Header".
            if (value != null)
            {
                if (_styles.Contains(name))
                {
                    Style oldValue = _styles[name];

                    // Setting the very instance that is already stored does nothing and raises no
                    // event.
                    if (value != oldValue)
                    {
                        UnsubscribeOnStyleChanged(oldValue);
                        // Replacing in place keeps the style at the same position in the
                        // collection.
                        _styles.ReplaceAt(_styles.IndexOf(oldValue), CloneStyle(value, name));
                        OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
                    }
                }
                else
                {
                    _styles.Add(CloneStyle(value, name));
                    OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
                }
            }
        }

        private Style CloneStyle(Style value, string name)
        {
            Style style = this.CloneStyle(value);
            style.Name = name;
            this.SubscribeOnStyleChanged(style);
            return style;
        }

        internal virtual void ApplyFont(System.Drawing.Font font){
        }

        protected virtual string ComponentType
        {
            get;
        }
		      
        /// <summary>
        /// Detaches OnStyleValueChanged from each stored style and its sub-styles, so they no
        /// longer call back into this theme.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Style item in _styles)
                {
                    UnsubscribeOnStyleChanged(item);
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
