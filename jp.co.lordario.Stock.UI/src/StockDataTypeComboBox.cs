/*
 * Drop-down list combo box with the day, week and month StockDataType values, bound as a data
 * source once the control is created. SelectedDataType reads and sets the selection as a
 * StockDataType.
 */
using System;
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI
{
    public class StockDataTypeComboBox : ComboBox
    {
        public StockDataTypeComboBox()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // A list that a caller bound before keeps its items and selection.
            if (this.DataSource == null)
            {
                InitList();
            }
        }

        private void InitList()
        {
            // In the designer the list stays empty.
            if (!this.DesignMode)
            {
                this.DataSource = new StockDataType[] { StockDataType.Day, StockDataType.Week, StockDataType.Month};
            }
        }

        public StockDataType SelectedDataType
        {
            // Returns null when nothing is selected.
            get { return this.SelectedItem as StockDataType; }
            set
            {
                if (value == null)
                {
                    return;
                }

                // Before the list is bound, or for a value not in it, IndexOf gives -1 and the
                // selection stays as it is.
                int i = this.Items.IndexOf(value);

                if (i > -1)
                {
                    this.SelectedIndex = i;
                }
            }
        }
    }
}
