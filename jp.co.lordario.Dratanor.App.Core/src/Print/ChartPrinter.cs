/*
 * Prints a control by drawing it into a bitmap, then drawing that bitmap on one landscape page of
 * the default printer, scaled to fit within the margins.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.App.Core.Print
{
	/// <summary>
	/// チャートを表示しているコントロールの見た目を、既定のプリンタで用紙一枚に(縦横比を保って)印刷する。
	/// </summary>
	public class ChartPrinter
	{
		private Bitmap _image;

		public ChartPrinter()
		{
		}

		/// <summary>コントロールを印刷する。プリンタがなければ例外になる。</summary>
		public void Print(Control control)
		{
			if (control == null) { throw new ArgumentNullException("control"); }
			// The bitmap field is set here for Doc_PrintPage and disposed when Print returns, so
			// the handler only works while doc.Print is running.
			using (_image = new Bitmap(control.Width, control.Height))
			using (PrintDocument doc = new PrintDocument())
			{
				control.DrawToBitmap(_image, new Rectangle(0, 0, control.Width, control.Height));
				doc.DocumentName = "チャート";
				doc.DefaultPageSettings.Landscape = true;
				doc.PrintPage += new PrintPageEventHandler(Doc_PrintPage);
				doc.Print();
			}
		}

		private void Doc_PrintPage(object sender, PrintPageEventArgs e)
		{
			Rectangle area = e.MarginBounds;
			// The smaller ratio keeps the aspect; for example, an 800x400 image in a 1000x700 area
			// scales by min(1.25, 1.75) = 1.25 and prints at 1000x500.
			float scale = Math.Min((float)area.Width / _image.Width, (float)area.Height / _image.Height);
			// The image is anchored at the top-left of the margins, not centered.
			e.Graphics.DrawImage(_image, area.Left, area.Top, _image.Width * scale, _image.Height * scale);
			// Exactly one page is printed.
			e.HasMorePages = false;
		}
	}
}
