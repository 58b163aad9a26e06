using System;
using System.Drawing;


namespace jp.co.lordario.Stock.Chart
{
    /// <summary>
    /// チャート表示/印刷に必要な機能を定義します。
    /// </summary>
    public interface IChart
    {
        /// <summary>
        /// チャートを描画します。
        /// </summary>
        /// <param name="g">描画を行うグラフィクスオブジェクトを指定します。</param>
        void Draw(Graphics g);

        /// <summary>
        /// コントロールの上に描画されたチャートを消去します。
        /// </summary>
        /// <remarks>通常、画面とチャートサイズはリンクしている為、使用しません。</remarks>
        /// <param name="g">消去するグラフィクスオブジェクトを指定します。</param>
        /// <param name="color">描画色を取得/設定します。</param>
        void Clear(Graphics g, Color color);

        /// <summary>
        /// 描画可能かどうかを取得/設定します。
        /// </summary>
        /// <remarks>プロパティがfalseの場合、Draw、Printされません。プロパティがfalseの時に画面などが更新された場合、Clearメソッドは実行されません。</remarks>
        Boolean Visible { get; set; }
    }
}
