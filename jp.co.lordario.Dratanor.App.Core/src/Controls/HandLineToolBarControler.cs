/*
 * Adds a hand-drawn-line toolbar to a container and removes it again, and routes the toolbar's
 * button clicks to a ManualLinePixtureBox. ShowToolBar creates the toolbar, grows the container by
 * the toolbar's height, docks it at the bottom and wires three click handlers: delete all lines,
 * delete one line, and pick a colour. HideToolBar reverses this by removing the toolbar, shrinking
 * the container by the same height and disposing the toolbar. The picture box is the shared state:
 * IsDrawable, the delete handlers, the colour handler and SelectedBrand_Changed all act on it
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario.Dratanor.Controls;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Dratanor.App.Core.Controls
{
    /// <summary>
    /// HandLielCOntrolを操作するクラス
    /// </summary>
    public class HandLineToolBarControler
    {

        #region フィールド

        /// <summary>
        /// 表示先のコンテナ
        /// </summary>
        private Control _container;

        /// <summary>
        /// コントロール
        /// </summary>
        HandLineControl _control;        

        /// <summary>
        /// 手書きラインを表示するコントロール
        /// </summary>
        ManualLinePixtureBox _pictureBox;

        #endregion

        #region 初期化
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pb">HandLineが引かれるコントロール</param>
        public HandLineToolBarControler(Control container, ManualLinePixtureBox pb)
        {

            // Neither argument is checked here, so a null container or picture box fails only when
            // it is first used.
            _container = container;
            _pictureBox = pb;           
        }

        #endregion

        #region メソッド
        /// <summary>
        /// 手書きラインツールバーを表示します。
        /// </summary>
        public void ShowToolBar()
        {
            // A new toolbar instance is built on every call, and the field then refers only to the
            // newest one.
            _control = new HandLineControl();

            // The container grows by the toolbar's height, so the bottom-docked toolbar gets new
            // space instead of taking it from the existing content. HideToolBar subtracts the same
            // height.
            _container.Height += this._control.Height;
            _control.Dock = DockStyle.Bottom;
            _container.Controls.Add(_control);
            // Index 0 puts the toolbar at the front of the container's z-order, which also sets
            // its place in the dock layout.
            _container.Controls.SetChildIndex(_control, 0);

            // The handlers are attached to this instance only. Disposing it in HideToolBar
            // releases them together with the control.
            _control.DeleteAllButtonClick +=
                new EventHandler(_control_DeleteAllButtonClick);
            _control.DeleteButtonClick +=
                new EventHandler(_control_DeleteButtonClick);
            _control.ColorSelectButtonClick +=
                new EventHandler(_control_ColorSelectButtonClick);
        }

        /// <summary>
        /// 手書きラインツールバーを非表示にします
        /// </summary>
        public void HideToolBar()
        {
            // This returns without effect if the toolbar was never shown or has already been
            // hidden.
            if (_control == null || _control.IsDisposed) return;
            
            _container.Controls.Remove(_control);
            // The toolbar's Height is still readable after Remove, so the container shrinks by the
            // amount that ShowToolBar added.
            _container.Height -= this._control.Height;
            _control.Dispose();
            _control = null;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// PictureBoxに手書きラインを描くかどうかを取得/設定します
        /// </summary>
        public bool IsDrawable 
        { 
            // This is a pass-through with no state of its own here: reading and writing both go
            // straight to the picture box.
            get { return _pictureBox.IsDrawable; }
            set { _pictureBox.IsDrawable = value; }
        }

        #endregion


        #region イベントハンドラ
        // すべての手書きラインを消すイベント
        private void _control_DeleteAllButtonClick(object sender, EventArgs e)
        {
            // Clears every line on the picture box.
            _pictureBox.DeleteLines();
        }

        // 指定された手書きラインを消すイベント
        private void _control_DeleteButtonClick(object sender, EventArgs e)
        {
            // Deletes a single line through the picture box's own DeleteLine.
            _pictureBox.DeleteLine();
        }

        /// <summary>
        /// 表示される銘柄が変更された時のイベントハンドラ
        /// </summary>
        public void SelectedBrand_Changed(object sender, Brand b)
        {
            // 手書きラインを消す
            _pictureBox.DeleteLines();
        }

        /// <summary>
        /// カラー選択ボタンがクリックされた時のイベントハンドラ
        /// </summary>
        private void _control_ColorSelectButtonClick(object sender, EventArgs e)
        {
            // The using block disposes the dialog after every outcome, including cancel.
            using (ColorDialog d = new ColorDialog())
            {
                // The toolbar owns the dialog, so the dialog is modal to it. On Cancel the colour
                // and the drawing stay unchanged.
                if (d.ShowDialog(this._control) == DialogResult.OK)
                {
                    // 線の色に選択された色を設定する
                    this._pictureBox.LineColor = d.Color;
                    // Redraws all lines once LineColor has been set, so the new colour shows
                    // without waiting for another paint.
                    this._pictureBox.DrawAllLines();
                }
            }
        }        
        #endregion
    }
}
