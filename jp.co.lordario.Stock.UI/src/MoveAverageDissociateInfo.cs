/*
 * A variant of the moving-average panel that shows how far price stands from each average, as a
 * signed percentage, instead of the average's value. It reuses the base layout, colors and
 * per-line suffix, and changes only the title, the value text and the label format.
 */
using System.Drawing;
using jp.co.lordario.Stock.Analysis;

namespace jp.co.lordario.Stock.UI
{
	/// <summary>
	/// 現在選択されている株価移動平均乖離率のデータを表示するコントロールです。
	/// </summary>
	public class MoveAverageDissociateInfo : MoveAverageInfo
	{
		public MoveAverageDissociateInfo()
		{
			
		}

		protected override void InitDefaultFields()
		{
			base.InitDefaultFields ();
			
			this.Title = "株価移動平均乖離率";
		}

		protected override void Draw(Graphics g, SolidBrush b, int dataIndex)
		{
			for(int i = 0; i < this.Aves.Count ; i++)
			{
				// The format gives a sign and two decimals, e.g. 0.0123 becomes +1.23% and a value
				// of zero becomes 0.00%.
				string val = Aves[i].GetDissociation(dataIndex).ToString("+0.00%;-0.00%;0.00%"); 

				b.Color = Aves[i].Config.LineColor;
				g.DrawString(val, DetailFont, b, _varRectList[i], VarTextFormat);
			}
		}

		/// <summary>
		/// 項目名を返す書式を返します。
		/// </summary>
		/// <returns></returns>
		protected override string GetFixedTextFormat()
		{
			// With Day 25 on daily data, this gives the label 25日乖離.
			return "{0}{1}乖離";
		}

	}
}
