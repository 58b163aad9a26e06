/*
 * A top-level extraction menu item whose two entries hand work to the main chart dialog
 * controller's model. One entry shows the list of extracted brands and the other opens the
 * extraction dialog. The controller is supplied at construction and read through Controler on each
 * click.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using jp.co.lordario.Dratanor.App.Core.Forms;
using jp.co.lordario.Dratanor.Data.SqlServer;


namespace jp.co.lordario.Dratanor.App.Core.Menus
{
    public class ExtractedMenu : ToolStripMenuItem
    {
        private System.ComponentModel.Container components = null;
                
        private MainChartDialogControler _mainControler;
        
        public ExtractedMenu(MainChartDialogControler c)
            : base()
        {
            InitializeComponent();
            Text = "抽出(&E)";
            DropDownItems.Add("抽出銘柄一覧(&L)", null, ExtractedList_Click);
            DropDownItems.Add("銘柄抽出(&E)", null, Execute_Click);
            // Stored after the items are added; the handlers read it only when an item is clicked.
            _mainControler=c;
        }

        private MainChartDialogControler Controler
        {
            get { return _mainControler; }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

       
        private void ExtractedList_Click(object sender, EventArgs e)
        {
            try
            {
                // Failures are reported in a message box owned by the controller's view.
                Controler.Model.ShowExtractedBrandListView();
            }
            catch (Exception ex)
            {
                MessageBoxService.ShowErrorMessage(Controler.View, ex);
            }
        }

        private void Execute_Click(object sender, EventArgs e)
        {            
            Controler.Model.ShowExtractedExecuteDialog();
        }

       

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
       
    }
}
