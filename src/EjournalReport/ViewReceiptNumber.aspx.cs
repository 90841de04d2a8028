/*
 * Renders an HTML table of the receipt numbers one shop issued on one sale date. Page_Load reads
 * the shop id and date from the query string and opens a connection into the conn field. It then
 * queries the order transactions and writes the built table into lbTable. Any exception in these
 * steps goes to lbError instead. Page_Unload closes the shared connection.
 */
using System;
using System.Data;
using System.Text;

public class EjournalReport_ViewReceiptNumber : System.Web.UI.Page
{
    /// <summary>
    /// Starts as an unopened connection and is replaced by the open one from EstablishConnection.
    /// Page_Unload closes whichever object it holds, even when Page_Load failed before opening.
    /// </summary>
    MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection();
    POSMySQL.POSControl.CDBUtil db = new POSMySQL.POSControl.CDBUtil();
    public String columnHeaderColor = "#507093";

    protected global::System.Web.UI.WebControls.Label lbError;

    protected global::System.Web.UI.WebControls.Label lbTable;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A new session defaults to language 2, which makes genReceiptNumberTable use the Thai
        // no-data message.
        if (Session["LangID"] == null)
            Session["LangID"] = 2;

        try
        {
            int lang = Convert.ToInt32(Session["LangID"]);
            // A missing shopId converts to 0. A non-numeric one throws FormatException here,
            // before any query runs.
            int shopId = Convert.ToInt32(Request.QueryString["shopId"]);
            // Parsing and reformatting means only a date written as yyyy-MM-dd with invariant
            // digits reaches the SQL text. Unparseable input throws here.
            String saleDate = Convert.ToDateTime(Request.QueryString["date"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            conn = db.EstablishConnection();

            // The query runs before the table is built, so a database error leaves lbTable empty
            // and shows only the error.
            lbTable.Text = genReceiptNumberTable(getReceiptNumber(shopId, saleDate), lang).ToString();
        }
        catch (Exception ex)
        {
            lbError.Text = ex.Message + " : " + ex.StackTrace;
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        conn.Close();
    }

    protected DataTable getReceiptNumber(int shopId, String saleDate)
    {
        String sqlReceipt = "";

        // DISTINCT lists each transaction, computer and receipt combination once, however many
        // order rows share it. The same ReceiptID from two computers still gives two rows.
        sqlReceipt = "SELECT DISTINCT TransactionID,ComputerID,ReceiptID";
        sqlReceipt += "\r\n FROM ordertransaction";
        sqlReceipt += "\r\n WHERE 1=1";
        // Only rows with status 2, 5 or 8 and a positive receipt id are listed.
        sqlReceipt += "\r\n AND TransactionStatusID IN(2,5,8)";
        sqlReceipt += "\r\n AND ReceiptID>0";
        sqlReceipt += "\r\n AND SaleDate = '" + saleDate + "'";
        sqlReceipt += "\r\n AND ShopID = " + shopId;
        sqlReceipt += "\r\n ORDER BY ReceiptID";

        return db.List(sqlReceipt, conn);
    }

    protected StringBuilder genReceiptNumberTable(DataTable rs, int lang)
    {
        String error = "No data.";
        StringBuilder newTable = new StringBuilder();

        if (lang == 2)
            error = "ไม่มีข้อมูล";

        newTable.Append("<table class='text' id='tdReceipt' cellspacing='0' align='Left' border='1' style='border-collapse:collapse;'>");
        newTable.Append("<tbody>");
        newTable.Append("<tr class='smallTdHeader' style='color:White;background-color:" + columnHeaderColor + ";font-weight:bold;height: 40px;'>");
        newTable.Append("<th align='center' style='min-width:60px;'>#</th>");
        newTable.Append("<th align='center' style='min-width:150px;'>Receipt Number</th>");
        newTable.Append("</tr>");

        // With no rows, one cell spanning both columns carries the message and the loop below
        // appends nothing.
        if (rs.Rows.Count == 0)
        {
            newTable.Append("<tr style='height: 23px;'>");
            newTable.Append("<td colspan='2' align='center'>" + error + "</td>");
            newTable.Append("</tr>");
        }

        for (int i = 0; i < rs.Rows.Count; i++)
        {
            newTable.Append("<tr style='height: 23px;'>");
            // Rows are numbered from 1 in ReceiptID order. For example, receipts 101 and 102 give
            // rows 1|101 and 2|102.
            newTable.Append("<td align='center'>" + (i + 1) + "</td>");
            newTable.Append("<td align='center'>" + rs.Rows[i]["ReceiptID"].ToString() + "</td>");
            newTable.Append("</tr>");
        }

        newTable.Append("</tbody>");
        newTable.Append("</table>");

        return newTable;
    }
}
