namespace C1.Win.C1FlexGrid.Design
{
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using System.Drawing.Design;

    /// <summary>
    /// Adds the smart-tag action list for the panel in the designer.
    /// </summary>
    internal class GroupPanelDesigner : C1BaseDesigner
    {
        private DesignerActionListCollection _lists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built lazily once and reused on every later call.
                if (_lists == null)
                {
                    _lists = new DesignerActionListCollection();
                    _lists.Add(new GroupPanelListBase(this));
                }

                return _lists;
            }
        }		
	}
}
