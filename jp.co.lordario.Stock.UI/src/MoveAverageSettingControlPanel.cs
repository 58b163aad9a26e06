/*
 * Lays out one MoveAverageSettingControl for each config in ConfigList, stacked top to bottom, and
 * passes each one the panel's DataType and shared ColorDialog. Setting ConfigList rebuilds the
 * children. Setting DataType pushes the new value to every existing child.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Stock.UI
{
    public class MoveAverageSettingControlPanel : ChartLineSettingControlPanelBase
    {
        private List<MoveAverageChartConfig> _configList;

        private StockDataType _dataType;

        public MoveAverageSettingControlPanel()
        {
            this._dataType = StockDataType.Day;
            this.BorderStyle = BorderStyle.Fixed3D;
        }

        #region プライベートメソッド

        /// <summary>
        /// A null or empty list leaves the current children in place.
        /// </summary>
        private void AddConfigControls()
        {
            if (this.ConfigList == null || this.ConfigList.Count==0)
            {
                return;
            }

            this.Controls.Clear();

            this.SuspendLayout();

            for (int i = 0; i < this.ConfigList.Count; i++)
            {
                // ColorDialog is read only here, so a dialog set after this point does not reach
                // existing children.
                MoveAverageSettingControl control = new MoveAverageSettingControl(this.ConfigList[i], this.DataType);
                control.ColorDialog = this.ColorDialog;
                this.Controls.Add(control);
                // Rows stack at the control's height, e.g. with margin 4 and height 30, row 2 sits
                // at y = 64.
                control.Location = new Point(this.ControlMargin, this.ControlMargin + control.Height * i);
            }

            this.ResumeLayout();
        }

        private void DataTypeChanged()
        {
            // The foreach cast expects every child to be a MoveAverageSettingControl, as
            // AddConfigControls creates them; a child of another type makes it throw.
            foreach (MoveAverageSettingControl control in this.Controls)
            {
                control.DataType = this.DataType;
            }
        }
        #endregion
        #region パブリックプロパティ

        public List<MoveAverageChartConfig> ConfigList
        {
            get { return this._configList; }
            set
            {
                if (value == null)
                {
                    return;
                }

                this._configList = value;
                this.AddConfigControls();
            }
        }

        public StockDataType DataType
        {
            get { return this._dataType; }
            set
            {
                this._dataType = value;
                this.DataTypeChanged();
            }
        }
        #endregion
    }
}
