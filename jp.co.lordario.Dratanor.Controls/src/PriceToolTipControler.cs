/*
 * Wraps one ToolTip and attaches text to whichever control is currently in Parent. Parent has to
 * be set before SetToolTip is called. Active switches the tooltip display on or off.
 */
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.Controls
{
    //現在は Chartboxの上にControlを配置したとき
    //ToolTip,ContextMenuが動作しない。
    //よって、ラッパクラスを作って対処する

    public class PriceToolTipControler
    {
        private ToolTip _tooltip;
        private Control _parent;

        public PriceToolTipControler()
        {
            _tooltip = new ToolTip();
        }

        /// <summary>
        /// 親コントロールを取得または設定します
        /// </summary>
        public Control Parent
        {
            get { return this._parent; }
            set { this._parent = value; }
        }

        /// <summary>
        /// ToolTipを取得します
        /// </summary>
        private ToolTip ToolTip
        {
            get { return this._tooltip; }
        }

        /// <summary>
        /// ToolTipを設定します
        /// </summary>
        /// <param name="s">テキスト</param>
        public void SetToolTip(string s)
        {
            // Replaces any text previously set for the current Parent.
            this.ToolTip.SetToolTip(this.Parent, s);
        }

        /// <summary>
        /// ToolTipの開始、停止を取得または設定します
        /// </summary>
        public bool Active
        {
            get { return this.ToolTip.Active; }
            set { this.ToolTip.Active = value; }
        }
    }
}
