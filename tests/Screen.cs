/*
 * Plays a browser against UID08021BUI for the tests. The constructor rebuilds the one SQLite
 * database named by ZZGeneral.DbName, and the static helpers seed and read it over their own
 * connections. Open and then Post send form requests, and each answer is kept in Html. Post
 * rebuilds its form from the Html of the page before, so a test starts with Open, and each post
 * carries the state the last page held. Because every test deletes and rebuilds the same file, the
 * assembly attribute turns off running tests in parallel.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Mono.Data.Sqlite;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
    // UID08021B as a browser uses it: each request runs UID08021BUI as the web host does (OnInit,
    // Process, Render), and each post carries back the form of the page before it.
    public class Screen
    {
        /// <summary>
        /// Sent as ZZLiveBlock by Open unless a test passes another value.
        /// </summary>
        public const string LIVE_BLOCK = "DEMO-LIVE-BLOCK";
        /// <summary>
        /// The page of the last request. Post reads its form from here, so it finds no fields
        /// before Open has run.
        /// </summary>
        public string Html = "";

        // A new database from the shipped SQL, with the adjustment ADJ1 in warehouse WH1.
        public Screen()
        {
            // Clears pooled connections so that none kept from an earlier test still holds the
            // file being deleted.
            SqliteConnection.ClearAllPools();
            File.Delete(ZZGeneral.DbName());
            Exec(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "IXLELIN.sql")));
            // Uses VALUES by position, so this follows the ADJHDTM column order in the script. The
            // tests expect R-77, ADJ, the date and WH1 back on the screen, and some change the
            // status 'O'.
            Exec("INSERT INTO ADJHDTM VALUES ('ADJ1', 'R-77', 'ADJ', '2026-12-01 00:00:00', 'WH1', 'O')");
        }

        public static void Exec(string Sql)
        {
            // Each call opens its own connection outside any unit of work, so the statement
            // commits before the screen's next request reads the file.
            using (SqliteConnection oConnection = new SqliteConnection("Data Source=" + ZZGeneral.DbName()))
            {
                oConnection.Open();
                // Masters relies on one call running several statements separated by semicolons.
                using (SqliteCommand oCommand = new SqliteCommand(Sql, oConnection)) oCommand.ExecuteNonQuery();
            }
        }

        public static string Scalar(string Sql)
        {
            using (SqliteConnection oConnection = new SqliteConnection("Data Source=" + ZZGeneral.DbName()))
            {
                oConnection.Open();
                // Convert.ToString turns null and DBNull into "", so a query with no row reads as
                // "". COUNT(*) over an empty table reads "0".
                using (SqliteCommand oCommand = new SqliteCommand(Sql, oConnection)) return Convert.ToString(oCommand.ExecuteScalar());
            }
        }

        public static void Line(string ADJ_DT, int SERIAL_NO, string ITEM_NO, string ADJ_NO = "ADJ1", string ZSECURITY_CODE1 = "")
        {
            // TRANS_QTY is set to the serial number, so Line("000002", 2, ...) stores quantity 2.
            // EditDeleteTest's Stored reads that back as "000002:2:CNT:".
            Exec("INSERT INTO ADJDTLM (ADJ_NO, ADJ_DT, SERIAL_NO, ITEM_NO, UOM_CODE, TRANS_QTY, REFX_NO, REASN_CODE, ZSECURITY_CODE1) VALUES ('"
                + ADJ_NO + "', '" + ADJ_DT + "', " + SERIAL_NO + ", '" + ITEM_NO + "', 'PCS', " + SERIAL_NO + ", 'R-77', 'CNT', '" + ZSECURITY_CODE1 + "')");
        }

        // An item with two names and a unit, a location of WH1 and one of WH2, a colour, a size, a reason.
        public static void Masters()
        {
            // The tests lean on these exact values: B-01 belongs to WH2, not the header's WH1, and
            // anything other than RED, M, CNT, PCS or BOLT-10 is missing from its master.
            Exec("INSERT INTO PARTBLM VALUES ('BOLT-10', 'Bolt 10 mm', 'Zinc plated', 'PCS'); INSERT INTO UOMTBLM VALUES ('PCS');"
                + "INSERT INTO WHLOCTM VALUES ('WH1', 'A-01'), ('WH2', 'B-01'); INSERT INTO COLORTM VALUES ('RED');"
                + "INSERT INTO SIZECDM VALUES ('M'); INSERT INTO REASNTM VALUES ('CNT')");
        }

        public bool Editable(string Name)
        {
            // Takes the first input or textarea carrying the name. A field that is missing counts
            // as not editable.
            Match oMatch = Regex.Match(Html, "<(input|textarea)[^>]* name=\"" + Name + "\"[^>]*>");
            return oMatch.Success && !oMatch.Value.Contains(" readonly");
        }

        // Opens the screen as the header tab hands it over: the live block, the panel state with the
        // header's XADJ_NO and the link to the adjustment, then the tab's ACTIVETAB.
        public string Open(string ADJ_NO = "ADJ1", string Event = "ACTIVETAB", string LiveBlock = LIVE_BLOCK)
        {
            NameValueCollection oValues = new NameValueCollection();
            oValues["ZZLiveBlock"] = LiveBlock;
            // The panel state is the Base64 of "UID08021A.XADJ_NO=" followed by the adjustment,
            // for example "UID08021A.XADJ_NO=ADJ1".
            oValues["ZZPanels"] = ZZGeneral.Base64Encoder("UID08021A.XADJ_NO=" + ADJ_NO);
            oValues["lnk_ADJDTLM_ADJ_NO"] = ADJ_NO;
            oValues["ZZEventArgs"] = Event;
            oValues["ZZEventStatus"] = "VIEW";
            return Request(oValues);
        }

        // Posts the form of the page shown, with the event and the fields given (NAME, VALUE, ...).
        public string Post(string Event, string Status, string Opts = "", params string[] Fields)
        {
            NameValueCollection oValues = new NameValueCollection();
            // Reads inputs whose type comes first and whose name comes before the value, skipping
            // checkboxes. When a name repeats, the later value wins.
            foreach (Match oMatch in Regex.Matches(Html, "<input type=\"(?!checkbox)[a-z]+\" name=\"([^\"]+)\"[^>]*? value=\"([^\"]*)\""))
                oValues[oMatch.Groups[1].Value] = HttpUtility.HtmlDecode(oMatch.Groups[2].Value);
            foreach (Match oMatch in Regex.Matches(Html, "<textarea name=\"([^\"]+)\"[^>]*>([^<]*)</textarea>"))
                oValues[oMatch.Groups[1].Value] = HttpUtility.HtmlDecode(oMatch.Groups[2].Value);
            // A select posts its selected option, or the first option when none is selected.
            foreach (Match oMatch in Regex.Matches(Html, "<select name=\"([^\"]+)\"[^>]*><option value=\"([^\"]*)\"(.*?)</select>"))
            {
                Match oSelected = Regex.Match(oMatch.Value, "<option value=\"([^\"]*)\" selected");
                oValues[oMatch.Groups[1].Value] = oSelected.Success ? oSelected.Groups[1].Value : oMatch.Groups[2].Value;
            }
            // Switching status with a DEFAULT post sends the form's Txt_ fields empty. For
            // example, DEFAULT ADDNEW from a page in VIEW blanks the item. The page must then hold
            // a form table, or Substring(-1) throws.
            if (Event == "DEFAULT" && Status != oValues["ZZVIEW_STATUS_CODE"])
            {
                // Skip(1) leaves the first Txt_ name found from the form table onward with its
                // page value.
                foreach (Match oMatch in Regex.Matches(Html.Substring(Html.IndexOf("<table class=\"form\">")), "name=\"(Txt_[^\"]+)\"").Cast<Match>().Skip(1))
                    oValues[oMatch.Groups[1].Value] = "";
            }
            oValues["ZZEventArgs"] = Event;
            oValues["ZZEventStatus"] = Status;
            oValues["ZZEventOpts"] = Opts;
            // The given pairs go in last, so they override the page's values. An odd count of
            // strings throws IndexOutOfRangeException.
            for (int i = 0; i < Fields.Length; i += 2) oValues[Fields[i]] = Fields[i + 1];
            return Request(oValues);
        }

        private string Request(NameValueCollection Values)
        {
            List<string> oQuery = new List<string>();
            foreach (string cName in Values) oQuery.Add(cName + "=" + HttpUtility.UrlEncode(Values[cName]));
            StringWriter oOutput = new StringWriter();
            // Each request gets a new HttpContext, with the form sent as the query string and the
            // response writing into the same StringWriter the page is rendered to.
            HttpContext.Current = new HttpContext(new HttpRequest("UID08021B.aspx", "http://127.0.0.1/UID08021B.aspx", string.Join("&", oQuery)),
                new HttpResponse(oOutput));
            UID08021BUI oAction = new UID08021BUI();
            oAction.OnInit(HttpContext.Current);
            oAction.Process();
            HtmlTextWriter oWriter = new HtmlTextWriter(oOutput);
            oAction.Render(oWriter);
            // Flushes the HtmlTextWriter so everything rendered is in oOutput before it is read.
            oWriter.Flush();
            // Clears the context so nothing of this request is seen after it ends.
            HttpContext.Current = null;
            return Html = oOutput.ToString();
        }

        public string Field(string Name)
        {
            // The value has to follow the name within the same tag. Textareas are matched by their
            // content instead.
            Match oMatch = Regex.Match(Html, "name=\"" + Name + "\"[^>]*? value=\"([^\"]*)\"|<textarea name=\"" + Name + "\"[^>]*>([^<]*)<");
            // Only one alternative can match, so joining the two groups gives that value. With no
            // match both are empty and the result is "".
            return HttpUtility.HtmlDecode(oMatch.Groups[1].Value + oMatch.Groups[2].Value);
        }

        public string ViewStatus
        {
            get { return Field("ZZVIEW_STATUS_CODE"); }
        }

        // The messages shown, as "NAME CODE" each.
        public List<string> Messages()
        {
            List<string> oMessages = new List<string>();
            // The title of each list item, in page order; tests compare the whole list, order
            // included.
            foreach (Match oMatch in Regex.Matches(Html, "<li title=\"([^\"]*)\">")) oMessages.Add(oMatch.Groups[1].Value);
            return oMessages;
        }

        // The grid's rows, as the values of their item column.
        public List<string> GridItems()
        {
            List<string> oItems = new List<string>();
            // The item is taken as the fourth cell of each grid row that posts PICKUP; the row key
            // in group 1 is not used here.
            foreach (Match oMatch in Regex.Matches(Html, "<tr[^>]*onclick=\"Post\\('PICKUP','VIEW','([^']*)'\\)\">(?:<td>[^<]*</td>){3}<td>([^<]*)</td>"))
                oItems.Add(oMatch.Groups[2].Value);
            return oItems;
        }

        public string GridPK(string ITEM_NO)
        {
            // Gives the key of the first row whose fourth cell is that item, or "" when no row has
            // it.
            return Regex.Match(Html, "onclick=\"Post\\('PICKUP','VIEW','([^']*)'\\)\">(?:<td>[^<]*</td>){3}<td>" + ITEM_NO + "</td>").Groups[1].Value;
        }
    }
}
