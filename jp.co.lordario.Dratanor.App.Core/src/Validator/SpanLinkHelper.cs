/*
 * Turns a LinkLabel into a date span picker. Clicking the link opens SpanSelectDialog, and a
 * confirmed choice is stored as the span, written into the label text and announced through
 * AvalabeChanged. Until a span is set, Avalable is false and reading Span throws, so callers check
 * Avalable first.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.App.Core.Forms;
using jp.co.lordario.Dratanor.App.Core;
using jp.co.lordario;

namespace jp.co.lordario.Dratanor.App.Core.Validator
{
	/// <summary>
	/// リンクラベルに期間を設定するためのヘルパークラス
	/// </summary>
	public class SpanLinkHelper
	{
		private LinkLabel _lbl;
		private DateSpan _span;
		private bool _avalable;

		/// <summary>
		/// 期間が設定された時に発生するイベント
		/// </summary>
		public event EventHandler AvalabeChanged;


		/// <summary>
		/// SpanLinkHelper を構築する。
		/// </summary>
		public SpanLinkHelper(LinkLabel lbl)
		{
			if(lbl == null ){
				throw new ArgumentNullException("lbl");
			}
			_lbl = lbl;
			_lbl.Text = "期間を選択してください。";
			_lbl.LinkClicked += new LinkLabelLinkClickedEventHandler(_lbl_LinkClicked);
			_avalable = false;
		}

		/// <summary>
		/// カレンダーを表示して期間選択させる。
		/// </summary>
		private void ShowCalender(){
			try{
				// The dialog is pre-filled only when a span exists, because the Span getter throws
				// otherwise; errors from the dialog are shown in a message box instead of
				// propagating.
				using(SpanSelectDialog dlg = new SpanSelectDialog()){
					if(this.Avalable){
						dlg.SelectedSpan = this.Span;
					}
					if(dlg.ShowDialog(LinkLabel) == DialogResult.OK ){
						Span = dlg.SelectedSpan;
					}
				}
			}catch(Exception e){
				MessageBox.Show(LinkLabel,e.Message);
			}
		}

		/// <summary>
		/// 期間を取得または設定する。
		/// </summary>
		public DateSpan Span{
			get{
				if(! Avalable ){
					throw new InvalidOperationException("期間は設定されていません。");
				}
				return this._span;
			}
			// The event fires on every assignment, including one that sets the same span again. It
			// fires after _span is stored, so handlers that read Span see the new value.
			set{
				LinkLabel.Text = string.Format("{0} ～ {1}",value.Start.ToLongDateString(),value.End.ToLongDateString());
				_avalable = true;
				_span = value;
				if(AvalabeChanged != null ){
					AvalabeChanged(this,EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// 期間が設定されている場合は true
		/// </summary>
		public bool Avalable{
			get{
				return _avalable;
			}
		}

		/// <summary>
		/// リンクラベルを取得する。
		/// </summary>
		public LinkLabel LinkLabel{
			get{
				return _lbl;
			}
		}

		private void _lbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowCalender();
		}


	}
}
