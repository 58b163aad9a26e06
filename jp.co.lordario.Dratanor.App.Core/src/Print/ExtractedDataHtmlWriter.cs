/*
 * Turns an extraction data set into an HTML report by running its XML through an XSLT stylesheet,
 * either the built-in one from TextResourceLoader or one read from a path. Both public overloads
 * load the stylesheet and hand it to WriteHtmlInternal. WriteHtmlInternal checks the arguments,
 * passes the analyzer name and the MarketDate sort key as stylesheet parameters, writes the output
 * file and can then start it through the shell.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using jp.co.lordario.Dratanor.Analysis;
using System.IO;

namespace jp.co.lordario.Dratanor.App.Core.Print
{
    public class ExtractedDataHtmlWriter
    {
        #region コンストラクタ
        public ExtractedDataHtmlWriter()
        {
        }
        #endregion

        #region privateメソッド
        private void WriteHtmlInternal(DratanorExtractedDataSet ds, 
            string targetAnalysisName,
            XslCompiledTransform xslt, 
            string fileName, bool showBrowser)
        {
            if (ds == null)
            {
                throw new ArgumentNullException("ds");
            }
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            if (fileName.Length == 0)
            {
                throw new ArgumentException("param is empty", "fileName");
            }
            XsltArgumentList argList = new XsltArgumentList();

            // AnalysisName and SortKey are passed as stylesheet parameters with an empty namespace
            // URI.
            argList.AddParam("AnalysisName", string.Empty, targetAnalysisName);
            argList.AddParam("SortKey", string.Empty, "MarketDate");
            XmlReaderSettings rs = new XmlReaderSettings();
            rs.CloseInput = true;
            // The data set's XML is read from memory; CloseInput closes the StringReader along
            // with the XmlReader.
            using (XmlReader r = XmlReader.Create(
                new StringReader(ds.GetXml()), rs))
            {
                // FileMode.Create overwrites any existing file of that name.
                using (FileStream stm = new FileStream(fileName, FileMode.Create))
                {
                      
                    xslt.Transform(r, argList, stm);
                }
            }
            if (showBrowser)
            {
                // Starts the written file with the argument "print" and disposes the returned
                // Process handle at once, without waiting for it.
                using (System.Diagnostics.Process.Start(fileName, "print")) { }
            }
        }
        #endregion
        #region publicメソッド

        public void WriteHtml(DratanorExtractedDataSet ds, 
            string analysisName, bool showBrowser)
        {
            XslCompiledTransform xslt = new XslCompiledTransform();
            XmlReaderSettings rs = new XmlReaderSettings();
            rs.CloseInput = true;
            Helper.TextResourceLoader tr = new Helper.TextResourceLoader();
            string str = tr.GetExtractedDataXsltText();
            using (XmlReader r = XmlReader.Create(
                new StringReader(str), rs))
            {
                // Null settings and a null resolver load the stylesheet with default settings and
                // without resolving external references.
                xslt.Load(r, (XsltSettings)null, null);
            }
            // The name is relative, so the report is written to the process's current directory
            // and each call overwrites the previous report.
            string fileName = "ExtractedData.html";
            WriteHtmlInternal(ds, analysisName, xslt, fileName, showBrowser);
        }

        public void WriteHtml(DratanorExtractedDataSet ds,
            string targetAnalysisName,
            string xsltPath, string fileName, bool showBrowser)
        {
            XslCompiledTransform xslt = new XslCompiledTransform();
            xslt.Load(xsltPath);
            WriteHtmlInternal(ds, targetAnalysisName, xslt, fileName, showBrowser);
        }
        #endregion
    }
}
