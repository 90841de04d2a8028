// Runs against the site that start.sh serves, on the data of seed.sql.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Drives the report page over HTTP with real form posts and checks fragments of the returned HTML.
/// </summary>
public class ReportTests
{
    const String Report = "HistoryOfCreateEJournalReport.aspx";

    /// <summary>
    /// The cookie container sends back cookies set by earlier requests, so a later GET in the same
    /// test carries the session of the preceding search. xUnit builds a new instance, and so a
    /// fresh container, for each test.
    /// </summary>
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
    {
        BaseAddress = new Uri("http://127.0.0.1:8080/EjournalReport/")
    };

    String Get(String url)
    {
        return client.GetStringAsync(url).Result;
    }

    String Search(String shopId, String startDate, String endDate)
    {
        Dictionary<String, String> form = new Dictionary<String, String>();
        // A first GET collects the hidden fields whose names start with two underscores, such as
        // __VIEWSTATE. Posting them back together with the button's name makes the request a
        // postback that fires the search. The pattern only matches attributes in the order name,
        // id, value.
        foreach (Match m in Regex.Matches(Get(Report), "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
            form[m.Groups[1].Value] = m.Groups[2].Value;
        form["ddListShop"] = shopId;
        form["txtStartDate"] = startDate;
        form["txtEndDate"] = endDate;
        form["btnSearch"] = "Search";
        return client.PostAsync(Report, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
    }

    // the numbered rows of a table: "#|date"
    static String[] Rows(String html)
    {
        // Only rows whose style begins with min-width:980px;height: 23px; are matched, so header
        // and shop-name rows are skipped.
        return Regex.Matches(html, "<tr style='min-width:980px;height: 23px;[^>]*><td align='center'>(\\d+)</td><td align='center'>([^<]*)</td>")
            .Select(m => m.Groups[1].Value + "|" + m.Groups[2].Value).ToArray();
    }

    static String Error(String html)
    {
        // The non-greedy match stops at the first closing span. An empty string comes back when
        // the label is not found.
        return Regex.Match(html, "<span id=\"lbError\"[^>]*>([\\s\\S]*?)</span>").Groups[1].Value;
    }

    [Fact]
    public void ShopListHasAllShopThenShopsNotDeleted()
    {
        String[] options = Regex.Matches(Get(Report), "<option value=\"([^\"]*)\">([^<]*)</option>")
            .Select(m => m.Groups[1].Value + "=" + m.Groups[2].Value).ToArray();
        // Shop 3 is absent from the expected list, and the -1 entry comes first.
        Assert.Equal(new[] { "-1=All Shop", "1=S01 : Shop One", "2=S02 : Shop Two", "4=S04 : Big Shop" }, options);
    }

    [Fact]
    public void SearchShowsCountsAndStatusPerShopAndDate()
    {
        String html = Search("-1", "2026-01-01", "2026-01-02");
        Assert.Contains("<th align='center' style='min-width:150px;'>วันที่</th>", html);
        // S01's name row is followed directly by a row coloured #FAAFBA.
        Assert.Contains("<td colspan='8' align='left'>S01 : Shop One</td></tr><tr style='min-width:980px;height: 23px;background-color: #FAAFBA;", html);
        Assert.Contains("<td align='center'>02 January 2026</td><td align='center'>Not Found</td><td align='center'>Not Found</td>", html);
        Assert.Contains("background-color: #6AFB92;'><td align='center'>2</td><td align='center'>01 January 2026</td>" +
            "<td align='right'>2</td><td align='right'>1</td><td align='right'>2</td><td align='right'>1</td><td align='left'>Create complete</td>", html);
        Assert.Contains("<td colspan='8' align='left'>S02 : Shop Two</td></tr>", html);
        // Each listed shop and date links to ViewReceiptNumber with the date in yyyy-MM-dd form.
        Assert.Contains("ViewReceiptNumber.aspx?shopId=2&date=2026-01-01", html);
        // Numbering runs on across shop groups, with the later date first within a shop.
        Assert.Equal(new[] { "1|02 January 2026", "2|01 January 2026", "3|01 January 2026" }, Rows(html));
    }

    [Fact]
    public void SearchOfOneShopShowsOnlyThatShop()
    {
        String html = Search("2", "2026-01-01", "2026-01-02");
        Assert.Contains("S02 : Shop Two", html);
        Assert.DoesNotContain("S01 : Shop One</td>", html);
        Assert.Equal(new[] { "1|01 January 2026" }, Rows(html));
    }

    [Fact]
    public void DayWithoutReceiptsCountsNoEJournal()
    {
        Assert.Contains("<td align='center'>02 January 2026</td><td align='center'>Not Found</td><td align='center'>Not Found</td>", Search("1", "2026-01-02", "2026-01-02"));
    }

    [Fact]
    public void SearchWithNoDataShowsNoDataRow()
    {
        Assert.Contains("<td colspan='8' align='center'>ไม่มีข้อมูล</td>", Search("-1", "2025-01-01", "2025-01-31"));
    }

    [Fact]
    public void SearchOverFiftyRowsIsPaged()
    {
        // The range spans 51 days: 31 in January and 20 in February. Page 1 holds the newest 50
        // days, from 20 February at row 1 down to 2 January at row 50.
        String[] rows = Rows(Search("4", "2027-01-01", "2027-02-20"));
        Assert.Equal(50, rows.Length);
        Assert.Equal("1|20 February 2027", rows[0]);
        Assert.Equal("50|02 January 2027", rows[49]);

        // The second page is fetched by plain GET and leaves only 1 January as row 51. It shows
        // page 1 as a link and page 2 as plain text.
        String html = Get(Report + "?page=2");
        Assert.Equal(new[] { "51|01 January 2027" }, Rows(html));
        Assert.Contains("<a href='HistoryOfCreateEJournalReport.aspx?page=1' onClick='submitForm();'>1</a> 2</td>", html);
    }

    [Fact]
    public void SearchOfExactlyFiftyRowsShowsThemAllOnOnePage()
    {
        // Ending on 19 February gives exactly 50 days, which fills one page with no page links.
        String html = Search("4", "2027-01-01", "2027-02-19");
        Assert.Equal(50, Rows(html).Length);
        Assert.DoesNotContain("?page=", html);
    }

    [Fact]
    public void EmptyEndDateIsMarkedAndStillCountsReceipts()
    {
        String html = Search("1", "2026-01-01", "");
        Assert.Contains("<span id=\"RequiredFieldValidator2\" style=\"color:Red;\">*</span>", html);
        // The required-field star appears, yet the 1 January row still shows its count of 2.
        Assert.Contains("<td align='center'>01 January 2026</td><td align='right'>2</td>", html);
    }

    [Fact]
    public void DateBoxesHaveCalendarPopupAndValidator()
    {
        String html = Get(Report);
        foreach (String box in new[] { "Start", "End" })
        {
            // Finds the hidden date input whose onchange copies its value into the text box. An
            // empty group means no such input exists.
            String picker = Regex.Match(html, "<input type='date' id='(\\w+)'[^>]*onchange=\"document.getElementById\\('txt" + box + "Date'\\).value=this.value;\"").Groups[1].Value;
            Assert.NotEqual("", picker);
            // The image button must open that same input through showPicker.
            Assert.Contains("document.getElementById('Im" + box + "Date').onclick=function(){document.getElementById('" + picker + "').showPicker();}", html);
        }
        Assert.Contains("<span id=\"RequiredFieldValidator1\" style=\"color:Red;\">*</span>", Search("-1", "", "2026-01-01"));
    }

    [Fact]
    public void BadDateIsShownInError()
    {
        String html = Search("-1", "not a date", "2026-01-01");
        // The error label's stack trace names Convert.ToDateTime, and no table rows are rendered.
        Assert.Contains("Convert.ToDateTime", Error(html));
        Assert.Empty(Rows(html));
    }
}

public class ViewReceiptNumberTests
{
    readonly HttpClient client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/EjournalReport/") };

    String View(String query)
    {
        return client.GetStringAsync("ViewReceiptNumber.aspx?" + query).Result;
    }

    [Fact]
    public void ListsTheCountedReceiptsOfTheShopsDay()
    {
        // Header cells use th, so only data rows with two numeric cells match.
        String[] rows = Regex.Matches(View("shopId=1&date=2026-01-01"), "<td align='center'>(\\d+)</td><td align='center'>(\\d+)</td>")
            .Select(m => m.Groups[1].Value + "|" + m.Groups[2].Value).ToArray();
        Assert.Equal(new[] { "1|101", "2|102" }, rows);
    }

    [Fact]
    public void EmptyDayShowsNoDataRow()
    {
        // 2 January has no listed receipts, and a new session defaults to language 2, so the Thai
        // no-data row appears.
        Assert.Contains("<td colspan='2' align='center'>ไม่มีข้อมูล</td>", View("shopId=1&date=2026-01-02"));
    }

    [Fact]
    public void ShopIdThatIsNotANumberIsShownInError()
    {
        // The decoded shopId is 1 OR 1=1, which Convert.ToInt32 rejects. The error label is filled
        // and no receipt row such as 101 is rendered.
        String html = View("shopId=1%20OR%201=1&date=2026-01-01");
        Assert.Matches("<span id=\"lbError\"[^>]*>[^<]+", html);
        Assert.DoesNotContain("<td align='center'>101</td>", html);
    }
}
