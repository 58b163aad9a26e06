/*
 * Renders an analysis condition as indented XML for display. For each condition it reads the
 * matching ConditionText and interleaves that text's fixed strings with the condition's values,
 * shown as percentages. Write checks its arguments, builds the document into a StringBuilder
 * through an XmlTextWriter, prints it to the console and closes the writer. Only the BalanceBuy
 * type produces output; other condition types are read from the text reader but add nothing.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews
{
	/// <summary>
	/// 条件の表示用XML形式のデータを出力するクラス。
	/// </summary>
	public class ConditionViewXmlWriter
	{
		private string _fileName;

		public ConditionViewXmlWriter(string fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}
			// A null name gives ArgumentNullException, and an empty name gives ArgumentException.
			if (fileName.Length == 0)
			{
				throw new ArgumentException("param is empty","fileName");
			}

			_fileName = fileName;
		}

		/// <summary>
		/// Writes a single ConditionView root that contains one block per handled condition. The
		/// writer must be fresh, because WriteStartDocument has to come first.
		/// </summary>
		private void WriteInternal(XmlTextWriter w,ConditionTextXmlReader reader,DratanorAnalysisCondition con)
		{
			w.WriteStartDocument(true); //<?xml version="1.0" standalone="yes"?>
			w.Indentation = 2;
			w.Formatting = Formatting.Indented;
			w.WriteStartElement("ConditionView"); //<ConditionView>

			IAnalysisCondition[] conditions = con.GetConditions();
			foreach(IAnalysisCondition c in conditions)
			{
				// The text is fetched before the switch, so Read runs for every condition, whether
				// it is handled or not.
				ConditionText txt = reader.Read(c.Type);
				switch(c.Type)
				{
					case EnumAnalysisType.BalanceBuy:
					{
						WriteBalanceBuy1(w,c as BalanceBuyCondition,txt);
						break;
					}
				}
			}

			w.WriteEndElement(); //</ConditionView>
			w.WriteEndDocument();
		}

		#region XMLライターの補助部

		//--- 開始要素を書き出すための補助部

		private void WritePreConStartElement(XmlTextWriter w)
		{
			w.WriteStartElement("Pre");	// <Pre>
		}

		private void WriteMainConStartElement(XmlTextWriter w)
		{
			w.WriteStartElement("Main"); //<Main>
		}

		private void WriteConditionItemStartElement(XmlTextWriter w,string title)
		{
			w.WriteStartElement("Con"); //<Con Title="title">
			w.WriteAttributeString("Title",title);
		}

		private void WriteUnconStartElement(XmlTextWriter w)
		{
			w.WriteStartElement("Unqualified"); //<Unqualified>
		}

		private void WriteConditionStartElement(XmlTextWriter w,string name)
		{
			w.WriteStartElement("Condition"); //<Condition Name="name">
			w.WriteAttributeString("Name",name);

		}

		/// <summary>
		/// Scales a fraction to a percent with one decimal place: 0.123 becomes "12.3", and 0.1236
		/// rounds to "12.4".
		/// </summary>
		private void WritePercentValue(XmlTextWriter w,double value)
		{
			w.WriteString((value*100.0).ToString("0.0")); //value を%表示にして書き込む
		}

		//---

		#endregion XMLライターの補助部

		/// <summary>
		/// 残高買い1の条件を書き出す
		/// </summary>
		private void WriteBalanceBuy1(XmlTextWriter w,BalanceBuyCondition con,ConditionText txt)
		{
			// Produces Condition(Pre(Con), Main(Con)) followed by a sibling Unqualified(Con). Each
			// Con holds a title attribute, then text, value and text. PreMain needs six entries
			// (indices 0-2 for Pre, 3-5 for Main) and Unqualified needs three.
			WriteConditionStartElement(w,con.Name);

				WritePreConStartElement(w);

					WriteConditionItemStartElement(w,txt.PreMain[0]);
					w.WriteString(txt.PreMain[1]);
					WritePercentValue(w,con.Pre.Value);
					w.WriteString(txt.PreMain[2]);
					w.WriteEndElement(); //</Con>

				w.WriteEndElement(); //</Pre>

				WriteMainConStartElement(w);

					WriteConditionItemStartElement(w,txt.PreMain[3]);
					w.WriteString(txt.PreMain[4]);
					WritePercentValue(w,con.Main.Value);
					w.WriteString(txt.PreMain[5]);
					w.WriteEndElement(); //</Con>

				w.WriteEndElement(); //</Main>

			w.WriteEndElement(); //</Condition>

			WriteUnconStartElement(w);

				WriteConditionItemStartElement(w,txt.Unqualified[0]);
				w.WriteString(txt.Unqualified[1]);
				WritePercentValue(w,con.Un1.Value);
				w.WriteString(txt.Unqualified[2]);
				w.WriteEndElement(); //</Con>

			w.WriteEndElement(); //</Unqualified>
		}

		/// <summary>
		/// ConditionView 用のXMLデータ文字列を生成する
		/// </summary>
		/// <param name="textReader"></param>
		/// <param name="condition"></param>
		public void Write(ConditionTextXmlReader textReader,DratanorAnalysisCondition condition)
		{
			if (textReader == null)
			{
				throw new ArgumentNullException("textReader");
			}
			if (condition == null)
			{
				throw new ArgumentNullException("condition");
			}

			StringBuilder sb = new StringBuilder();
			StringWriter sw = new StringWriter(sb);
			XmlTextWriter w = new XmlTextWriter(sw);

			try
			{
				WriteInternal(w,textReader,condition);
				Console.WriteLine(sb.ToString());
			}
			finally
			{
				// Flush and Close run even when writing throws, and closing the XmlTextWriter also
				// closes the StringWriter under it.
				w.Flush();
				w.Close();
			}
		}
	}
}
