/*
 * A context menu that offers three index chart types and reports the choice as a
 * DratanorIndexChartType value. Every item built here has RadioCheck set, so a click checks only
 * the clicked item. The non-radio branches combine checked items with a bitwise OR.
 * SelectedMenuChanged is raised after each handled click, with the clicked item as sender.
 */
using System;
using System.Windows.Forms;

using jp.co.lordario.Dratanor.Chart;

namespace jp.co.lordario.Dratanor.Controls
{
    public class DratanorIndexChartSelectMenu : ContextMenu
    {
        public event EventHandler SelectedMenuChanged;

        public DratanorIndexChartSelectMenu()
        {
            // In design mode no items are added.
            if (base.DesignMode)
                return;

            this.Init();
        }

        private void Init()
        {            
            this.MenuItems.Add(new IndexChartMenuItem(DratanorIndexChartType.MUpDown, new EventHandler(this.MenuItemClick)));
            this.MenuItems.Add(new IndexChartMenuItem(DratanorIndexChartType.LmDeviation, new EventHandler(this.MenuItemClick)));
            
            IndexChartMenuItem mi3 = new IndexChartMenuItem(DratanorIndexChartType.SmActive, new EventHandler(this.MenuItemClick));
            this.MenuItems.Add(mi3);

            // The first item, MUpDown, starts checked, so SelectedChart has a value before any
            // click.
            this.MenuItems[0].Checked = true;
        }

        private void MenuItemClick(object sender, EventArgs e)
        {
            IndexChartMenuItem mi = sender as IndexChartMenuItem;

            if (sender == null)
                return;

            if (mi.RadioCheck)
            {
                // Radio item: the clicked item becomes checked and every other item becomes
                // unchecked.
                foreach (MenuItem m in this.MenuItems)
                {
                    m.Checked = mi == m;
                }
            }
            else
            {
                // Non-radio item: all radio items are cleared and the clicked item toggles. Other
                // non-radio items keep their state.
                foreach (MenuItem m in this.MenuItems)
                {
                    if (m.RadioCheck)
                    {
                        m.Checked = false;
                    }
                    else if (m == mi)
                    {
                        m.Checked = !m.Checked;
                    }
                }
            }

            if (SelectedMenuChanged != null)
                SelectedMenuChanged(sender, e);
        }

        [System.ComponentModel.Browsable(false)]
        public DratanorIndexChartType SelectedChart
        {
            get
            {
                // The first checked radio item wins at once. Otherwise the types of the checked
                // non-radio items are ORed together. If nothing is checked, the getter itself
                // checks the first item and returns its type, so reading the property can change
                // the menu.
                DratanorIndexChartType res = 0;

                foreach (IndexChartMenuItem m in this.MenuItems)
                {
                    if (m.Checked)
                    {
                        if (m.RadioCheck)
                        {
                            return m.ChartType;
                        }
                        else
                        {
                            res |= m.ChartType;
                        }
                    }
                }

                if ((int)res > 0)
                    return res;

                MenuItems[0].Checked = true;
                return ((IndexChartMenuItem)MenuItems[0]).ChartType;
            }
            set
            {
                foreach (IndexChartMenuItem m in this.MenuItems)
                {
                    // Checks every item whose type shares a bit with value, so several items can
                    // become checked. The getter then returns the first checked radio item in menu
                    // order.
                    m.Checked = ((m.ChartType & value) > 0);
                }
            }
        }

        private class IndexChartMenuItem : MenuItem
        {
            private DratanorIndexChartType _type;

            public IndexChartMenuItem(DratanorIndexChartType chartType, EventHandler clickEvent)
            {
                RadioCheck = true;
                base.Click += new EventHandler(clickEvent);
                _type = chartType;

                // The text comes from the first flag that matches, tested in the order MUpDown,
                // SmActive, LmDeviation. A type with none of these flags gets a placeholder text
                // and a disabled item.
                if ((chartType & DratanorIndexChartType.MUpDown) > 0)
                {
                    this.Text = "M騰落度数(&R)";
                    return;
                }

                if ((chartType & DratanorIndexChartType.SmActive) > 0)
                {
                    this.Text = "S,M活性度(&B)";
                    return;
                }

                if ((chartType & DratanorIndexChartType.LmDeviation) > 0)
                {
                    this.Text = "M,L乖離度数(&D)";
                    return;
                }

                this.Text = "不明な指標タイプ";
                this.Enabled = false;
            }

            [System.ComponentModel.Browsable(false)]
            public DratanorIndexChartType ChartType
            {
                get { return _type; }
            }
        }

    }
}
