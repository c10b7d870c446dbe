using System.Drawing;
using C1.Framework;
using System.Drawing.Design;
using System.ComponentModel;

	namespace C1.Win.C1FlexGrid
	{
	/// <summary>
	/// Summary description for C1FlexGridGroupPanelStyles.
	/// </summary>
	public class GroupPanelStyles : BaseTheme
	{
		internal GroupPanelStyles(DefaultGridTheme provider) : base(provider)
		{

		}

		/// <summary>
		/// Constructor get instance of C1FlexGridGroupPanel Style object
		/// </summary>
		public GroupPanelStyles(GroupPanelStyles prototype) : base(prototype)
		{
			Initialize(prototype);
		}
		internal GroupPanelStyles(GroupPanelStyles prototype, DefaultGridTheme provider) : base(prototype, provider)
		{
			Initialize(prototype);
		}
		
		

		/// <summary>
		/// Gets or sets style contains display attributes that determine the appearance of 
		/// C1FlexGridGroupPanel control on the screen.
		/// </summary>		
		[
		C1Description("GroupPanelStyles.Common", "Gets or sets style contains display attributes that determine the appearance of C1FlexGridGroupPanel control on the screen."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public GroupPanelCommonStyle Common
		{
			get
			{
				// Each access wraps the stored style in a new object tied to this theme's
				// collection. Changes go to the stored style; the wrapper is not kept.
				return new GroupPanelCommonStyle(GetStyle("Common")) { Provider = this.Provider };
			}
			set
			{
				// The passed style's underlying object is stored under "Common". Its Hot and
				// Disabled sub-styles come along with it.
				SetStyle(value.FrameworkStyle, "Common");
			}
		}
		/// <summary>
		/// This method determines if we need to serialize the Common property.
		/// </summary>
		internal bool ShouldSerializeCommon()
		{
			return !this.Common.IsDefault;
		}

		/// <summary>
		/// This method resets the Common property.
		/// </summary>
		internal void ResetCommon()
		{
			this.Common.LoadFromDefault();
		}
		
		/// <summary>
		/// Gets or sets style contains display attributes that determine the appearance of 
		/// group element on the screen.
		/// </summary>		
		[
		C1Description("GroupPanelStyles.Group", "Gets or sets style contains display attributes that determine the appearance of group element on the screen."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public GroupStyle Group
		{
			get
			{
				return new GroupStyle(GetStyle("Group")) { Provider = this.Provider };
			}
			set
			{
				SetStyle(value.FrameworkStyle, "Group");
			}
		}
		/// <summary>
		/// This method determines if we need to serialize the Group property.
		/// </summary>
		internal bool ShouldSerializeGroup()
		{
			return !this.Group.IsDefault;
		}

		/// <summary>
		/// This method resets the Group property.
		/// </summary>
		internal void ResetGroup()
		{
			this.Group.LoadFromDefault();
		}
		
		
		/// <summary>
		/// Gets or sets style contains display attributes that determine the appearance of 
		/// ClearButton element on the screen.
		/// </summary>		
		[
		C1Description("GroupPanelStyles.ClearButton", "Gets or sets style contains display attributes that determine the appearance of ClearButton element on the screen."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public ClearButtonStyle ClearButton
		{
			get
			{
                return new ClearButtonStyle(GetStyle("ClearButton")) { Provider = this.Provider };
			}
			set
			{
				SetStyle(value.FrameworkStyle, "ClearButton");
			}
		}
		/// <summary>
		/// This method determines if we need to serialize the ClearButton property.
		/// </summary>
		internal bool ShouldSerializeClearButton()
		{
			return !this.ClearButton.IsDefault;
		}

		/// <summary>
		/// This method resets the ClearButton property.
		/// </summary>
		internal void ResetClearButton()
		{
			this.ClearButton.LoadFromDefault();
		}
		
		/// <summary>
		/// Change notifications are held off while the three styles are copied from the prototype,
		/// then a single GroupPanelStyles change is raised. If a copy throws, the flag stays false.
		/// </summary>
		private void Initialize(GroupPanelStyles prototype)
		{
			NotificationsEnabled = false;			
			this.Common.LoadFromStyle(prototype.Common.FrameworkStyle);
			this.Group.LoadFromStyle(prototype.Group.FrameworkStyle);
			this.ClearButton.LoadFromStyle(prototype.ClearButton.FrameworkStyle);
			

			NotificationsEnabled = true;
			OnPropertyChanged(this, new PropertyChangedEventArgs("GroupPanelStyles"));
		}

		/// <summary>
		/// Only the panel's Common font changes. Group and ClearButton keep their own settings.
		/// </summary>
		internal override void ApplyFont(Font font)
		{			
			Common.Font = font;			
		}

		internal override bool IsDefault
		{
			get
			{
				return (Common.IsDefault && Group.IsDefault && ClearButton.IsDefault);
			}
		}
		
		/// <summary>
		/// Resets theme.
		/// </summary>
		public override void Reset()
		{
			// Same pattern as Initialize: the three resets run without notifications, followed by
			// one change event.
			NotificationsEnabled = false;			
			Common.LoadFromDefault();
			Group.LoadFromDefault();
			ClearButton.LoadFromDefault();
			

			NotificationsEnabled = true;
			OnPropertyChanged(this, new PropertyChangedEventArgs("GroupPanelStyles"));
		}

		internal override void LoadFromSettings(StyleReader reader)
		{
			NotificationsEnabled = false;			
			Common.LoadFromSettings(reader);
			Group.LoadFromSettings(reader);
			ClearButton.LoadFromSettings(reader);
			


			NotificationsEnabled = true;
			OnPropertyChanged(this, new PropertyChangedEventArgs("GroupPanelStyles"));
		}
	}
}	
