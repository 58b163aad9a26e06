/*
 * A PictureBox that shows a chart drawn by a separate IDratanorChartBuilder into a cached bitmap.
 * The box implements the same interface and forwards each of those members to the builder, so
 * Builder must be set before they are used. Draw creates the bitmap and its Graphics at the
 * current size when needed, draws, raises ChartDrawed and refreshes. When AutoPaint is on,
 * OnResize discards the bitmap and redraws at the new size. Mouse handlers turn pixel positions
 * into a stock data index and a price, raise the chart mouse events and can feed a price tooltip.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using jp.co.lordario.Stock;
using jp.co.lordario.Stock.Analysis;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Stock.Chart;
using System.Runtime.CompilerServices;
using jp.co.lordario.Dratanor.Chart;

namespace jp.co.lordario.Dratanor.Controls
{
    /// <summary>
    /// 使用容易な字彩チャートクラス
    /// </summary>
    public class DratanorChartBox : System.Windows.Forms.PictureBox, IDratanorChartBuilder
    {
        /// <summary>
        /// マウスがチャート上にあり、移動している場合に発生します。
        /// </summary>
        public event MouseMoveOnChartEventHandler MouseMoveOnChart = null;

        /// <summary>
        /// マウスがチャート上にあり、ボタンが押された場合に発生します。
        /// </summary>
        public event MouseMoveOnChartEventHandler MouseDownOnChart = null;

        /// <summary>
        /// マウスがチャート上にあり、ボタンが離された場合に発生します。
        /// </summary>
        public event MouseMoveOnChartEventHandler MouseUpOnChart = null;

        /// <summary>
        /// チャートが書き換えられた場合に必ず発生します。
        /// </summary>
        public event EventHandler ChartDrawed = null;

        /// <summary>
        /// チャートの1サイクル（1日、1週、1ヶ月など）を作る途中のすべて情報を含んだビルダ
        /// </summary>
        private IDratanorChartBuilder _builder = null;

        /// <summary>
        /// ボックスサイズが変更された場合に自動的にチャートを描画し直すならtrue、そうでなければfalse。
        /// </summary>
        private bool _autoRePaint = false;

        /// <summary>
        /// リサイズ情報
        /// </summary>
        private EventArgs _resizeEventArgs = null;

        /// <summary>
        /// マウスの価格をポップアップする機能を実装したクラス
        /// </summary>
        private PriceToolTipControler _toolTipControler;

        /// <summary>
        /// チャート描画に使用するGraphicsオブジェクト
        /// </summary>
        protected Graphics _g = null;

        /// <summary>
        /// このクラスのインスタンスを初期化します。
        /// </summary>
        public DratanorChartBox() : base()
        {
            // The box starts disabled and is enabled once a builder is assigned or a non-null
            // chart size is set.
            this.Enabled = false;
            this.BackColor = Color.White;
            this.Cursor = System.Windows.Forms.Cursors.Cross;
        }

        /// <summary>
        /// ビルダを使用してチャートを作成します。
        /// </summary>
        public void Draw()
        {
            // Nothing is drawn until a builder with data is present; calling Draw earlier does
            // nothing.
            if (this._builder == null || this._builder.DratanorData == null)
            {
                return;
            }

            // The bitmap matches the control size at the moment it is created and is reused until
            // OnResize clears it. The Graphics is rebuilt only with a new bitmap, and the old one
            // is disposed first.
            if (this.Image == null)
            {
                this.Image = new Bitmap(this.Width, this.Height);

                if (this._g != null)
                {
                    this._g.Dispose();
                }

                this._g = Graphics.FromImage(this.Image);
            }

            try
            {
                // The chart size is reset to the current client area before every draw, so the
                // builder lays out against the box as it is now.
                this.ChartSize.Reset(this.ClientRectangle);
                this.Draw(this._g);
            }
            catch (Exception ex)
            {
                // A drawing failure is not rethrown: the exception text is painted in red over the
                // bitmap in the parent control's font.
                this._g.DrawString(ex.ToString(), this.Parent.Font, Brushes.Red, this.ClientRectangle);
            }
            finally
            {
                // Refresh runs whether drawing succeeded or failed, so the bitmap is always shown.
                this.Refresh();
            }
        }

        #region プロパティー

        /// <summary>
        /// 描画に使用するビルダを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public IDratanorChartBuilder Builder
        {
            get { return this._builder; }
            set
            {
                // Null is ignored, so once a builder is set, this property cannot clear it.
                if (value != null)
                {
                    this._builder = value;
                    this.Enabled = true;
                }
            }
        }

        /// <summary>
        /// サイズが変更された場合に自動的にチャートを描画するならtrue、そうでなければfalse。
        /// </summary>
        public bool AutoPaint
        {
            get
            {
                return _autoRePaint;
            }
            set
            {
                _autoRePaint = value;
            }
        }

        /// <summary>
        /// マウスがある箇所の解析対象期間の株価情報を取得します
        /// </summary>
        /// <param name="x">
        /// マウスのチャート上のX座標
        /// </param>
        /// <returns>
        /// マウスのX座標にある株価情報。チャートエリア外であった場合は
        /// 最も近い座標にあった株価情報を返却します。
        /// </returns>
        public IStockRecord GetStockRecordAtMousePoint(int x)
        {
            // Clamped to the range from 0 to DataEndIndex, as in CreateChartMouseEventArgs.
            int index = GetStockDataIndexOnMousePoint(x);

            if (index < 0)
            {
                index = 0;
            }
            else if (index > this.Span.DataEndIndex)
            {
                index = this.Span.DataEndIndex;
            }

            // No check is made for a missing builder or data, unlike CreateChartMouseEventArgs, so
            // both must be in place before this is called.
            return ((IAnalysisData)this.DratanorData).StockData[index];
        }

        /// <summary>
        /// マウスの指す金額に表示をもとに戻すために使用するツールチップ用文字列書式
        /// </summary>
        public string ToolTipTextFormat
        {
            get
            {
                return this._toolTipTextFormat;
            }
            set
            {
                // A null or empty format is ignored, and the previous format is kept.
                if (value != null && value.Length > 0)
                {
                    this._toolTipTextFormat = value;
                }
            }
        }

        /// <summary>
        /// 描画に使用する文字列書式
        /// </summary>
        private string _toolTipTextFormat = "###,###";

        #endregion

        #region IDratanorChartBuilderの実装

        /// <summary>
        /// 指定したGraphicsオブジェクトを使用して、チャートを描画します。
        /// </summary>
        /// <param name="g">描画に使用するGraphicsオブジェクト</param>
        public void Draw(Graphics g)
        {
            // ChartDrawed is raised here, so it fires both on the box's own Draw and on direct
            // calls through the builder interface, but not when the builder throws.
            this._builder.Draw(g);

            if (this.ChartDrawed != null)
            {
                this.ChartDrawed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// チャートのサイズを管理するオブジェクトを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public IDratanorChartSize ChartSize
        {
            get
            {
                // Forwarded straight to the builder, like the other interface members in this
                // region, so reading it before a builder is set throws NullReferenceException.
                return this._builder.ChartSize;
            }
            set
            {
                this._builder.ChartSize = value;
                // A null chart size disables the box, and a disabled control gets no mouse input
                // until a size is set again.
                this.Enabled = this._builder.ChartSize != null;
            }
        }

        /// <summary>
        /// チャートに表示する字彩データを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public IDratanorStockData DratanorData
        {
            get
            {
                return this._builder.DratanorData;
            }
            set
            {
                this._builder.DratanorData = value;
            }
        }

        /// <summary>
        /// チャートに表示する期間を管理するオブジェクトを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public ChartSpan Span
        {
            get
            {
                return this._builder.Span;
            }
            set
            {
                this._builder.Span = value;
            }
        }

        /// <summary>
        /// 1日あたりのピクセル数。
        /// </summary>
        [Browsable(false)]
        public float PixelPerDay
        {
            get
            {
                return this._builder.PixelPerDay;
            }
        }

        /// <summary>
        /// チャート上の色や線の太さなどを管理するオブジェクトを使用する
        /// </summary>
        [Browsable(false)]
        public DratanorChartConfig Config
        {
            get
            {
                return this._builder.Config;
            }
            set
            {
                this._builder.Config = value;
            }
        }

        #endregion

        #region IMouseItemの実装

        /// <summary>
        /// マウスの価格をポップアップするかどうかを示す値を取得または設定します
        /// </summary>
        public bool ToolTipVisible
        {
            get
            {
                // False while no controller has been created, so reading this property never
                // creates one.
                return (this._toolTipControler != null && this._toolTipControler.Active);
            }
            set
            {
                // The early return keeps an assignment of false from creating a controller only to
                // switch it off.
                if (this.ToolTipVisible == value)
                {
                    return;
                }

                // Goes through ToolTipControler, so the controller is created on first use.
                this.ToolTipControler.Active = value;
            }
        }

        /// <summary>
        /// 1ピクセル当たりの値。
        /// </summary>
        public double PricePerPixel
        {
            // The builder's value; GetStockPriceOnMousePoint uses it to turn pixel offsets into
            // price.
            get { return Builder.PricePerPixel; }
        }

        /// <summary>
        /// メインチャートオブジェクトを取得します。
        /// </summary>
        public StockChartBase MainChart
        {
            get { return Builder.MainChart; }
        }

        /// <summary>
        /// メインチャートオブジェクトを取得または設定します。
        /// </summary>
        public ChartType MainChartType
        {
            get { return Builder.MainChartType; }
            set { Builder.MainChartType = value; }
        }

        /// <summary>
        /// ツールチップを制御するツールチップコントローラを取得します。
        /// </summary>
        public PriceToolTipControler ToolTipControler
        {
            get
            {
                // Created on first access and parented to this box; later calls return the same
                // instance.
                if (this._toolTipControler == null)
                {
                    this._toolTipControler = new PriceToolTipControler();
                    this._toolTipControler.Parent = this;
                }

                return this._toolTipControler;
            }
        }

        /// <summary>
        /// <see cref="Control.OnMouseDown"/> メソッドを強制的に呼び出します。
        /// </summary>
        /// <param name="e">マウスイベント</param>
        /// <exception cref="System.ArgumentNullException">
        /// eにnullが指定された場合。
        /// </exception>
        public void PerformMouseDown(MouseEventArgs e)
        {
            // Runs the override below, so the chart event is raised just as for a real click.
            OnMouseDown(e);
        }

        /// <summary>
        /// <see cref="Control.OnMouseMove"/> メソッドを強制的に呼び出します。
        /// </summary>
        /// <param name="e">マウスイベントメソッド</param>
        /// <exception cref="System.ArgumentNullException">
        /// eにnullを指定しました。
        /// </exception>
        public void PerformMouseMove(MouseEventArgs e)
        {
            // Goes through the OnMouseMove override, including its designer check and tooltip
            // update.
            OnMouseMove(e);
        }

        /// <summary>
        /// <see cref="Control.OnMouseUp"/> メソッドを強制的に呼び出します。
        /// </summary>
        /// <param name="e">マウスイベント</param>
        /// <exception cref="System.ArgumentNullException">
        /// eにnullを指定しました。
        /// </exception>
        public void PerformMouseUp(MouseEventArgs e)
        {
            OnMouseUp(e);
        }
        #endregion

        /// <summary>
        /// <see cref="Control.OnResize"/> メッソドをオーバーライドします。
        /// </summary>
        /// <param name="e">サイズイベント(未使用)</param>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(_resizeEventArgs);
            _resizeEventArgs = null;

            // The rest is skipped in the designer, when AutoPaint is off, or when the box has zero
            // width or height; in those cases the old bitmap is kept.
            if (this.DesignMode)
            {
                return;
            }

            if (this.AutoPaint == false)
            {
                return;
            }

            if (Width == 0 || Height == 0)
            {
                return;
            }

            //サイズが変わったので、新しく生成し直させる
            if (this.Image != null)
            {
                ((System.IDisposable)(this.Image)).Dispose();
                // The old bitmap is disposed and cleared so the next Draw allocates one at the new
                // size.
                this.Image = null;

            }

            // Redraws at once at the new size.
            if (!this.DesignMode && this.AutoPaint)
            {
                this.Draw();
            }
        }

        /// <summary>
        /// <see cref="Control.OnMouseMove"/> メソッドをオーバーライドします。
        /// </summary>
        /// <param name="e">マウスイベント</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // In the designer, even the base MouseMove event is not raised.
            if (this.DesignMode == true)
            {
                return;
            }

            base.OnMouseMove(e);

            // With no subscriber and no tooltip, the coordinate conversion is not done at all.
            if (this.MouseMoveOnChart == null && this.ToolTipVisible == false)
            {
                return;
            }

            ChartMouseMoveEventArgs ev = CreateChartMouseEventArgs(e);

            // Null means there is no builder or data yet.
            if (ev == null)
            {
                return;
            }

            if (this.MouseMoveOnChart != null)
            {
                this.MouseMoveOnChart(this, ev);
            }

            // The tooltip shows the price at the pointer's height in ToolTipTextFormat. With the
            // default "###,###", 12345.6 shows as 12,346 and a price of 0 shows as an empty
            // string.
            if (this.ToolTipVisible)
            {
                (this.ToolTipControler).SetToolTip(ev.StockPrice.ToString(ToolTipTextFormat));
            }
        }

        /// <summary>
        /// <see cref="Control.OnMouseUp"/> メソッドをオーバーライドします。
        /// </summary>
        /// <param name="e">マウスイベント</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The base MouseUp event is raised first. The chart event follows only when it has a
            // handler and a builder with data exists.
            base.OnMouseUp(e);

            if (this.MouseUpOnChart == null)
            {
                return;
            }

            ChartMouseMoveEventArgs ev = CreateChartMouseEventArgs(e);

            if (ev == null)
            {
                return;
            }

            this.MouseUpOnChart(this, ev);
        }

        /// <summary>
        /// Control.OnMouseDown メソッドをオーバーライドします。
        /// </summary>
        /// <param name="e">マウスイベント</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Same order as OnMouseUp: the base MouseDown event first, then the chart event if it
            // has a handler and data exists.
            base.OnMouseDown(e);

            if (this.MouseDownOnChart == null)
            {
                return;
            }

            ChartMouseMoveEventArgs ev = CreateChartMouseEventArgs(e);

            if (ev == null)
            {
                return;
            }

            this.MouseDownOnChart(this, ev);
        }

        /// <summary>
        /// 各マウスイベントの発生で共通で使用する チャートマウスイベント引数を作成します。
        /// </summary>
        /// <param name="e">オブジェクトがマウスのボタンで操作されたことを伝えるオブジェクト</param>
        /// <returns>作成したチャートマウスイベント引数</returns>
        private ChartMouseMoveEventArgs CreateChartMouseEventArgs(MouseEventArgs e)
        {
            if (this._builder == null || this._builder.DratanorData == null)
            {
                return null;
            }

            // The index is clamped to the range 0 to DataEndIndex before it goes into the event.
            int index = GetStockDataIndexOnMousePoint(e.X);

            if (index < 0)
            {
                index = 0;
            }
            else if (index > this.Span.DataEndIndex)
            {
                index = this.Span.DataEndIndex;
            }

            // The event carries the data, the clamped index, the price at the pointer's height and
            // the original mouse arguments.
            ChartMouseMoveEventArgs ev = new ChartMouseMoveEventArgs(
                this.DratanorData,
                index, 
                GetStockPriceOnMousePoint(e.Y), 
                e);
            return ev;
        }

        /// <summary>
        /// マウスのx座標がある箇所の株データのインデックスを取得します。
        /// </summary>
        /// <param name="x">マウスのX座標</param>
        /// <returns>
        /// 解析情報のインデックス </returns>
        private int GetStockDataIndexOnMousePoint(int x)
        {
            // Left of the plot gives the first visible index and right of it the last. Inside, the
            // offset is divided by pixels per day and truncated, e.g. Left 50, PixelPerDay 4,
            // DataStartIndex 100 and x 63 give 100 + (int)(13 / 4) = 103.
            if (x < this.ChartSize.MainChartRect.Left)
            {
                return this.Span.DataStartIndex;
            }
            else if (x > this.ChartSize.MainChartRect.Right)
            {
                return this.Span.DataEndIndex;
            }
            else
            {
                return this.Span.DataStartIndex + (int)((x - this.ChartSize.MainChartRect.Left) / this.Builder.PixelPerDay);
            }

        }

        /// <summary>
        /// 指定したY座標にあるチャート上の価格を返却します。
        /// </summary>
        /// <param name="y">Y座標</param>
        /// <returns>チャート描画エリア外であった場合は最も近い箇所の座標にあった価格を返却します。</returns>
        public double GetStockPriceOnMousePoint(int y)
        {
            // Price falls linearly down from the top edge. At or above Top it is the range's High,
            // at or below Bottom its Low, otherwise High less PricePerPixel per pixel, e.g. High
            // 1000, PricePerPixel 2.5, Top 10 and y 50 give 1000 - 2.5 * 40 = 900.
            if (y <= this.ChartSize.MainChartRect.Top)
            {
                //チャートの一番上だった場合
                return this.MainChart.ChartPriceRange.High;
            }
            else if (y >= this.ChartSize.MainChartRect.Bottom)
            {
                //チャートの一番下だった場合
                return this.MainChart.ChartPriceRange.Low;
            }
            else
            {
                //一般的な値
                return this.MainChart.ChartPriceRange.High - (this.PricePerPixel * (y - this.ChartSize.MainChartRect.Top));
            }
        }

        /// <summary>
        /// 指定した日付にある株情報の描画位置（長方形の左端）を返却します。
        /// </summary>
        /// <param name="date">チャート上で探す株情報の日付</param>
        /// <returns>指定した日付にある株情報の矩形の位置</returns>
        public float GetXFromDate(DateTime date)
        {
            // The date is looked up in the full stock data, then offset from the first visible
            // index, e.g. index 110, DataStartIndex 100, PixelPerDay 4 and Left 50 give 50 + 4 *
            // 10 = 90.
            int index = ((IAnalysisData)this.DratanorData).StockData.IndexOf(date);

            // Uses the main chart's own client rectangle and PixelPerDay, not ChartSize and the
            // builder's value that the mouse conversion uses.
            return ((ChartBase)this.MainChart).ClientRect.Left + (this.MainChart.PixelPerDay * (index - this.Span.DataStartIndex));
        }

        /// <summary>
        /// 指定した価格（高値）の描画位置を返却します。
        /// </summary>
        public float GetYFromPrice(double price)
        {
            // Measured down from the range's High, e.g. High 1000, price 900, PixelPerPrice 0.4
            // and Top 10 give 10 + 100 * 0.4 = 50.
            double priceDiff = this.MainChart.ChartPriceRange.High - price;
            return (float)(((ChartBase)this.MainChart).ClientRect.Top + (priceDiff * (this.MainChart.PixelPerPrice)));
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // Detaches itself on its first call, so each subscription runs at most once.
            Application.Idle -= new EventHandler(Application_Idle);
        }
    }
}
