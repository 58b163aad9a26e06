/*
 * A stack of market check boxes, one per Market, docked top to bottom, with methods to read the
 * checked markets and to check all, none or a given set. Select matches by market code, walking
 * two lists that are both sorted by code. The read methods assume every child control is a
 * MarketCheckBox.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI
{
	public class MultiMarketSelectControl : UserControl
	{
		#region 初期化コード!!
		private System.ComponentModel.Container components = null;

		public MultiMarketSelectControl()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region いろいろ


		private void SetMarketListInternal(MarketCollection mks)
		{
			foreach (Market mk in mks)
			{
				MarketCheckBox chk = new MarketCheckBox(mk);

				// New boxes start checked.
				chk.Checked = true;
				chk.Dock = DockStyle.Top;
				chk.FlatStyle = FlatStyle.System;
				this.Controls.Add(chk);
				// Moving each new box to child index 0 docks it below the earlier ones, so boxes
				// appear top to bottom in collection order.
				this.Controls.SetChildIndex(chk, 0);
			}
		}

		private void ChangeCheckedState(Boolean checkedState)
		{
			foreach (Control ctl in this.Controls)
			{
				MarketCheckBox mkChk = ctl as MarketCheckBox;

				if (mkChk != null)
				{
					mkChk.Checked = checkedState;
				}
			}
		}

		private MarketCheckBox[] GetCheckBoxList()
		{
			MarketCheckBox[] chkBoxList = new MarketCheckBox[this.Controls.Count];

			// Copying into a MarketCheckBox array fails if any child is some other control type.
			this.Controls.CopyTo(chkBoxList, 0);

			return chkBoxList;
		}
		#endregion
		#region パブリックメソッド
		public void SetMarketList(jp.co.lordario.Stock.MarketCollection mks)
		{
			if (mks == null)
			{
				throw new System.ArgumentNullException("mks");
			}
			if (mks.Count == 0)
			{
				// An empty collection is rejected here, while Select treats one as a no-op.
				throw new System.ArgumentException("param is empty", "mks");
			}

			SetMarketListInternal(mks);
		}

		public MarketCollection GetSelectedMarkets()
		{
			MarketCollection res = new MarketCollection();
			MarketCheckBox[] chkList = GetCheckBoxList();

			foreach (MarketCheckBox chk in chkList)
			{
				if (chk.Checked)
				{
					res.Add(chk.Market);
				}
			}
			return res;
		}

		public void SelectAll()
		{
			ChangeCheckedState(true);
		}

		public void UnSelectAll()
		{
			ChangeCheckedState(false);
		}

		public void Select(MarketCollection mkc)
		{
			if (mkc == null)
			{
				throw new System.ArgumentNullException("mkc");
			}
			if (mkc.Count == 0)
			{
				return;
			}

			// いったんすべてをチェック解除
			this.UnSelectAll();

			// Sorts the caller's collection in place.
			mkc.SortByMarketCode();

			MarketCheckBox[] chkList = this.GetCheckBoxList();

			Array.Sort(chkList, new CompareCheckBoxByTag());


			int cnt = 0, chkIndex = 0;

			// The side with the smaller code advances, and equal codes check the box and advance
			// both. Example: wanted A, C against boxes A, B, C checks A, skips B and checks C; a
			// wanted code with no box is passed over.
			while (cnt < mkc.Count && chkIndex < chkList.Length)
			{
				int comp = mkc[cnt].MarketCode.CompareTo(chkList[chkIndex].Market.MarketCode);

				if (comp > 0)
				{
					chkIndex++;
				}
				else if (comp < 0)
				{
					cnt++;
				}
				else
				{
					chkList[chkIndex].Checked = true;
					cnt++;
					chkIndex++;
				}
			}
		}
		#endregion
		#region その他のアウトサイド
		/// <summary>
		/// Orders check boxes by their market code, using the same string comparison as the walk in
		/// Select.
		/// </summary>
		private class CompareCheckBoxByTag : IComparer
		{
			#region IComparer メンバ

			public int Compare(object x, object y)
			{
				Market a = ((MarketCheckBox)x).Market;
				Market b = ((MarketCheckBox)y).Market;

				return a.MarketCode.CompareTo(b.MarketCode);
			}
			#endregion
		}
		#endregion

		#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// MultiMarketSelectControl
			// 
			this.Name = "MultiMarketSelectControl";
			this.Size = new System.Drawing.Size(152, 120);
		}
		#endregion
	}
}
