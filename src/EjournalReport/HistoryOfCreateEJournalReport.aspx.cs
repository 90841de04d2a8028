/*
 * Builds an HTML report that compares, for each shop and sale date in a history table, the counts
 * of receipts and full-tax invoices with the counts of their electronic-journal copies. A search
 * click turns the chosen shop and dates into yyyy-MM-dd strings and stores them in session. It
 * then runs five aggregate queries plus the history query on one connection and renders the rows
 * as an HTML string in a label, 50 per page. The page links reload the page with a query-string
 * page number, and Page_Load rebuilds the table from the stored session values. The connection
 * opens on every load and closes on unload, so each query method depends on Page_Load having run
 * first.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class EjournalReport_HistoryOfCreateEJournalReport : System.Web.UI.Page
{
    /// <summary>
    /// Replaced in Page_Load by the connection from db.EstablishConnection(); every query method
    /// reads this field, and Page_Unload closes it.
    /// </summary>
    MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection();
    POSMySQL.POSControl.CDBUtil db = new POSMySQL.POSControl.CDBUtil();
    /// <summary>
    /// Inserted directly into the inline styles of the generated table: the header row background
    /// and the per-shop summary row background.
    /// </summary>
    public String columnHeaderColor = "#507093";
    public String summaryColor = "#EBEBEB";

    /// <summary>
    /// Server controls matched by ID to the page markup; the code below reads their values or
    /// writes to them.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    
    protected global::System.Web.UI.WebControls.DropDownList ddListShop;
    
    protected global::System.Web.UI.WebControls.TextBox txtStartDate;
    
    protected global::System.Web.UI.WebControls.Image ImStartDate;
    
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    
    protected global::System.Web.UI.WebControls.TextBox txtEndDate;
    
    protected global::System.Web.UI.WebControls.Image ImEndDate;
    
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;
    
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    
    protected global::System.Web.UI.WebControls.Button btnSearch;
    
    protected global::System.Web.UI.WebControls.Label lbError;
    
    protected global::System.Web.UI.WebControls.Label lbTable;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl chkPermission;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // Defaults the language to 2, which selects the second set of headers and the second
        // no-data text in genHistoryOfCreateEJournalTable.
        if (Session["LangID"] == null)
            Session["LangID"] = 2;

        try
        {
            int lang = Convert.ToInt32(Session["LangID"]);
            int page = 1;
            // Opens the connection on every request, postbacks included, so that btnSearch_Click,
            // which runs after Page_Load, finds it ready.
            conn = db.EstablishConnection();

            // On postbacks the dropdown keeps its items from view state, so it is filled only on
            // the first request. Without this guard the items would be inserted again on each
            // postback.
            if (!this.Page.IsPostBack)
            {
                createDDListShop();

                // A page link arrives as a plain GET with ?page=N, so the filters come from the
                // session values that btnSearch_Click stored. If no search was done in this
                // session, Session["PageShopId"] is null, ToString throws, and the message appears
                // in lbError.
                if (Request.QueryString["page"] != null)
                {
                    page = Convert.ToInt32(Request.QueryString["page"]);
                    createHistoryOfCreateEJournalTable(Session["PageShopId"].ToString(), Session["PageStartDate"].ToString(), Session["PageEndDate"].ToString(), lang, page);
                }
            }
        }
        catch (Exception ex)
        {
            lbError.Text = ex.Message + " : " + ex.StackTrace;
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        // Pairs with EstablishConnection in Page_Load, so the connection is released at the end of
        // each request.
        conn.Close();
    }

    /// <summary>
    /// Each productlevel row becomes an item whose text is "Code : Name" and whose value is its
    /// ProductLevelID. "All Shop" is inserted last at index 0, which pushes the shops down one
    /// place, so it becomes the first and default entry.
    /// </summary>
    protected void createDDListShop()
    {
        DataTable rs = new DataTable();
        rs = getShopData();

        for (int i = 0; i < rs.Rows.Count; i++)
        {
            ddListShop.Items.Insert(i, rs.Rows[i]["ProductLevelCode"].ToString() + " : " + rs.Rows[i]["ProductLevelName"].ToString());
            ddListShop.Items[i].Value = rs.Rows[i]["ProductLevelID"].ToString();
        }
        ddListShop.Items.Insert(0, "All Shop");
        // The value -1 is the sentinel that every query builder treats as "no shop filter".
        ddListShop.Items[0].Value = "-1";
    }

    /// <summary>
    /// Parses each comma-separated piece as an Int64 and writes it back in invariant form. For
    /// example, " 3, 12" becomes "3,12". A piece that is not a whole number, empty pieces included,
    /// throws FormatException, which the callers' catch blocks report.
    /// </summary>
    private static String formatIdList(String ids)
    {
        String[] parts = ids.Split(',');
        for (int i = 0; i < parts.Length; i++)
            parts[i] = Int64.Parse(parts[i].Trim(), System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        return String.Join(",", parts);
    }

    /// <summary>
    /// Returns the non-deleted shops. On failure it shows the error and returns an empty table, so
    /// the dropdown stays at "All Shop" and the report renders no shop groups.
    /// </summary>
    protected DataTable getShopData()
    {
        String sqlGetShop = "";
        DataTable rs = new DataTable();

        try
        {
            sqlGetShop = "select * from productlevel where deleted=0";

            rs = db.List(sqlGetShop, conn);
        }
        catch (Exception ex)
        {
            lbError.Text = ex.Message + " : " + ex.StackTrace;
        }

        return rs;
    }

    /// <summary>
    /// Loads the history rows that drive the report: one row per shop and sale date, carrying
    /// GenStatus and Description. Blank dates and a shop of "" or -1 leave out that filter. The
    /// ordering puts the newest date first within each shop.
    /// </summary>
    protected DataTable getHistoryData(String shopId, String startDate, String endDate)
    {
        String sqlGetHistory = "";
        DataTable rs = new DataTable();

        try
        {
            sqlGetHistory = "SELECT *";
            sqlGetHistory += "\r\n FROM historyofcreateejournal";
            sqlGetHistory += "\r\n WHERE 1=1";

            if (shopId != "" && shopId != "-1")
                sqlGetHistory += "\r\n AND ShopID = " + formatIdList(shopId);

            if (startDate != "")
                sqlGetHistory += "\r\n AND SaleDate >= '" + startDate + "'";

            if (endDate != "")
                sqlGetHistory += "\r\n AND SaleDate <= '" + endDate + "'";

            sqlGetHistory += "\r\n ORDER BY ShopID,SaleDate DESC";
            
            rs = db.List(sqlGetHistory, conn);
        }
        catch (Exception ex)
        {
            lbError.Text = ex.Message + " : " + ex.StackTrace;
        }

        return rs;
    }

    /// <summary>
    /// Lists each distinct (TransactionID, ComputerID) bill that passes the status and ReceiptID
    /// filters. createHistoryOfCreateEJournalTable uses the list to limit the e-journal count to
    /// these same bills. Unlike its siblings it has no catch, so a query error propagates to the
    /// caller's handler.
    /// </summary>
    protected DataTable getBillTransaction(String shopId, String genStartDate, String genEndDate)
    {
        String sqlBillTran = "";

        sqlBillTran = "SELECT DISTINCT TransactionID,ComputerID";
        sqlBillTran += "\r\n FROM ordertransaction";
        sqlBillTran += "\r\n WHERE 1=1";
        sqlBillTran += "\r\n AND TransactionStatusID IN(2,5,8)";
        sqlBillTran += "\r\n AND ReceiptID>0";

        if (genStartDate != "")
            sqlBillTran += "\r\n AND SaleDate >= '" + genStartDate + "'";

        if (genEndDate != "")
            sqlBillTran += "\r\n AND SaleDate <= '" + genEndDate + "'";

        if (shopId != "" && shopId != "-1")
            sqlBillTran += "\r\n AND ShopID = " + formatIdList(shopId);

        sqlBillTran += "\r\n ORDER BY TransactionID,ComputerID DESC";

        return db.List(sqlBillTran, conn);
    }

    /// <summary>
    /// Counts distinct bills per shop and sale date with the same filters as getBillTransaction,
    /// giving the "receipt amount" column.
    /// </summary>
    protected DataTable getTotalBillTransaction(String shopId, String genStartDate, String genEndDate)
    {
        String sqlBillTran = "";

        sqlBillTran = "SELECT ShopID,SaleDate,COUNT(DISTINCT TransactionID,ComputerID) AS TotalBill";
        sqlBillTran += "\r\n FROM ordertransaction";
        sqlBillTran += "\r\n WHERE 1=1";
        sqlBillTran += "\r\n AND TransactionStatusID IN(2,5,8)";
        sqlBillTran += "\r\n AND ReceiptID>0";

        if (genStartDate != "")
            sqlBillTran += "\r\n AND SaleDate >= '" + genStartDate + "'";

        if (genEndDate != "")
            sqlBillTran += "\r\n AND SaleDate <= '" + genEndDate + "'";

        if (shopId != "" && shopId != "-1")
            sqlBillTran += "\r\n AND ShopID = " + formatIdList(shopId);

        sqlBillTran += "\r\n GROUP BY ShopID,SaleDate";
        sqlBillTran += "\r\n ORDER BY ShopID,SaleDate DESC";

        return db.List(sqlBillTran, conn);
    }

    /// <summary>
    /// Counts distinct e-journal bills per shop and date. transId and compId are parallel comma
    /// lists, and entry i of each forms one pair. For example, "101,102" and "1,3" give
    /// "(NULL,NULL),(101,1),(102,3)". The pairs are pasted into the SQL without conversion, and
    /// compId needs at least as many entries as transId.
    /// </summary>
    protected DataTable getTotalBillEPrintReceipt(String shopId, String genDate, String toDate, String transId, String compId)
    {
        String sqlBillEPrint = "";

        sqlBillEPrint = "SELECT ShopID,SaleDate,COUNT(DISTINCT TransactionID,ComputerID) AS TotalBill";
        sqlBillEPrint += "\r\n FROM eprintreceipttransactiondetail";
        sqlBillEPrint += "\r\n WHERE 1=1";

        if (genDate != "")
            sqlBillEPrint += "\r\n AND SaleDate >= '" + genDate + "'";

        if (toDate != "")
            sqlBillEPrint += "\r\n AND SaleDate <= '" + toDate + "'";

        if (shopId != "" && shopId != "-1")
            sqlBillEPrint += "\r\n AND ShopID IN("+ formatIdList(shopId) +")";

        // "-1" turns off the bill filter. The only caller passes the joined list, which is never
        // "-1", so the filter always applies.
        if (transId != "-1")
        {
            String[] tranIds = transId.Split(',');
            String[] compIds = compId.Split(',');
            // The leading pair keeps the IN list valid when transId is empty; the loop condition
            // then adds nothing and no e-journal rows are counted.
            String billIds = "(NULL,NULL)"; //matches no bill

            for (int i = 0; transId != "" && i < tranIds.Length; i++)
                billIds += ",(" + tranIds[i] + "," + compIds[i] + ")";

            sqlBillEPrint += "\r\n AND (TransactionID,ComputerID) IN(" + billIds + ")";
        }

        sqlBillEPrint += "\r\n GROUP BY ShopID,SaleDate";
        sqlBillEPrint += "\r\n ORDER BY ShopID,SaleDate DESC";

        return db.List(sqlBillEPrint, conn);
    }

    /// <summary>
    /// Counts distinct full-tax invoices per shop and InvoiceDate. The renderer matches InvoiceDate
    /// against the history row's SaleDate.
    /// </summary>
    protected DataTable getTotalBillTransactionFullTax(String shopId, String genDate, String toDate)
    {
        String sqlBillTran = "";

        sqlBillTran = "SELECT ShopID,InvoiceDate,COUNT(DISTINCT FullTaxInvoiceID,FullTaxInvoiceComputerID) AS TotalBill";
        sqlBillTran += "\r\n FROM ordertransactionfulltaxinvoice";
        sqlBillTran += "\r\n WHERE 1=1";

        if (genDate != "")
            sqlBillTran += "\r\n AND InvoiceDate >= '" + genDate + "'";

        if (toDate != "")
            sqlBillTran += "\r\n AND InvoiceDate <= '" + toDate + "'";

        if (shopId != "" && shopId != "-1")
            sqlBillTran += "\r\n AND ShopID IN(" + formatIdList(shopId) + ")";

        sqlBillTran += "\r\n GROUP BY ShopID,InvoiceDate";
        sqlBillTran += "\r\n ORDER BY ShopID,InvoiceDate DESC";

        return db.List(sqlBillTran, conn);
    }

    /// <summary>
    /// Counts the e-journal copies of full-tax invoices per shop and InvoiceDate. It has the same
    /// shape as getTotalBillTransactionFullTax but no bill-pair filter.
    /// </summary>
    protected DataTable getTotalBillEPrintReceiptFullTax(String shopId, String genDate, String toDate)
    {
        String sqlEPrintFull = "";

        sqlEPrintFull = "SELECT ShopID,InvoiceDate,COUNT(DISTINCT FullTaxInvoiceID,FullTaxInvoiceComputerID) AS TotalBill";
        sqlEPrintFull += "\r\n FROM eprintfulltaxinvoicedetail";
        sqlEPrintFull += "\r\n WHERE 1=1";

        if (genDate != "")
            sqlEPrintFull += "\r\n AND InvoiceDate >= '" + genDate + "'";

        if (toDate != "")
            sqlEPrintFull += "\r\n AND InvoiceDate <= '" + toDate + "'";

        if (shopId != "" && shopId != "-1")
            sqlEPrintFull += "\r\n AND ShopID IN(" + formatIdList(shopId) + ")";

        sqlEPrintFull += "\r\n GROUP BY ShopID,InvoiceDate";
        sqlEPrintFull += "\r\n ORDER BY ShopID,InvoiceDate DESC";

        return db.List(sqlEPrintFull, conn);
    }

    /// <summary>
    /// Starts a new search at page 1. The filters are saved to session before rendering so that the
    /// page links, which do not post the form, can repeat the same query.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        String shopId = ddListShop.SelectedValue;
        String startDate = txtStartDate.Text;
        String endDate = txtEndDate.Text;
        String genStartDate = "";
        String genEndDate = "";
        int lang = Convert.ToInt32(Session["LangID"]);
        int page = 1;

        try
        {
            Session["PageShopId"] = shopId;

            if (startDate != "")
                genStartDate = Convert.ToDateTime(startDate).ToString("yyyy-MM-dd");

            Session["PageStartDate"] = genStartDate;

            if (endDate != "")
                genEndDate = Convert.ToDateTime(endDate).ToString("yyyy-MM-dd");

            Session["PageEndDate"] = genEndDate;

            createHistoryOfCreateEJournalTable(shopId, genStartDate, genEndDate, lang, page);
        }
        catch (Exception ex)
        {
            lbError.Text = ex.Message + " : " + ex.StackTrace;
        }
    }

    /// <summary>
    /// Gathers every data set the renderer needs, then writes the resulting HTML into lbTable. The
    /// bill-pair list has to be built before getTotalBillEPrintReceipt runs, because that query
    /// filters on it.
    /// </summary>
    protected void createHistoryOfCreateEJournalTable(String shopId, String startDate, String endDate, int lang, int page)
    {
        String genTranID = "";
        String genCompID = "";
        StringBuilder rsTable = new StringBuilder();
        DataTable rs = new DataTable();
        DataTable rsShop = new DataTable();
        DataTable rsTranBill = new DataTable();
        DataTable rsEPrintBill = new DataTable();
        DataTable rsTranBillFull = new DataTable();
        DataTable rsEPrintBillFull = new DataTable();
        DataTable rsBillTran = new DataTable();

        rsBillTran = getBillTransaction(shopId, startDate, endDate);

        // Joins the bill pairs into two comma lists in the same row order, so that position i in
        // genTranID and in genCompID names one bill.
        for (int i = 0; i < rsBillTran.Rows.Count; i++)
        {
            if (i != 0)
            {
                genTranID += ",";
                genCompID += ",";
            }
            genTranID += rsBillTran.Rows[i]["TransactionID"].ToString();
            genCompID += rsBillTran.Rows[i]["ComputerID"].ToString();
        }
        
        rsShop = getShopData();
        rsTranBill = getTotalBillTransaction(shopId, startDate, endDate);
        rsEPrintBill = getTotalBillEPrintReceipt(shopId, startDate, endDate, genTranID, genCompID);
        rsTranBillFull = getTotalBillTransactionFullTax(shopId, startDate, endDate);
        rsEPrintBillFull = getTotalBillEPrintReceiptFullTax(shopId, startDate, endDate);
        rs = getHistoryData(shopId, startDate, endDate);
        rsTable = genHistoryOfCreateEJournalTable(rs, rsShop, rsTranBill, rsEPrintBill, rsTranBillFull, rsEPrintBillFull, lang, page);
        lbTable.Text = rsTable.ToString();
    }

    /// <summary>
    /// Renders the report as HTML. Shops are visited in productlevel order, and each shop's history
    /// rows get a bold summary row followed by one row per date. The paging counter runs across all
    /// shops, and # shows a running count that continues from shop to shop.
    /// </summary>
    protected StringBuilder genHistoryOfCreateEJournalTable(DataTable rs, DataTable rsShop, DataTable rsTranBill, DataTable rsEPrintBill, DataTable rsTranBillFull, DataTable rsEPrintBillFull, int lang, int page)
    {
        String error = "No data.";
        String filterCondition = "";
        String genColor = "";
        // With 50 rows per page, page 2 gives start=50 and end=100.
        int recordPerPage = 50;
        int amountPage = 0;
        int from = 0;
        int to = 0;

        int start = (page * recordPerPage) - recordPerPage; //start count in table
        int end = (page * recordPerPage);               //end count in table
        int condition = 0;                       //count loop for condition
        int count = 0;                            //count loop

        DataRow[] foundRow = null;
        DataRow[] foundRowTrans = null;
        DataRow[] foundRowEPrints = null;
        DataRow[] foundRowTransFull = null;
        DataRow[] foundRowEPrintsFull = null;

        StringBuilder newTable = new StringBuilder();

        //check page
        amountPage = rs.Rows.Count / recordPerPage;
        if (rs.Rows.Count % recordPerPage != 0)
            amountPage++;

        // Language 2 switches the no-data text. The "Receipt Number" header stays the same in both
        // languages.
        if (lang == 2)
            error = "ไม่มีข้อมูล";

        newTable.Append("<table class='text' id='tdHistory' cellspacing='0' align='Left' border='1' style='border-collapse:collapse;'>");
        newTable.Append("<tbody>");
        newTable.Append("<tr class='smallTdHeader' style='min-width:980px;color:White;background-color:" + columnHeaderColor + ";font-weight:bold;height: 40px;'>");
        newTable.Append("<th align='center' style='min-width:60px;'>#</th>");

        if (lang == 2)
        {
            newTable.Append("<th align='center' style='min-width:150px;'>วันที่</th>");
            newTable.Append("<th align='center' style='min-width:150px;'>จำนวนใบเสร็จ</th>");
            newTable.Append("<th align='center' style='min-width:150px;'>จำนวน E-Journal</th>");
            newTable.Append("<th align='center' style='min-width:150px;'>จำนวน Full Tax Invoice</th>");
            newTable.Append("<th align='center' style='min-width:150px;'>จำนวน Full Tax E-Journal</th>");
            newTable.Append("<th align='center' style='min-width:250px;'>สถานะ</th>");
        }
        else
        {
            newTable.Append("<th align='center' style='min-width:150px;'>Date</th>");
            newTable.Append("<th align='center' style='min-width:150px;'>Receipt Amount</th>");
            newTable.Append("<th align='center' style='min-width:150px;'>E-Journal Amount</th>");
            newTable.Append("<th align='center' style='min-width:150px;'>Full Tax Invoice Amount</th>");
            newTable.Append("<th align='center' style='min-width:150px;'>Full Tax E-Journal Amount</th>");
            newTable.Append("<th align='center' style='min-width:250px;'>Status</th>");
        }

        newTable.Append("<th align='center' style='min-width:120px;'>Receipt Number</th>");
        newTable.Append("</tr>");

        if (rs.Rows.Count == 0)
        {
            newTable.Append("<tr style='min-width:980px;height: 23px;'>");
            // colspan 8 spans all eight columns: #, date, the four counts, status and receipt
            // number.
            newTable.Append("<td colspan='8' align='center'>" + error + "</td>");
            newTable.Append("</tr>");
        }
        else
        {
            count = 0;

            for (int i = 0; i < rsShop.Rows.Count; i++)
            {
                filterCondition = "ShopID=" + rsShop.Rows[i]["ProductLevelID"].ToString();

                foundRow = rs.Select(filterCondition);

                // A shop with no history rows is skipped completely, including its summary row.
                if (foundRow.GetUpperBound(0) >= 0)
                {
                    // condition holds the number of rows rendered before this shop. The header is
                    // shown when that number is in [start, end), while a data row is tested after
                    // incrementing, against (start, end]. On page 2 a shop whose rows begin at the
                    // 61st row gets its header (60 is in [50,100)), and its rows 61..100 are
                    // shown.
                    if (condition >= start && condition < end)
                    {
                        newTable.Append("<tr style='min-width:980px;height: 23px; background-color: " + summaryColor + ";font-weight: bold;'>");
                        newTable.Append("<td colspan='8' align='left'>" + rsShop.Rows[i]["ProductLevelCode"].ToString() + " : " +
                                rsShop.Rows[i]["ProductLevelName"].ToString() + "</td>");
                        newTable.Append("</tr>");
                    }

                    for (int j = 0; j < foundRow.Length; j++)
                    {
                        // condition and count are incremented for every row, shown or not, so the
                        // page window and the # column stay correct on later pages.
                        condition++;
                        count++;
                        genColor = "";

                        // Looks up the aggregate rows for this shop and date. Each aggregate query
                        // groups by shop and date, and the first match supplies the count; no
                        // match shows "Not Found".
                        filterCondition = "ShopID=" + rsShop.Rows[i]["ProductLevelID"].ToString() + " AND SaleDate='#" +
                            foundRow[j]["SaleDate"] + "#'";
                        foundRowTrans = rsTranBill.Select(filterCondition);
                        foundRowEPrints = rsEPrintBill.Select(filterCondition);

                        // The full-tax tables are keyed by InvoiceDate, so they are matched
                        // against the history row's SaleDate.
                        filterCondition = "ShopID=" + rsShop.Rows[i]["ProductLevelID"].ToString() + " AND InvoiceDate='#" +
                            foundRow[j]["SaleDate"] + "#'";
                        foundRowTransFull = rsTranBillFull.Select(filterCondition);
                        foundRowEPrintsFull = rsEPrintBillFull.Select(filterCondition);

                        // GenStatus "1" colours the row green and "99" colours it pink; any other
                        // value leaves it uncoloured.
                        if (foundRow[j]["GenStatus"].ToString() == "1")
                        {
                            genColor = "background-color: #6AFB92;";
                        }
                        else if (foundRow[j]["GenStatus"].ToString() == "99")
                        {
                            genColor = "background-color: #FAAFBA;";
                        }

                        if (condition > start && condition <= end)
                        {
                            newTable.Append("<tr style='min-width:980px;height: 23px;" + genColor + "'>");
                            newTable.Append("<td align='center'>" + count + "</td>");

                            if (foundRow[j]["SaleDate"].ToString() != "")
                                newTable.Append("<td align='center'>" + Convert.ToDateTime(foundRow[j]["SaleDate"]).ToString("dd MMMM yyyy", System.Globalization.CultureInfo.InvariantCulture) + "</td>");
                            else
                                newTable.Append("<td align='center'>-</td>");

                            if (foundRowTrans.GetUpperBound(0) >= 0)
                                newTable.Append("<td align='right'>" + Convert.ToDecimal(foundRowTrans[0]["TotalBill"]).ToString("#,##0") + "</td>");
                            else
                                newTable.Append("<td align='center'>Not Found</td>");

                            if (foundRowEPrints.GetUpperBound(0) >= 0)
                                newTable.Append("<td align='right'>" + Convert.ToDecimal(foundRowEPrints[0]["TotalBill"]).ToString("#,##0") + "</td>");
                            else
                                newTable.Append("<td align='center'>Not Found</td>");

                            if (foundRowTransFull.GetUpperBound(0) >= 0)
                                newTable.Append("<td align='right'>" + Convert.ToDecimal(foundRowTransFull[0]["TotalBill"]).ToString("#,##0") + "</td>");
                            else
                                newTable.Append("<td align='center'>Not Found</td>");

                            if (foundRowEPrintsFull.GetUpperBound(0) >= 0)
                                newTable.Append("<td align='right'>" + Convert.ToDecimal(foundRowEPrintsFull[0]["TotalBill"]).ToString("#,##0") + "</td>");
                            else
                                newTable.Append("<td align='center'>Not Found</td>");

                            // Description is placed into the HTML as stored.
                            newTable.Append("<td align='left'>" + foundRow[j]["Description"].ToString() + "</td>");
                            // Opens ViewReceiptNumber.aspx in a new window for this shop and date,
                            // with the date formatted yyyy-MM-dd. Convert.ToDateTime is applied
                            // here even when SaleDate is blank.
                            newTable.Append("<td align='center'><a href=\"javascript:void(0);" +
                                "window.open('ViewReceiptNumber.aspx?shopId=" + rsShop.Rows[i]["ProductLevelID"].ToString() +
                                "&date=" + Convert.ToDateTime(foundRow[j]["SaleDate"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) +
                                "', '_blank', 'toolbar=no, location=yes, directories=no, status=no, menubar=no, scrollbars=yes, resizable=no, copyhistory=yes, width=900, height=600');\">View</a></td>");
                            newTable.Append("</tr>");
                        }
                    }
                }
            }

            // create page button
            if (rs.Rows.Count > recordPerPage)
            {
                // Selects the block of five page numbers that contains page. Page 7 gives from=6
                // and to=10. A multiple of five stays in the block it ends: page 5 gives 1..5, and
                // page 10 gives 6..10.
                if (page % 5 != 0)
                {
                    from = 5 * (page / 5) + 1;
                    to = 5 * (page / 5) + 5;
                }
                else
                {
                    from = page - 5 + 1;
                    to = page;
                }

                newTable.Append("<tr><td align='right' colspan='8'>");
                for (int i = 1; i <= amountPage; i++)
                {
                    // Outside the first block, "first" and a "..." link to the last page of the
                    // previous block come before the block. With from=6, "..." goes to page 5.
                    if (i > 5 && i == from)
                    {
                        newTable.Append("<a href='HistoryOfCreateEJournalReport.aspx?page=1' onClick='submitForm();'>first </a>");
                        newTable.Append("<a href='HistoryOfCreateEJournalReport.aspx?page=" + (from - 1) + "' onClick='submitForm();'>... </a>");
                    }

                    if (i >= from && i <= to)
                    {
                        if (i != page)
                        {
                            newTable.Append("<a href='HistoryOfCreateEJournalReport.aspx?page=" + i + "' onClick='submitForm();'>" + i + "</a>");
                        }
                        else
                        {
                            // The current page is written as plain text rather than a link.
                            newTable.Append(i);
                        }
                    }

                    // "..." to the next block and "last" follow the block only when to is reached
                    // and is not the final page. With amountPage=8 and page 7, i never equals
                    // to=10, so the bar ends at 8 without these links.
                    if (i == to && i != amountPage)
                    {
                        newTable.Append("<a href='HistoryOfCreateEJournalReport.aspx?page=" + (to + 1) + "' onClick='submitForm();'> ...</a>");
                        newTable.Append("<a href='HistoryOfCreateEJournalReport.aspx?page=" + amountPage + "' onClick='submitForm();'> last</a>");
                    }

                    // Separates the page numbers with spaces; no space follows the last one.
                    if (i != amountPage)
                        newTable.Append(" ");
                }
                newTable.Append("</td></tr>");
            }
        }

        newTable.Append("</tbody>");
        newTable.Append("</table>");
        
        return newTable;
    }
}
