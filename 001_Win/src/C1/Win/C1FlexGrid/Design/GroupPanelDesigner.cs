using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.C1FlexGrid.Design;

namespace C1.Win.C1FlexGrid.Design
{
    /// <summary>
	/// Provides the design-time user interface for the <see cref="C1FlexGridGroupPanel"/> control.
	/// </summary>
	public class GroupPanelDesigner : ControlDesigner
	{
		private DesignerActionListCollection _actionLists;
		private C1FlexGridGroupPanel _groupPanel;

		/// <summary>
		/// Gets the design-time action list for <see cref="C1FlexGridGroupPanel" />.
		/// </summary>
		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// The list is built once on first access and reused afterwards.
				if (_actionLists == null)
				{
					_actionLists = new DesignerActionListCollection();

					_actionLists.Add(new GroupPanelDesignerActionList(this));
				}
				return _actionLists;
			}
		}

		/// <summary>
		/// Initializes the designer with the specified <see cref="IComponent"/>.
		/// </summary>
		/// <param name="component">The <see cref="IComponent"/> to associate with the designer.</param>
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

			_groupPanel = component as C1FlexGridGroupPanel;
			if (_groupPanel != null)
			{
				// The About verb is added only when the component is a C1FlexGridGroupPanel.
				Verbs.Add(new DesignerVerb(GroupPanelDesignStrings.AboutGroupPanel, new EventHandler(ShowAboutBox)));
			}
		}

		/// <summary>
		/// Sets the default values for the component.
		/// </summary>
		/// <param name="defaultValues">The default values for the component.</param>
		public override void InitializeNewComponent(IDictionary defaultValues)
		{
            C1FlexGridGroupPanel control = Control as C1FlexGridGroupPanel;

            // Text updates stay suppressed while the base sets default values, and are re-enabled
            // afterwards.
            control.SuppressTextUpdates = true;
			base.InitializeNewComponent(defaultValues);

            control.SuppressTextUpdates = false;
        }

		private void ShowAboutBox(object sender, EventArgs e)
		{
			if (_groupPanel != null)
				_groupPanel.ShowAboutBox();
			
		}

	}
}
namespace C1.Win.C1FlexGrid.Design
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;

	internal class GroupPanelDesignerActionList : DesignerActionList
	{
		#region Ctor

		public GroupPanelDesignerActionList(GroupPanelDesigner owner)
			: base(owner.Control)
		{
			_groupPanel = Component as C1FlexGridGroupPanel;

		}
		#endregion Ctor

		#region DesignerActionList

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			if (_actions == null)
			{
				_actions = new DesignerActionItemCollection();

				// "ShowAboutBox" is looked up by name as the private method below, so renaming
				// that method breaks this action item.
				_actions.Add(
					new DesignerActionMethodItem(
					this,
					"ShowAboutBox",
					GroupPanelDesignStrings.AboutGroupPanel,
					"Information"));

			}

			return _actions;
		}

		#endregion DesignerActionList

		#region Private implementation

		private void ShowAboutBox()
		{
			if (_groupPanel != null)
				_groupPanel.ShowAboutBox();

		}

		#endregion Private implementation

		#region Fields

		DesignerActionItemCollection _actions;
		private C1FlexGridGroupPanel _groupPanel;

		#endregion Fields
	}
}
