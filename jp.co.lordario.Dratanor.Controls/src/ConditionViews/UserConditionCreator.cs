/*
 * Keeps the parent form given at construction and offers CreateNewAnalyzer for an analyzer
 * collection. CreateNewAnalyzer rejects a null collection with ArgumentNullException and otherwise
 * returns null.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Controls.Dialogs;


namespace jp.co.lordario.Dratanor.Controls.ConditionViews {
	public class UserConditionCreator {
		private Form _form;
		public UserConditionCreator(Form parentForm) {
			if(parentForm == null) {
				throw new ArgumentNullException("parentForm");
			}
			_form = parentForm;
		}

		private string CreateNewName(DratanorAnalyzerCollection analyzers,
										DratanorAnalyzerItem newAnalyzer) {
			return null;
		}

		private DratanorAnalyzerItem CopyNewAnalyzer(DratanorAnalyzerItem src) {
			return null;
		}

		public DratanorAnalyzerItem CreateNewAnalyzer(DratanorAnalyzerCollection analyzers) {
			if(analyzers == null) {
				throw new ArgumentNullException("analyzers");
			}
			return null;
		}
	}
}
