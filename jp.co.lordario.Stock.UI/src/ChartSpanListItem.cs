/*
 * A mutable pair of a time span and its caption; the span combo box binds its Text and Span
 * properties by name.
 */
using System;

namespace jp.co.lordario.Stock.UI
{
	public class ChartSpanListItem
	{
		private string _text;
		private TimeSpan _span;

		public ChartSpanListItem(TimeSpan span, string text)
		{
			// Text must be non-null and non-empty when the item is built.
			if (text == null)
			{
				throw new System.ArgumentNullException("text");
			}
			if (text.Length == 0)
			{
				throw new System.ArgumentException("param is empty", "text");
			}

			this._text = text;
			this._span = span;
		}

		public TimeSpan Span
		{
			get { return this._span; }
			set { this._span = value; }
		}

		public string Text
		{
			get { return this._text; }
			set { this._text = value; }
		}
	}
}
