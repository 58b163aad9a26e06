using System.ComponentModel;
using System.Windows.Forms;
using jp.co.lordario.Stock.Chart;

namespace jp.co.lordario.Stock.UI
{
	/// <summary>
	/// チャート線の設定コントロールの基本クラスです。
	/// </summary>
	public class ChartLineSettingControlBase : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ColorDialog _colorDlg;

		public ChartLineSettingControlBase()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Hook for subclasses, called after a new dialog is assigned.
		/// </summary>
		protected virtual void OnColorDialogChanged()
		{

		}
		
		/// <summary>
		/// 色選択ダイアログを取得または設定します。
		/// </summary>
		public ColorDialog ColorDialog
		{
			get
			{
				return _colorDlg;
			}
			set
			{
				// Null is ignored, so once a dialog is set the property never becomes null again;
				// before the first set it is null.
				if(value == null)
				{
					return;
				}

				_colorDlg = value;
				
				OnColorDialogChanged();
			}
		}

		/// <summary>
		/// Hook for subclasses to write edited values back into their config; the base does
		/// nothing.
		/// </summary>
		public virtual void UpdateConfigValue()
		{
		}
	}
}
