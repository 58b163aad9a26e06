/*
 * A modal dialog listing markets in a drop-down-only combo box. The caller sets MarketDictionary
 * to fill it, shows the dialog, and reads SelectedMarket after OK.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.UI;

namespace jp.co.lordario.Dratanor.App.Core.Forms
{
	/// <summary>銘柄一覧を表示する市場を選ぶダイアログ</summary>
	public class MarketSelectDialog : Form
	{
		private MarketComboBox _marketList;

		public MarketSelectDialog()
		{
			Label label = new Label();
			label.Text = "市場を選択してください。";
			label.SetBounds(12, 12, 260, 18);
			_marketList = new MarketComboBox();
			// DropDownList stops free typing, so the selection can only be one of the listed
			// markets or none.
			_marketList.DropDownStyle = ComboBoxStyle.DropDownList;
			_marketList.SetBounds(12, 36, 260, 20);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(116, 72, 75, 23);
			Button cancel = new Button();
			cancel.Text = "キャンセル";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(197, 72, 75, 23);

			Controls.AddRange(new Control[] { label, _marketList, ok, cancel });
			// Enter confirms and Esc cancels, matching the two buttons' DialogResult values.
			AcceptButton = ok;
			CancelButton = cancel;
			Text = "市場選択";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(284, 107);
		}

		/// <summary>選択肢にする市場の一覧</summary>
		public IMarketDictionary MarketDictionary
		{
			// Set-only: the list cannot be read back through this dialog.
			set
			{
				_marketList.MarketDictionary = value;
				// The first market is preselected, so OK returns a market straight away. An empty
				// dictionary leaves nothing selected.
				if (_marketList.Items.Count > 0) { _marketList.SelectedIndex = 0; }
			}
		}

		/// <summary>選択された市場</summary>
		public Market SelectedMarket
		{
			get { return _marketList.SelectedMarket; }
		}
	}
}
