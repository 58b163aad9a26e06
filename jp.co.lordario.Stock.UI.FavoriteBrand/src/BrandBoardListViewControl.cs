/*
 * A user control that fills its area with a details-view ListView holding eight columns: brand,
 * date/time, open, high, low, close, volume and change. It exposes that list and two methods that
 * append brand rows to it. The designer code adds one sample row so the layout shows something in
 * the designer, and the constructor removes it again so callers start from an empty list.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
	/// <summary>
	/// BrandBoardListViewControl の概要の説明です。
	/// </summary>
	public class BrandBoardListViewControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colDateTime;
		private System.Windows.Forms.ColumnHeader colOpen;
		private System.Windows.Forms.ColumnHeader colHigh;
		private System.Windows.Forms.ColumnHeader colLow;
		private System.Windows.Forms.ColumnHeader colClose;
		private System.Windows.Forms.ColumnHeader colVolume;
		private System.Windows.Forms.ColumnHeader colChange;
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BrandBoardListViewControl()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
			// Removes the sample row that InitializeComponent adds, so only rows passed to Add or
			// AddRange appear at run time.
			if( !DesignMode )
			{
				ListView.Items.Clear();
			}
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Returns the inner ListView itself, so callers can attach events such as DoubleClick to
		/// it and read its selection.
		/// </summary>
		public ListView ListView
		{
			get
			{
				return listView1;
			}
		}

		/// <summary>
		/// Accepts only BrandListViewItem, which lets code reading the selection cast rows back to
		/// BrandListViewItem to get their Brand.
		/// </summary>
		public void Add( BrandListViewItem item )
		{
			ListView.Items.Add( item );
		}

		public void AddRange( BrandListViewItem[] items )
		{
			ListView.Items.AddRange( items );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.ListViewItem item1 = new System.Windows.Forms.ListViewItem(new string[] {
																											"9999 ライブドア",
																											"2005/6/15 13:30",
																											"1,000",
																											"1,000",
																											"1,000",
																											"1,000",
																											"100,00,000",
																											"+30"}, -1);
			this.listView1 = new System.Windows.Forms.ListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colDateTime = new System.Windows.Forms.ColumnHeader();
			this.colOpen = new System.Windows.Forms.ColumnHeader();
			this.colHigh = new System.Windows.Forms.ColumnHeader();
			this.colLow = new System.Windows.Forms.ColumnHeader();
			this.colClose = new System.Windows.Forms.ColumnHeader();
			this.colVolume = new System.Windows.Forms.ColumnHeader();
			this.colChange = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.colName,
																						this.colDateTime,
																						this.colOpen,
																						this.colHigh,
																						this.colLow,
																						this.colClose,
																						this.colVolume,
																						this.colChange});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
																					  item1});
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(680, 208);
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// colName
			// 
			this.colName.Text = "銘柄";
			this.colName.Width = 110;
			// 
			// colDateTime
			// 
			this.colDateTime.Text = "日時";
			this.colDateTime.Width = 68;
			// 
			// colOpen
			// 
			this.colOpen.Text = "始値";
			this.colOpen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colOpen.Width = 80;
			// 
			// colHigh
			// 
			this.colHigh.Text = "高値";
			this.colHigh.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colHigh.Width = 80;
			// 
			// colLow
			// 
			this.colLow.Text = "安値";
			this.colLow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colLow.Width = 80;
			// 
			// colClose
			// 
			this.colClose.Text = "終値";
			this.colClose.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colClose.Width = 80;
			// 
			// colVolume
			// 
			this.colVolume.Text = "出来高";
			this.colVolume.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colVolume.Width = 80;
			// 
			// colChange
			// 
			this.colChange.Text = "前日比";
			this.colChange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colChange.Width = 80;
			// 
			// BrandBoardListViewControl
			// 
			this.Controls.Add(this.listView1);
			this.Name = "BrandBoardListViewControl";
			this.Size = new System.Drawing.Size(680, 208);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
