/*
 * A 25-pixel toolbar with three buttons that re-raise their clicks as DeleteAllButtonClick,
 * DeleteButtonClick and ColorSelectButtonClick. The sender is this control, not the tool strip
 * item.
 */
using System;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Controls
{
	/// <summary>手書きラインのツールバー(全消去、選択消去、色選択)</summary>
	public class HandLineControl : UserControl
	{
		public event EventHandler DeleteAllButtonClick;
		public event EventHandler DeleteButtonClick;
		public event EventHandler ColorSelectButtonClick;

		public HandLineControl()
		{
			ToolStrip strip = new ToolStrip();
			strip.GripStyle = ToolStripGripStyle.Hidden;
			strip.Dock = DockStyle.Fill;
			// Each handler checks for subscribers first, so clicking with no listener attached
			// does nothing.
			strip.Items.Add("すべて消す", null, delegate(object sender, EventArgs e) { if (DeleteAllButtonClick != null) DeleteAllButtonClick(this, e); });
			strip.Items.Add("選択した線を消す", null, delegate(object sender, EventArgs e) { if (DeleteButtonClick != null) DeleteButtonClick(this, e); });
			strip.Items.Add("線の色...", null, delegate(object sender, EventArgs e) { if (ColorSelectButtonClick != null) ColorSelectButtonClick(this, e); });
			Controls.Add(strip);
			Height = 25;
		}
	}
}
