/*
 * Turns a DratanorAnalyzerItem's analysis settings into an indented XML document, either returned
 * as a string or saved to a file. Both public Write overloads create an XmlTextWriter and pass it
 * to the private Write. That method writes the declaration and the AnalysisCondition root, then
 * the normal analyzer's unqualified block, then the full condition set of the index analyzer, then
 * that of the normal analyzer. WriteXml walks one condition set through nine per-signal writers in
 * a fixed order. Each of those opens its own element, fills Pre, Main and Unqualified sub-elements
 * through small attribute helpers, and closes what it opened. The writer is the only shared state,
 * so every Start call must be matched by an End call in the same method, or later siblings end up
 * nested inside the wrong parent.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;


using jp.co.lordario.Dratanor.Analysis;
namespace jp.co.lordario.Dratanor.Config{
	/// <summary>
	/// Has no fields. Every public Write call builds and closes its own XmlTextWriter, so nothing
	/// carries over from one call to the next.
	/// </summary>
	public class DratanorAnalysisConditionXmlWriter
	{
		/// <summary>
		/// Nothing to initialise, because the class keeps no state.
		/// </summary>
		public DratanorAnalysisConditionXmlWriter() {
		}
		/// <summary>
		/// Writes one analyzer's whole condition set as nine sibling elements, always in this
		/// order: sudden-rise buy, defect buy, active buy, reverse buy, sudden-fall sell, reverse
		/// sell, defect sell, then the two balance-buy variants. Every writer gets the same
		/// con.Mode, so all nine elements of one set carry the same AnalysisMode attribute.
		/// Changing this order changes the element order in the output.
		/// </summary>
		private void WriteXml(XmlTextWriter w, DratanorAnalysisCondition con) {
            // Each call leaves the writer at the same nesting depth it found it at. That is why
            // the next call's element becomes a sibling rather than a child.
            WriteSuddenRiseBuy(w, con.SuddenRiseBuy, con.Mode);
            WriteDefectBuy(w, con.DefectBuy, con.Mode);
            WriteActiveBuy(w, con.ActiveBuy, con.Mode);
            WriteReverseBuy(w, con.ReverseBuy, con.Mode);
            WriteSuddenFallSel(w, con.SuddenFallSel, con.Mode);
            WriteReverseSel(w, con.ReverseSel, con.Mode);
            WriteDefectSel(w, con.DefectSel, con.Mode);
            WriteBalanceBuy1(w, con.BalanceBuy1, con.Mode);
            WriteBalanceBuy2(w, con.BalanceBuy2, con.Mode);
		}
        /// <summary>
        /// Bools go through XmlConvert, which writes the lowercase XML forms "true" and "false"
        /// rather than Boolean.ToString's "True" and "False".
        /// </summary>
        private void WriteUseAttribute(XmlTextWriter w, bool use) {
            w.WriteAttributeString("Use", XmlConvert.ToString(use));
        }
        /// <summary>
        /// XmlConvert writes the int with the invariant culture, so 20 becomes "20" with no group
        /// separators whatever the thread culture is.
        /// </summary>
        private void WriteDaysAttribute(XmlTextWriter w, int days) {
            w.WriteAttributeString("Days", XmlConvert.ToString(days));
        }
        /// <summary>
        /// XmlConvert formats the double culture-independently, so 2.5 becomes "2.5" even where the
        /// current culture uses a decimal comma. Infinities and NaN come out as the XML forms INF,
        /// -INF and NaN.
        /// </summary>
        private void WritePercentAttribute(XmlTextWriter w, Double percent) {
            w.WriteAttributeString("Percent", XmlConvert.ToString(percent));
        }
        /// <summary>
        /// Writes under the attribute name "Value" whatever property the caller takes the number
        /// from. For example, the active-buy writer passes Main2.Value1 here.
        /// </summary>
        private void WriteDoubleValueAttribute(XmlTextWriter w, Double value) {
            w.WriteAttributeString("Value", XmlConvert.ToString(value));
        }
        /// <summary>
        /// The string goes through unchanged apart from the escaping that XmlTextWriter applies to
        /// attribute values, such as turning &amp; into &amp;amp;.
        /// </summary>
        private void WriteNameAttribute(XmlTextWriter w, string name) {
            w.WriteAttributeString("Name", name);
        }
        /// <summary>
        /// Only the mode's Name string is written, so mode must not be null; reading Name on null
        /// throws NullReferenceException.
        /// </summary>
        private void WriteAnalysisModeAttribute(XmlTextWriter w, AnalysisMode mode) {
            w.WriteAttributeString("AnalysisMode", mode.Name);
        }
		/// <summary>
		/// Writes the shared UnqualifiedCondition block with four children: price, fluctuation,
		/// volume and low price. Several attribute names differ from the properties they come from.
		/// ZeroDays holds PriceCondition.NoneTradeDays, Days holds each Span, and the
		/// LowPriceCondition element is filled from MinPriceCondition.
		/// </summary>
		private void WriteUnqualified(XmlTextWriter w, UnqualifiedCondition con) {
			w.WriteStartElement("UnqualifiedCondition");
            // Here the Name attribute is written directly rather than through WriteNameAttribute,
            // and no AnalysisMode attribute follows, unlike the nine signal elements.
            w.WriteAttributeString("Name", AnalysisConditionName.GetName(con));
			// Every child is opened, filled and closed before the next one starts, so the four end
			// up as siblings under UnqualifiedCondition.
			w.WriteStartElement("PriceCondition");
            WriteUseAttribute(w, con.PriceCondition.Use);
            WriteDaysAttribute(w, con.PriceCondition.Span);
            // Written inline because there is no helper for the ZeroDays attribute name.
            w.WriteAttributeString("ZeroDays", XmlConvert.ToString(con.PriceCondition.NoneTradeDays));
            w.WriteEndElement();

			w.WriteStartElement("FluctuationCondition");
            WriteUseAttribute(w, con.FluctuationCondition.Use);
            WriteDaysAttribute(w, con.FluctuationCondition.Span);
            // The property is spelled Fluctuaion, and its value is stored under the attribute name
            // Percent.
            WritePercentAttribute(w, con.FluctuationCondition.Fluctuaion);
            w.WriteEndElement();
			w.WriteStartElement("VolumeCondition");
            WriteUseAttribute(w, con.VolumeCondition.Use);
            WriteDaysAttribute(w, con.VolumeCondition.Span);
            // VolumeAverage is stored under the generic Value attribute, so only the parent
            // element name tells it apart from other Value attributes.
            WriteDoubleValueAttribute(w, con.VolumeCondition.VolumeAverage);
            w.WriteEndElement();

			w.WriteStartElement("LowPriceCondition");
            WriteUseAttribute(w, con.MinPriceCondition.Use);
            // MinPrice also goes to the generic Value attribute.
            WriteDoubleValueAttribute(w, con.MinPriceCondition.MinPrice);
            w.WriteEndElement();
			// Closes UnqualifiedCondition itself; the four End calls above each closed one child.
			w.WriteEndElement();

		}
		/// <summary>
		/// 急騰Buyのxmlタグを書く
		/// </summary>
        private void WriteSuddenRiseBuy(XmlTextWriter w, SuddenRiseBuyCondition con, AnalysisMode mode) {
			// The root element for this signal gets Name and AnalysisMode right after the start
			// tag. XmlTextWriter only accepts attributes while a start tag is still open, so they
			// must come before any child element.
			w.WriteStartElement("SuddenRiseBuyCondition");
            WriteNameAttribute(w, AnalysisConditionName.GetName(con));
            WriteAnalysisModeAttribute(w, mode);
			//急上昇前状態
			w.WriteStartElement("srPre");
			// Unlike dfPre in the defect writers, srPre does not carry attributes itself. Its
			// values sit on a single numbered child, so two End calls are needed to get back to
			// the signal element.
			w.WriteStartElement("srpCondition1");
            WriteUseAttribute(w, con.Pre.Use);
            WritePercentAttribute(w, con.Pre.Percent);
            WriteDaysAttribute(w, con.Pre.Days);
            w.WriteEndElement();
			w.WriteEndElement();

			//急上昇
			w.WriteStartElement("srMain");
			w.WriteStartElement("srmCondition1");
            WriteUseAttribute(w, con.Main1.Use);
            // Main1.Value is written under the Percent attribute name, not Value.
            WritePercentAttribute(w, con.Main1.Value);
            w.WriteEndElement();

			// srmCondition2 is the one element here with three numeric attributes. Value1 and
			// Value2 are written inline because the helpers only cover Percent, Days and Value.
			w.WriteStartElement("srmCondition2");
            WriteUseAttribute(w, con.Main2.Use);
            WritePercentAttribute(w, con.Main2.Percent);
            w.WriteAttributeString("Value1", XmlConvert.ToString(con.Main2.Value1));
            w.WriteAttributeString("Value2", XmlConvert.ToString(con.Main2.Value2));
            w.WriteEndElement();
			// Closes srMain, so the unqualified block below becomes its sibling.
			w.WriteEndElement();

			//不適格条件
			w.WriteStartElement("srUnqualified");
			// Thirteen numbered children follow. Each writes Use first and then zero to two of
			// Percent, Value and Days, depending on which properties that Un slot has.
			w.WriteStartElement("sruCondition1");
            WriteUseAttribute(w, con.Un1.Use);
            // Un1, Un4, Un5, Un8, Un9 and Un13 have their Value written under Percent. Un2, Un3
            // and Un12 go under Value instead, so the attribute name differs even though the
            // property name is the same.
            WritePercentAttribute(w, con.Un1.Value);
            w.WriteEndElement();

			w.WriteStartElement("sruCondition2");
            WriteUseAttribute(w, con.Un2.Use);
            WriteDoubleValueAttribute(w, con.Un2.Value);
            w.WriteEndElement();

			w.WriteStartElement("sruCondition3");
            WriteUseAttribute(w, con.Un3.Use);
            WriteDoubleValueAttribute(w, con.Un3.Value);
            w.WriteEndElement();

			w.WriteStartElement("sruCondition4");
            WriteUseAttribute(w, con.Un4.Use);
            WritePercentAttribute(w, con.Un4.Value);
            w.WriteEndElement();

			w.WriteStartElement("sruCondition5");
            WriteUseAttribute(w, con.Un5.Use);
            WritePercentAttribute(w, con.Un5.Value);
            w.WriteEndElement();

			w.WriteStartElement("sruCondition6");
            WriteUseAttribute(w, con.Un6.Use);
            WriteDaysAttribute(w, con.Un6.Days);
            w.WriteEndElement();

			w.WriteStartElement("sruCondition7");
            WriteUseAttribute(w, con.Un7.Use);
            // Un7 has Percent and Days properties, and both go out in that order.
            WritePercentAttribute(w, con.Un7.Percent);
            WriteDaysAttribute(w, con.Un7.Days);
            w.WriteEndElement();

			w.WriteStartElement("sruCondition8");
            WriteUseAttribute(w, con.Un8.Use);
            WritePercentAttribute(w, con.Un8.Value);
            w.WriteEndElement();

			w.WriteStartElement("sruCondition9");
            WriteUseAttribute(w, con.Un9.Use);
            WritePercentAttribute(w, con.Un9.Value);
            w.WriteEndElement();

			w.WriteStartElement("sruCondition10");
            // Un10 and Un11 carry both Days and Value, written with Days first.
            WriteUseAttribute(w, con.Un10.Use);
            WriteDaysAttribute(w, con.Un10.Days);
            WriteDoubleValueAttribute(w, con.Un10.Value);
            w.WriteEndElement();

			w.WriteStartElement("sruCondition11");
            WriteUseAttribute(w, con.Un11.Use);
            WriteDaysAttribute(w, con.Un11.Days);
            WriteDoubleValueAttribute(w, con.Un11.Value);
            w.WriteEndElement();

			w.WriteStartElement("sruCondition12");
            WriteUseAttribute(w, con.Un12.Use);
            WriteDoubleValueAttribute(w, con.Un12.Value);
            w.WriteEndElement();

			w.WriteStartElement("sruCondition13");
            WriteUseAttribute(w, con.Un13.Use);
            WritePercentAttribute(w, con.Un13.Value);
            w.WriteEndElement();

			// The first End closes srUnqualified and the second closes SuddenRiseBuyCondition.
			// Dropping either would nest the next signal's element inside this one.
			w.WriteEndElement();
			w.WriteEndElement();
		}

        /// <summary>
        /// Writes the defect-buy element with dfPre, dfMain and a dfUnqualified block of sixteen
        /// numbered children. The defect-sell writer uses the same child element names but stops at
        /// fourteen, so only the outer element name tells the two apart.
        /// </summary>
        private void WriteDefectBuy(XmlTextWriter w, DefectBuyCondition con, AnalysisMode mode)
        {
			w.WriteStartElement("DefectBuyCondition");
            WriteNameAttribute(w, AnalysisConditionName.GetName(con));
            WriteAnalysisModeAttribute(w, mode);
			// dfPre holds its Use and Value attributes directly, with no numbered child, so a
			// single End closes it.
			w.WriteStartElement("dfPre");
            WriteUseAttribute(w, con.Pre.Use);
            WriteDoubleValueAttribute(w, con.Pre.Value);
			w.WriteEndElement();

			// dfMain has one child, dfmCondition1, carrying Days and then Percent from the Main
			// property.
			w.WriteStartElement("dfMain");
			w.WriteStartElement("dfmCondition1");
            WriteUseAttribute(w, con.Main.Use);
            WriteDaysAttribute(w, con.Main.Days);
            WritePercentAttribute(w, con.Main.Percent);
			w.WriteEndElement();

			// Closes dfMain; the earlier End only closed dfmCondition1.
			w.WriteEndElement();

			//不適格条件
			w.WriteStartElement("dfUnqualified");
			// Un1 has only a Days value. Un3 below has both Days and Percent.
			w.WriteStartElement("dfuCondition1");
            WriteUseAttribute(w, con.Un1.Use);
            WriteDaysAttribute(w, con.Un1.Days);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition2");
            WriteUseAttribute(w, con.Un2.Use);
            WritePercentAttribute(w, con.Un2.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition3");
            WriteUseAttribute(w, con.Un3.Use);
            WriteDaysAttribute(w, con.Un3.Days);
            // Un3's Percent property maps to the Percent attribute, while Un2, Un4, Un7 and Un8
            // below write their Value property under Percent.
            WritePercentAttribute(w, con.Un3.Percent);
            w.WriteEndElement();


			w.WriteStartElement("dfuCondition4");
            WriteUseAttribute(w, con.Un4.Use);
            WritePercentAttribute(w, con.Un4.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition5");
            WriteUseAttribute(w, con.Un5.Use);
            WriteDoubleValueAttribute(w, con.Un5.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition6");
            WriteUseAttribute(w, con.Un6.Use);
            WriteDaysAttribute(w, con.Un6.Days);
			w.WriteEndElement();

			w.WriteStartElement("dfuCondition7");
            WriteUseAttribute(w, con.Un7.Use);
            WritePercentAttribute(w, con.Un7.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition8");
            WriteUseAttribute(w, con.Un8.Use);
            WritePercentAttribute(w, con.Un8.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition9");
            WriteUseAttribute(w, con.Un9.Use);
            // Un9 is the only slot in this block with both Days and Value.
            WriteDaysAttribute(w, con.Un9.Days);
            WriteDoubleValueAttribute(w, con.Un9.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition10");
            WriteUseAttribute(w, con.Un10.Use);
            WriteDoubleValueAttribute(w, con.Un10.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition11");
            WriteUseAttribute(w, con.Un11.Use);
            WriteDoubleValueAttribute(w, con.Un11.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition12");
            WriteUseAttribute(w, con.Un12.Use);
            WriteDoubleValueAttribute(w, con.Un12.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition13");
            WriteUseAttribute(w, con.Un13.Use);
            WriteDoubleValueAttribute(w, con.Un13.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition14");
            WriteUseAttribute(w, con.Un14.Use);
            WriteDaysAttribute(w, con.Un14.Days);
            w.WriteEndElement();
			// Un15 and Un16 read Percent properties, not Value. They are the last two slots, the
			// ones defect-sell does not have.
			w.WriteStartElement("dfuCondition15");
            WriteUseAttribute(w, con.Un15.Use);
            WritePercentAttribute(w, con.Un15.Percent);
            w.WriteEndElement();
			w.WriteStartElement("dfuCondition16");
            WriteUseAttribute(w, con.Un16.Use);
            WritePercentAttribute(w, con.Un16.Percent);
            w.WriteEndElement();

			// Closes dfUnqualified, then DefectBuyCondition.
			w.WriteEndElement();
			w.WriteEndElement();
		}


        /// <summary>
        /// Writes the active-buy element. Unlike the other signals, its Main block carries four
        /// numbered conditions plus a combine flag, and its unqualified block has seven.
        /// </summary>
        private void WriteActiveBuy(XmlTextWriter w, ActiveBuyCondition con, AnalysisMode mode) {
			w.WriteStartElement("ActiveBuyCondition");
            WriteNameAttribute(w, AnalysisConditionName.GetName(con));
            WriteAnalysisModeAttribute(w, mode);
			// acPre carries Use and Percent directly, with no numbered child.
			w.WriteStartElement("acPre");
            WriteUseAttribute(w, con.Pre.Use);
            WritePercentAttribute(w, con.Pre.Value);
            w.WriteEndElement();

			w.WriteStartElement("acMain");
            // The attribute name CombineC1C2 holds the CombineM1M2 property. It has to be written
            // now, while the acMain start tag is still open; once acmCondition1 starts,
            // XmlTextWriter rejects further attributes on acMain.
            w.WriteAttributeString("CombineC1C2",XmlConvert.ToString(con.CombineM1M2));

			w.WriteStartElement("acmCondition1");
            WriteUseAttribute(w, con.Main1.Use);
            WriteDoubleValueAttribute(w, con.Main1.Value);
            w.WriteEndElement();

			w.WriteStartElement("acmCondition2");
            WriteUseAttribute(w, con.Main2.Use);
            // Main2.Value1 goes out under the plain Value name, and only Value2 keeps its number.
            // srmCondition2 in the sudden-rise writer uses Value1 and Value2 instead.
            WriteDoubleValueAttribute(w, con.Main2.Value1);
            w.WriteAttributeString("Value2", XmlConvert.ToString(con.Main2.Value2));
            w.WriteEndElement();

			w.WriteStartElement("acmCondition3");
            WriteUseAttribute(w, con.Main3.Use);
            WritePercentAttribute(w, con.Main3.Value);
            w.WriteEndElement();
			w.WriteStartElement("acmCondition4");
            WriteUseAttribute(w, con.Main4.Use);
            WritePercentAttribute(w, con.Main4.Value);
            w.WriteEndElement();

			// Closes acMain before the unqualified block, so acUnqualified is its sibling.
			w.WriteEndElement();
			//不適格条件
			w.WriteStartElement("acUnqualified");
			w.WriteStartElement("acuCondition1");
            WriteUseAttribute(w, con.Un1.Use);
            WritePercentAttribute(w, con.Un1.Value);
            w.WriteEndElement();

			// Un2 carries only Days. Un3 to Un6 carry Days and then Value.
			w.WriteStartElement("acuCondition2");
            WriteUseAttribute(w, con.Un2.Use);
            WriteDaysAttribute(w, con.Un2.Days);
            w.WriteEndElement();

			w.WriteStartElement("acuCondition3");
            WriteUseAttribute(w, con.Un3.Use);
            WriteDaysAttribute(w, con.Un3.Days);
            WriteDoubleValueAttribute(w, con.Un3.Value);
            w.WriteEndElement();

			w.WriteStartElement("acuCondition4");
            WriteUseAttribute(w, con.Un4.Use);
            WriteDaysAttribute(w, con.Un4.Days);
            WriteDoubleValueAttribute(w, con.Un4.Value);
            w.WriteEndElement();

			w.WriteStartElement("acuCondition5");
            WriteUseAttribute(w, con.Un5.Use);
            WriteDaysAttribute(w, con.Un5.Days);
            WriteDoubleValueAttribute(w, con.Un5.Value);
            w.WriteEndElement();

			w.WriteStartElement("acuCondition6");
            WriteUseAttribute(w, con.Un6.Use);
            WriteDaysAttribute(w, con.Un6.Days);
            WriteDoubleValueAttribute(w, con.Un6.Value);
            w.WriteEndElement();

			// Un7 has no Days, only Use and Value.
			w.WriteStartElement("acuCondition7");
            WriteUseAttribute(w, con.Un7.Use);
            WriteDoubleValueAttribute(w, con.Un7.Value);
			w.WriteEndElement();

			// The first End closes acUnqualified and the second closes ActiveBuyCondition.
			w.WriteEndElement();

			w.WriteEndElement();
        }

        /// <summary>
        /// Writes the reverse-buy element with rvPre, rvMain and seven unqualified conditions.
        /// WriteReverseSel emits the same child names and attribute layout for a
        /// ReverseSelCondition, so the two outputs differ only in the outer element name and the
        /// values.
        /// </summary>
        private void WriteReverseBuy(XmlTextWriter w, ReverseBuyCondition con, AnalysisMode mode)
        {
			w.WriteStartElement("ReverseBuyCondition");
            WriteNameAttribute(w, AnalysisConditionName.GetName(con));
            WriteAnalysisModeAttribute(w, mode);
			// rvPre wraps a single numbered child, so two End calls follow.
			w.WriteStartElement("rvPre");
			w.WriteStartElement("rvpCondition1");
            WriteUseAttribute(w, con.Pre.Use);
            WritePercentAttribute(w, con.Pre.Value);
			w.WriteEndElement();
			w.WriteEndElement();

			w.WriteStartElement("rvMain");
			// rvmCondition1 carries Days and then Value from Main.
			w.WriteStartElement("rvmCondition1");
            WriteUseAttribute(w, con.Main.Use);
            WriteDaysAttribute(w, con.Main.Days);
            WriteDoubleValueAttribute(w, con.Main.Value);
			w.WriteEndElement();

			w.WriteEndElement();

			//不適格条件
			w.WriteStartElement("rvUnqualified");

			// Un1, Un3 and Un4 write their Value as Percent. Un2 and Un5 to Un7 carry only Days.
			w.WriteStartElement("rvuCondition1");
            WriteUseAttribute(w, con.Un1.Use);
            WritePercentAttribute(w, con.Un1.Value);
            w.WriteEndElement();

			w.WriteStartElement("rvuCondition2");
            WriteUseAttribute(w, con.Un2.Use);
            WriteDaysAttribute(w, con.Un2.Days);
            w.WriteEndElement();

			w.WriteStartElement("rvuCondition3");
            WriteUseAttribute(w, con.Un3.Use);
            WritePercentAttribute(w, con.Un3.Value);
            w.WriteEndElement();

			w.WriteStartElement("rvuCondition4");
            WriteUseAttribute(w, con.Un4.Use);
            WritePercentAttribute(w, con.Un4.Value);
            w.WriteEndElement();

			w.WriteStartElement("rvuCondition5");
            WriteUseAttribute(w, con.Un5.Use);
            WriteDaysAttribute(w, con.Un5.Days);
            w.WriteEndElement();
			w.WriteStartElement("rvuCondition6");
            WriteUseAttribute(w, con.Un6.Use);
            WriteDaysAttribute(w, con.Un6.Days);
            w.WriteEndElement();
			w.WriteStartElement("rvuCondition7");
            WriteUseAttribute(w, con.Un7.Use);
            WriteDaysAttribute(w, con.Un7.Days);
            w.WriteEndElement();

			// Closes rvUnqualified, then ReverseBuyCondition.
			w.WriteEndElement();
			w.WriteEndElement();
        }

        /// <summary>
        /// Writes the sudden-fall sell element: one Percent precondition, one Value main condition
        /// and a four-entry unqualified block under sf-prefixed names.
        /// </summary>
        private void WriteSuddenFallSel(XmlTextWriter w, SuddenFallSelCondition con, AnalysisMode mode)
        {
			w.WriteStartElement("SuddenFallSelCondition");
            WriteNameAttribute(w, AnalysisConditionName.GetName(con));
            WriteAnalysisModeAttribute(w, mode);
			w.WriteStartElement("sfPre");
			// As with srPre and rvPre, the precondition sits on a numbered child, so two End calls
			// close it.
			w.WriteStartElement("sfpCondition1");
            WriteUseAttribute(w, con.Pre.Use);
            WritePercentAttribute(w, con.Pre.Value);
			w.WriteEndElement();
			w.WriteEndElement();

			w.WriteStartElement("sfMain");
			w.WriteStartElement("sfmCondition1");
            WriteUseAttribute(w, con.Main.Use);
            WriteDoubleValueAttribute(w, con.Main.Value);
			w.WriteEndElement();

			w.WriteEndElement();

			//不適格条件
			w.WriteStartElement("sfUnqualified");

			// Un1 to Un3 each hold a single Value written as Percent. Un4 below holds only Days.
			w.WriteStartElement("sfuCondition1");
            WriteUseAttribute(w, con.Un1.Use);
            WritePercentAttribute(w, con.Un1.Value);
            w.WriteEndElement();

			w.WriteStartElement("sfuCondition2");
            WriteUseAttribute(w, con.Un2.Use);
            WritePercentAttribute(w, con.Un2.Value);
            w.WriteEndElement();

			w.WriteStartElement("sfuCondition3");
            WriteUseAttribute(w, con.Un3.Use);
            WritePercentAttribute(w, con.Un3.Value);
            w.WriteEndElement();

			w.WriteStartElement("sfuCondition4");

            WriteUseAttribute(w, con.Un4.Use);
            WriteDaysAttribute(w, con.Un4.Days);
            w.WriteEndElement();

			// Closes sfUnqualified, then SuddenFallSelCondition.
			w.WriteEndElement();
			w.WriteEndElement();
        }


        /// <summary>
        /// Writes the reverse-sell element using the same rv-prefixed child names and attribute
        /// layout as WriteReverseBuy. Only the outer ReverseSelCondition name tells the two apart
        /// in the document.
        /// </summary>
        private void WriteReverseSel(XmlTextWriter w, ReverseSelCondition con, AnalysisMode mode)
        {
			w.WriteStartElement("ReverseSelCondition");
            WriteNameAttribute(w, AnalysisConditionName.GetName(con));
            WriteAnalysisModeAttribute(w, mode);
			// Values come from ReverseSelCondition, but each element name matches its reverse-buy
			// counterpart exactly.
			w.WriteStartElement("rvPre");
			w.WriteStartElement("rvpCondition1");
            WriteUseAttribute(w, con.Pre.Use);
            WritePercentAttribute(w, con.Pre.Value);
			w.WriteEndElement();
			w.WriteEndElement();

			w.WriteStartElement("rvMain");
			w.WriteStartElement("rvmCondition1");
            WriteUseAttribute(w, con.Main.Use);
            WriteDaysAttribute(w, con.Main.Days);
            WriteDoubleValueAttribute(w, con.Main.Value);
			w.WriteEndElement();

			w.WriteEndElement();

			//不適格条件
			w.WriteStartElement("rvUnqualified");

			// The same seven slots as reverse buy: Percent on Un1, Un3 and Un4, and Days alone on
			// Un2, Un5, Un6 and Un7.
			w.WriteStartElement("rvuCondition1");
            WriteUseAttribute(w, con.Un1.Use);
            WritePercentAttribute(w, con.Un1.Value);
            w.WriteEndElement();

			w.WriteStartElement("rvuCondition2");
            WriteUseAttribute(w, con.Un2.Use);
            WriteDaysAttribute(w, con.Un2.Days);
            w.WriteEndElement();

			w.WriteStartElement("rvuCondition3");
            WriteUseAttribute(w, con.Un3.Use);
            WritePercentAttribute(w, con.Un3.Value);
            w.WriteEndElement();

			w.WriteStartElement("rvuCondition4");
            WriteUseAttribute(w, con.Un4.Use);
            WritePercentAttribute(w, con.Un4.Value);
            w.WriteEndElement();

			w.WriteStartElement("rvuCondition5");
            WriteUseAttribute(w, con.Un5.Use);
            WriteDaysAttribute(w, con.Un5.Days);
            w.WriteEndElement();
			w.WriteStartElement("rvuCondition6");
            WriteUseAttribute(w, con.Un6.Use);
            WriteDaysAttribute(w, con.Un6.Days);
            w.WriteEndElement();
			w.WriteStartElement("rvuCondition7");
            WriteUseAttribute(w, con.Un7.Use);
            WriteDaysAttribute(w, con.Un7.Days);
            w.WriteEndElement();

			// Closes rvUnqualified, then ReverseSelCondition.
			w.WriteEndElement();
			w.WriteEndElement();
        }

        /// <summary>
        /// Writes the defect-sell element with the same df-prefixed names as WriteDefectBuy. Its
        /// unqualified block holds fourteen entries, with no dfuCondition15 or dfuCondition16.
        /// </summary>
        private void WriteDefectSel(XmlTextWriter w, DefectSelCondition con, AnalysisMode mode)
        {
			w.WriteStartElement("DefectSelCondition");
            WriteNameAttribute(w, AnalysisConditionName.GetName(con));
            WriteAnalysisModeAttribute(w, mode);
			// As in defect buy, dfPre carries Use and Value directly, with no numbered child.
			w.WriteStartElement("dfPre");
            WriteUseAttribute(w, con.Pre.Use);
            WriteDoubleValueAttribute(w, con.Pre.Value);
			w.WriteEndElement();


			w.WriteStartElement("dfMain");
			w.WriteStartElement("dfmCondition1");
            WriteUseAttribute(w, con.Main.Use);
            WriteDaysAttribute(w, con.Main.Days);
            WritePercentAttribute(w, con.Main.Percent);
			w.WriteEndElement();

			w.WriteEndElement();

			//不適格条件
			w.WriteStartElement("dfUnqualified");
			// Slots 1 to 14 follow the same attribute layout as defect buy's first fourteen, so a
			// given dfuConditionN has the same attributes in both elements.
			w.WriteStartElement("dfuCondition1");
            WriteUseAttribute(w, con.Un1.Use);
            WriteDaysAttribute(w, con.Un1.Days);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition2");
            WriteUseAttribute(w, con.Un2.Use);
            WritePercentAttribute(w, con.Un2.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition3");
            WriteUseAttribute(w, con.Un3.Use);
            WriteDaysAttribute(w, con.Un3.Days);
            WritePercentAttribute(w, con.Un3.Percent);
            w.WriteEndElement();


			w.WriteStartElement("dfuCondition4");
            WriteUseAttribute(w, con.Un4.Use);
            WritePercentAttribute(w, con.Un4.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition5");
            WriteUseAttribute(w, con.Un5.Use);
            WriteDoubleValueAttribute(w, con.Un5.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition6");
            WriteUseAttribute(w, con.Un6.Use);
            WriteDaysAttribute(w, con.Un6.Days);
			w.WriteEndElement();

			w.WriteStartElement("dfuCondition7");
            WriteUseAttribute(w, con.Un7.Use);
            WritePercentAttribute(w, con.Un7.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition8");
            WriteUseAttribute(w, con.Un8.Use);
            WritePercentAttribute(w, con.Un8.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition9");
            WriteUseAttribute(w, con.Un9.Use);
            WriteDaysAttribute(w, con.Un9.Days);
            WriteDoubleValueAttribute(w, con.Un9.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition10");
            WriteUseAttribute(w, con.Un10.Use);
            WriteDoubleValueAttribute(w, con.Un10.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition11");
            WriteUseAttribute(w, con.Un11.Use);
            WriteDoubleValueAttribute(w, con.Un11.Value);
            w.WriteEndElement();

			w.WriteStartElement("dfuCondition12");
            WriteUseAttribute(w, con.Un12.Use);
            WriteDoubleValueAttribute(w, con.Un12.Value);
            w.WriteEndElement();
			w.WriteStartElement("dfuCondition13");
            WriteUseAttribute(w, con.Un13.Use);
            WriteDoubleValueAttribute(w, con.Un13.Value);
            w.WriteEndElement();
			// Un14 is the last slot here, and it holds only Days.
			w.WriteStartElement("dfuCondition14");
            WriteUseAttribute(w, con.Un14.Use);
            WriteDaysAttribute(w, con.Un14.Days);
            w.WriteEndElement();
			// Closes dfUnqualified, then DefectSelCondition.
			w.WriteEndElement();
			w.WriteEndElement();
        }

		/// <summary>
		/// Writes the first balance-buy variant under the plain name BalanceBuyCondition, with a
		/// twenty-entry unqualified block. The bb prefix is kept distinct from the bb2 and bbu2
		/// names used by WriteBalanceBuy2.
		/// </summary>
		private void WriteBalanceBuy1(XmlTextWriter w, BalanceBuyCondition con, AnalysisMode mode) {
			w.WriteStartElement("BalanceBuyCondition");
            WriteNameAttribute(w, AnalysisConditionName.GetName(con));
            WriteAnalysisModeAttribute(w, mode);
			w.WriteStartElement("bbPre");
			// Pre and Main each wrap one numbered child, and both hold Value rather than Percent.
			w.WriteStartElement("bbpCondition1");
            WriteUseAttribute(w, con.Pre.Use);
            WriteDoubleValueAttribute(w, con.Pre.Value);
			w.WriteEndElement();
			w.WriteEndElement();

			w.WriteStartElement("bbMain");
			w.WriteStartElement("bbmCondition1");
            WriteUseAttribute(w, con.Main.Use);
            WriteDoubleValueAttribute(w, con.Main.Value);
			w.WriteEndElement();
			w.WriteEndElement();

			//不適格条件
			w.WriteStartElement("bbUnqualified");
			// Un1 is the only slot in this block written as Value. Later slots use Percent or
			// Days.
			w.WriteStartElement("bbuCondition1");
            WriteUseAttribute(w, con.Un1.Use);
            WriteDoubleValueAttribute(w, con.Un1.Value);
            w.WriteEndElement();
			w.WriteStartElement("bbuCondition2");
            WriteUseAttribute(w, con.Un2.Use);
            WritePercentAttribute(w, con.Un2.Value);
            w.WriteEndElement();
			w.WriteStartElement("bbuCondition3");
            WriteUseAttribute(w, con.Un3.Use);
            WritePercentAttribute(w, con.Un3.Value);
            w.WriteEndElement();
			w.WriteStartElement("bbuCondition4");
            WriteUseAttribute(w, con.Un4.Use);
            WritePercentAttribute(w, con.Un4.Value);
            w.WriteEndElement();
			w.WriteStartElement("bbuCondition5");
            WriteUseAttribute(w, con.Un5.Use);
            WritePercentAttribute(w, con.Un5.Value);
            w.WriteEndElement();
			w.WriteStartElement("bbuCondition6");
            WriteUseAttribute(w, con.Un6.Use);
            WritePercentAttribute(w, con.Un6.Value);
            w.WriteEndElement();
			// Un7 writes only its Use flag, with no numeric attribute.
			w.WriteStartElement("bbuCondition7");
            WriteUseAttribute(w, con.Un7.Use);
			w.WriteEndElement();
			w.WriteStartElement("bbuCondition8");
            WriteUseAttribute(w, con.Un8.Use);
            WriteDaysAttribute(w, con.Un8.Days);
            w.WriteEndElement();
			w.WriteStartElement("bbuCondition9");
            WriteUseAttribute(w, con.Un9.Use);
            WritePercentAttribute(w, con.Un9.Value);
            w.WriteEndElement();
			// Un10 also writes only Use.
			w.WriteStartElement("bbuCondition10");
            WriteUseAttribute(w, con.Un10.Use);
			w.WriteEndElement();
			// Un11 to Un14 each carry only Days.
			w.WriteStartElement("bbuCondition11");
            WriteUseAttribute(w, con.Un11.Use);
            WriteDaysAttribute(w, con.Un11.Days);
            w.WriteEndElement();
			w.WriteStartElement("bbuCondition12");
            WriteUseAttribute(w, con.Un12.Use);
            WriteDaysAttribute(w, con.Un12.Days);
            w.WriteEndElement();
			w.WriteStartElement("bbuCondition13");
            WriteUseAttribute(w, con.Un13.Use);
            WriteDaysAttribute(w, con.Un13.Days);
			w.WriteEndElement();
			w.WriteStartElement("bbuCondition14");
            WriteUseAttribute(w, con.Un14.Use);
            WriteDaysAttribute(w, con.Un14.Days);
            w.WriteEndElement();
			// Un15 to Un19 each write their Value under Percent.
			w.WriteStartElement("bbuCondition15");
            WriteUseAttribute(w, con.Un15.Use);
            WritePercentAttribute(w, con.Un15.Value);
            w.WriteEndElement();
			w.WriteStartElement("bbuCondition16");
            WriteUseAttribute(w, con.Un16.Use);
            WritePercentAttribute(w, con.Un16.Value);
            w.WriteEndElement();
			w.WriteStartElement("bbuCondition17");
            WriteUseAttribute(w, con.Un17.Use);
            WritePercentAttribute(w, con.Un17.Value);
            w.WriteEndElement();
			w.WriteStartElement("bbuCondition18");
            WriteUseAttribute(w, con.Un18.Use);
            WritePercentAttribute(w, con.Un18.Value);
			w.WriteEndElement();
			w.WriteStartElement("bbuCondition19");
            WriteUseAttribute(w, con.Un19.Use);
            WritePercentAttribute(w, con.Un19.Value);
			w.WriteEndElement();
			// Un20 is the last slot and carries only Days.
			w.WriteStartElement("bbuCondition20");
            WriteUseAttribute(w, con.Un20.Use);
            WriteDaysAttribute(w, con.Un20.Days);
			w.WriteEndElement();
			// Closes bbUnqualified, then BalanceBuyCondition.
			w.WriteEndElement();
			w.WriteEndElement();
		}


        /// <summary>
        /// Writes the second balance-buy variant, taking a BalanceBuyConditionMid and naming its
        /// root BalanceBuyCondition2. Every child uses a 2-suffixed prefix, such as bb2Pre,
        /// bbp2Condition1, bbm2Condition1 and bbu2ConditionN, and the unqualified block has
        /// twenty-two entries.
        /// </summary>
        private void WriteBalanceBuy2(XmlTextWriter w, BalanceBuyConditionMid con, AnalysisMode mode)
        {
			w.WriteStartElement("BalanceBuyCondition2");
            WriteNameAttribute(w, AnalysisConditionName.GetName(con));
            WriteAnalysisModeAttribute(w, mode);
			w.WriteStartElement("bb2Pre");
			// Unlike the first variant, Pre and Main here write their Value as Percent.
			w.WriteStartElement("bbp2Condition1");
            WriteUseAttribute(w, con.Pre.Use);
            WritePercentAttribute(w, con.Pre.Value);
			w.WriteEndElement();
			w.WriteEndElement();

			w.WriteStartElement("bb2Main");
			w.WriteStartElement("bbm2Condition1");
            WriteUseAttribute(w, con.Main.Use);
            WritePercentAttribute(w, con.Main.Value);
			w.WriteEndElement();
			w.WriteEndElement();

			//不適格条件
			w.WriteStartElement("bb2Unqualified");
			// Un1 and Un2 carry Value, and Un3 to Un5 write their Value as Percent.
			w.WriteStartElement("bbu2Condition1");
            WriteUseAttribute(w, con.Un1.Use);
            WriteDoubleValueAttribute(w, con.Un1.Value);
            w.WriteEndElement();

			w.WriteStartElement("bbu2Condition2");
            WriteUseAttribute(w, con.Un2.Use);
            WriteDoubleValueAttribute(w, con.Un2.Value);
            w.WriteEndElement();

			w.WriteStartElement("bbu2Condition3");
            WriteUseAttribute(w, con.Un3.Use);
            WritePercentAttribute(w, con.Un3.Value);
            w.WriteEndElement();

			w.WriteStartElement("bbu2Condition4");
            WriteUseAttribute(w, con.Un4.Use);
            WritePercentAttribute(w, con.Un4.Value);
            w.WriteEndElement();

			w.WriteStartElement("bbu2Condition5");
            WriteUseAttribute(w, con.Un5.Use);
            WritePercentAttribute(w, con.Un5.Value);
            w.WriteEndElement();

			// Un6 writes only its Use flag.
			w.WriteStartElement("bbu2Condition6");
            WriteUseAttribute(w, con.Un6.Use);
            w.WriteEndElement();

			w.WriteStartElement("bbu2Condition7");
            WriteUseAttribute(w, con.Un7.Use);
            WritePercentAttribute(w, con.Un7.Value);
			w.WriteEndElement();

			w.WriteStartElement("bbu2Condition8");
            WriteUseAttribute(w, con.Un8.Use);
            WritePercentAttribute(w, con.Un8.Value);
            w.WriteEndElement();
			w.WriteStartElement("bbu2Condition9");
            WriteUseAttribute(w, con.Un9.Use);
            WriteDoubleValueAttribute(w, con.Un9.Value);
            w.WriteEndElement();
			// Un10 and Un11 hold only Days. Un12 and Un13 after them hold Value.
			w.WriteStartElement("bbu2Condition10");
            WriteUseAttribute(w, con.Un10.Use);
            WriteDaysAttribute(w, con.Un10.Days);
            w.WriteEndElement();

			w.WriteStartElement("bbu2Condition11");
            WriteUseAttribute(w, con.Un11.Use);
            WriteDaysAttribute(w, con.Un11.Days);
            w.WriteEndElement();

			w.WriteStartElement("bbu2Condition12");
            WriteUseAttribute(w, con.Un12.Use);
            WriteDoubleValueAttribute(w, con.Un12.Value);
            w.WriteEndElement();
			w.WriteStartElement("bbu2Condition13");
            WriteUseAttribute(w, con.Un13.Use);
            WriteDoubleValueAttribute(w, con.Un13.Value);
            w.WriteEndElement();
			w.WriteStartElement("bbu2Condition14");
            WriteUseAttribute(w, con.Un14.Use);
            WritePercentAttribute(w, con.Un14.Value);
            w.WriteEndElement();
			w.WriteStartElement("bbu2Condition15");
            WriteUseAttribute(w, con.Un15.Use);
            WritePercentAttribute(w, con.Un15.Value);
            w.WriteEndElement();
			w.WriteStartElement("bbu2Condition16");
            WriteUseAttribute(w, con.Un16.Use);
            WritePercentAttribute(w, con.Un16.Value);
            w.WriteEndElement();
			w.WriteStartElement("bbu2Condition17");
            WriteUseAttribute(w, con.Un17.Use);
            WriteDaysAttribute(w, con.Un17.Days);
            w.WriteEndElement();
			w.WriteStartElement("bbu2Condition18");
            WriteUseAttribute(w, con.Un18.Use);
            WriteDaysAttribute(w, con.Un18.Days);
            w.WriteEndElement();
			// Un19 is the only slot in this block with both Days and Value.
			w.WriteStartElement("bbu2Condition19");
            WriteUseAttribute(w, con.Un19.Use);
            WriteDaysAttribute(w, con.Un19.Days);
            WriteDoubleValueAttribute(w, con.Un19.Value);
            w.WriteEndElement();
			// Un20 to Un22 read Percent properties rather than Value.
			w.WriteStartElement("bbu2Condition20");
            WriteUseAttribute(w, con.Un20.Use);
            WritePercentAttribute(w, con.Un20.Percent);
            w.WriteEndElement();
			w.WriteStartElement("bbu2Condition21");
            WriteUseAttribute(w, con.Un21.Use);
            WritePercentAttribute(w, con.Un21.Percent);
            w.WriteEndElement();
			w.WriteStartElement("bbu2Condition22");
            WriteUseAttribute(w, con.Un22.Use);
            WritePercentAttribute(w, con.Un22.Percent);
			w.WriteEndElement();
			// Closes bb2Unqualified, then BalanceBuyCondition2. This is the last element of each
			// WriteXml pass.
			w.WriteEndElement();
			w.WriteEndElement();
		}


        /// <summary>
        /// Builds the whole document on a writer the caller owns and leaves closing it to the
        /// caller. Formatting is set before any output, because the indentation settings only
        /// affect what is written after them. Element order is: root attributes, the normal
        /// analyzer's unqualified block, the index analyzer's nine conditions, then the normal
        /// analyzer's nine.
        /// </summary>
        private void Write(DratanorAnalyzerItem analyzerItem, XmlTextWriter w){

			w.Formatting = Formatting.Indented;
			w.Indentation = 2;
        	// Must be the first write, because an XML declaration may only appear at the start.
        	// The true argument adds standalone="yes" to that declaration.
        	w.WriteStartDocument(true);


            // Opens the single root element. The attributes below must be written before the first
            // child starts.
            w.WriteStartElement("AnalysisCondition");
            // Written as an ordinary attribute named xmlns, which sets the default namespace of
            // the root and therefore of every unprefixed element under it.
            w.WriteAttributeString("xmlns", "http://www.stockschema.example/GoldenAnalysisCondition.xsd");
            w.WriteAttributeString("UserConditionName", analyzerItem.Name);
            // Saved as "true" or "false". The file overload refuses items whose ReadOnly is true,
            // so only the string overload can produce ReadOnly="true".
            w.WriteAttributeString("ReadOnly", XmlConvert.ToString(analyzerItem.ReadOnly));
            w.WriteAttributeString("UseAtExtract", XmlConvert.ToString(analyzerItem.UseAtExtract));


            // Only the normal analyzer's Unqualified condition is written here; the index
            // analyzer's own Unqualified property is not read anywhere in this class.
            WriteUnqualified(w, analyzerItem.NormalAnalyzer.Condition.Unqualified);
            // The index set comes first. Both sets use identical element names, so only position
            // and each condition's AnalysisMode attribute tell the two sets apart in the output.
            WriteXml(w, analyzerItem.IndexAnalyzer.Condition);
            WriteXml(w, analyzerItem.NormalAnalyzer.Condition);
			// Closes AnalysisCondition. WriteEndDocument then ends the document; it would also
			// close any elements still open.
			w.WriteEndElement();
			w.WriteEndDocument();
        }

		/// <summary>
		/// Returns the serialized XML as a string. The declaration's encoding comes from the
		/// StringWriter, which reports UTF-16, not from the UTF-8 used by the file overload. A null
		/// item is rejected before any writer is created.
		/// </summary>
		public string Write(DratanorAnalyzerItem analyzerItem){
			if(analyzerItem == null){
				throw new ArgumentNullException("analyzerItem");
			}

			// The StringWriter appends into this builder, so the text is read from the builder
			// after writing rather than from the writer.
			StringBuilder builder = new StringBuilder();
			XmlTextWriter writer = new XmlTextWriter(new StringWriter(builder));

			// Inside try so that the finally closes the writer both on success and when
			// serialization throws. The return value is taken before the finally runs.
			try{
				Write(analyzerItem, writer);
            	return builder.ToString();
			}finally{
				writer.Close();
			}
		}


		/// <summary>
		/// Writes the XML for analyzerItem to fileName, replacing any existing file. All argument
		/// checks run before the file is opened, so a rejected call leaves whatever is already at
		/// that path untouched.
		/// </summary>
		public void Write(DratanorAnalyzerItem analyzerItem, string fileName){

			if(analyzerItem == null){
				throw new ArgumentNullException("analyzerItem");
			}
			// Read-only items are refused with an ArgumentException naming analyzerItem; the
			// message says the condition is read-only and cannot be updated.
			if(analyzerItem.ReadOnly){
                throw new ArgumentException("指定された分析条件は読み取り専用のため更新することはできません。", "analyzerItem");
			}
			// Only null and the empty string are tested here. Any other invalid path fails later,
			// when FileStream tries to open it.
			if(fileName == null){
				throw new ArgumentNullException("fileName");
			}else if(fileName.Length == 0){
				throw new ArgumentException("param is empty", "fileName");
			}


            // FileMode.Create truncates an existing file or creates a new one. The writer owns the
            // FileStream, so closing the writer also releases the file.
            XmlTextWriter writer = new XmlTextWriter(new FileStream(fileName, FileMode.Create), Encoding.UTF8);
			try{
            	Write(analyzerItem, writer);
	        }catch{
				writer.Close();
				if(File.Exists(fileName)){
					File.Delete(fileName);
				}
	            throw;
			}finally{
				writer.Close();
			}
		}
	}
}
