<%@ WebService Language="C#" Class="StockQuoteService" %>
// Stand-in for the outside stock-quote server: GetQuote answers the latest day of a brand with the change of its
// close from the day before, read from the SQL Server stand-in (web.config stockDBConnection) through the stock
// database's procedures. An unknown code, or a brand without daily rows, answers nothing (null).
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web.Services;
using System.Xml.Serialization;

[WebService(Namespace = "http://www.lordario.co.jp/WebService/StockQuoteService/")]
[WebServiceBinding(Name = "StockQuoteServiceSoap", Namespace = "http://www.lordario.co.jp/WebService/StockQuoteService/")]
public class StockQuoteService : WebService
{
    [WebMethod]
    public StockQuote GetQuote(string code)
    {
        using (SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["stockDBConnection"]))
        {
            con.Open();
            StockQuote q = new StockQuote();
            string brandID;
            SqlCommand cmd = new SqlCommand("SelectBrandByCode", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@code", code);
            using (SqlDataReader r = cmd.ExecuteReader())
            {
                if (!r.Read())
                    return null;
                q.Code = (string)r["code"];
                q.BrandName = (string)r["symbolName"];
                q.MarketName = (string)r["marketName"];
                brandID = (string)r["brandID"];
            }
            cmd = new SqlCommand("SelectStockData", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@brandID", brandID);
            cmd.Parameters.AddWithValue("@dataType", "D");
            cmd.Parameters.AddWithValue("@startDate", new DateTime(1900, 1, 1));
            cmd.Parameters.AddWithValue("@endDate", new DateTime(9999, 12, 31));
            double prevClose = double.NaN;
            bool found = false;
            using (SqlDataReader r = cmd.ExecuteReader())
            {
                // The rows come in date order: the last one is the quote, the one before gives the change.
                while (r.Read())
                {
                    if (found)
                        prevClose = q.ClosePrice;
                    found = true;
                    q.MarketDate = (DateTime)r["marketDate"];
                    q.OpenPrice = (double)r["openPrice"];
                    q.HighPrice = (double)r["highPrice"];
                    q.LowPrice = (double)r["lowPrice"];
                    q.ClosePrice = (double)r["closePrice"];
                    q.Volume = (double)r["volume"];
                }
            }
            if (!found)
                return null;
            q.Change = double.IsNaN(prevClose) ? 0 : q.ClosePrice - prevClose;
            return q;
        }
    }
}

[XmlType(Namespace = "http://www.lordario.co.jp/WebService/StockQuoteService/")]
public class StockQuote
{
    public string Code;
    public string BrandName;
    public string MarketName;
    public DateTime MarketDate;
    public double OpenPrice;
    public double HighPrice;
    public double LowPrice;
    public double ClosePrice;
    public double Change;
    public double Volume;
}
