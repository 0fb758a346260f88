/*
 * Builds and renders a paged grid for a dictionary query. OnInit takes the live block and the
 * posted page from the request, callers queue extra where clauses, and Process builds the
 * statement, applies the clauses, checks the access right, declares the columns in a Wxf store and
 * copies every result row into it with a key string built from its primary key columns. Render
 * then writes one page of that store and a pager. The calls must come in that order: clauses are
 * applied only inside Process, and Render reads only what Process stored.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    // The grid of a dictionary query (USQL_CODE): its rows after the where clauses added, PageSize
    // a page; the page is posted in NAME_PAGE and kept in VIEW_STATUS. A click on a row posts
    // PICKUP with the row's PK_DATA where WxfLook_Up; the row of Pointer_Value is marked. The rows
    // are those the posted live block's user may see: none without the screen's ACCESS right.
    public class WebCellsPanel : XContext
    {
        /// <summary>
        /// Clauses are kept as delegates and run against the query builder inside Process, so they
        /// can be added before it exists; nothing removes them, so another Process call applies all
        /// of them again.
        /// </summary>
        private List<Action<ZZQLite>> _Clauses = new List<Action<ZZQLite>>();
        private Wxf _Wxf = new Wxf();

        private string _ZZMUKI_EDITION = "";
        public string ZZMUKI_EDITION
        {
            get { return _ZZMUKI_EDITION; }
            set { _ZZMUKI_EDITION = value; }
        }

        private string _Name = "Wxf";
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _USQL_CODE = "";
        public string USQL_CODE
        {
            get { return _USQL_CODE; }
            set { _USQL_CODE = value; }
        }

        private string _STATUS_CODE = "";
        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
        }

        private string _DbName = "";
        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        private string _VIEW_STATUS_CODE = "";
        public string VIEW_STATUS_CODE
        {
            get { return _VIEW_STATUS_CODE; }
            set { _VIEW_STATUS_CODE = value; }
        }

        private string _VIEW_STAGEU_CODE = "";
        public string VIEW_STAGEU_CODE
        {
            get { return _VIEW_STAGEU_CODE; }
            set { _VIEW_STAGEU_CODE = value; }
        }

        private string _ZZEventArgs = "";
        public string ZZEventArgs
        {
            get { return _ZZEventArgs; }
            set { _ZZEventArgs = value; }
        }

        private string _Pointer_Value = "";
        public string Pointer_Value
        {
            get { return _Pointer_Value; }
            set { _Pointer_Value = value; }
        }

        private bool _IsRender = true;
        public bool IsRender
        {
            get { return _IsRender; }
            set { _IsRender = value; }
        }

        private bool _WxfLook_Up = false;
        public bool WxfLook_Up
        {
            get { return _WxfLook_Up; }
            set { _WxfLook_Up = value; }
        }

        private int _PageSize = 15;
        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        private VContexts _VIEW_STATUS = new VContexts();
        public VContexts VIEW_STATUS
        {
            get { return _VIEW_STATUS; }
            set { _VIEW_STATUS = value; }
        }

        public void OnInit(HttpContext objHttpContext)
        {
            // A missing live block becomes empty rather than null; a missing page field leaves any
            // PAGE already in VIEW_STATUS as it was.
            ZZLiveBlock = objHttpContext.Request["ZZLiveBlock"] ?? "";
            string cPage = objHttpContext.Request[Name + "_PAGE"];
            if (cPage != null) VIEW_STATUS["PAGE"] = cPage;
        }

        public void AddSimpleWhereClause(string TABLE_NAME, string COLUMN_NAME, string Value)
        {
            _Clauses.Add(oZZQLite => oZZQLite.AddSimpleWhereClause(TABLE_NAME, COLUMN_NAME, Value));
        }

        public void AddXWhereClause(string Mode, string Columns, string Value)
        {
            _Clauses.Add(oZZQLite => oZZQLite.AddXWhereClause(Mode, Columns, Value));
        }

        public void Process()
        {
            ZZSQLStatement oStatement = new ZZSQLStatement();
            oStatement.Trans = Trans;
            oStatement.UID_CODE = UID_CODE;
            oStatement.ZZLiveBlock = ZZLiveBlock;
            oStatement.Process(USQL_CODE);
            ZZQLite oZZQLite = oStatement.oZZQLite;
            // Clauses run in the order they were added, after the statement is built and before
            // Make, so Make sees all of them.
            foreach (Action<ZZQLite> oClause in _Clauses) oClause(oZZQLite);
            oZZQLite.Make();

            ZZDocsPermission oDocsPermission = new ZZDocsPermission();
            oDocsPermission.Trans = Trans;
            // The right is checked for the LOGON_ID of the posted live block; without it the query
            // is never opened, but the columns below are still declared, so the grid keeps its
            // headers.
            bool bAccess = oDocsPermission.AccessRight(UID_CODE, XLiveManagement.getInstance().getLive(Trans, ZZLiveBlock)["LOGON_ID"], "ACCESS");

            ZZCOLUMN oColumn = new ZZCOLUMN();
            oColumn.Trans = Trans;
            List<int> oKeys = new List<int>();
            _Wxf.XDeclareStart();
            foreach (AttributeMapping oMapping in oZZQLite.AttributeMappings)
            {
                oColumn.getDefault(oMapping.TableName, oMapping.ColumnName);
                // The key position is taken before XDeclare adds the column, so Columns.Count is
                // the index this column is about to get, which is also its position in the result
                // row.
                if (oColumn.PK_COLUMN_BIT) oKeys.Add(_Wxf.Columns.Count);
                _Wxf.XDeclare(oMapping);
            }
            _Wxf.XDeclareFinal();

            QueryRows oRows = new QueryRows(Trans);
            oRows.CommandText = oZZQLite.SQLStatement;
            if (bAccess) oRows.Open();
            for (; !oRows.EOF; oRows.MoveNext())
            {
                _Wxf.AddNew();
                // Copies by position: the i-th declared column takes the i-th result field, so the
                // mappings must follow the order in which the SQL selects its columns.
                for (int i = 0; i < _Wxf.Columns.Count; i++) _Wxf[_Wxf.Columns[i].Name] = oRows[i];
                // Each key column gives the Base64 of COLUMN=VALUE, joined by '|', the same form
                // that VContexts.ToString writes; a key ADJ_NO with value A1 becomes the Base64 of
                // "ADJ_NO=A1".
                _Wxf.PK_DATA = string.Join("|", oKeys.ConvertAll(i => ZZGeneral.Base64Encoder(_Wxf.Columns[i].ColumnName + "=" + oRows[i])));
                _Wxf.Update();
            }
            oRows.Close();
        }

        public void Render(HtmlTextWriter objTextWriter, ZZCaptions objCaptions)
        {
            // Ceiling division with at least one page: 31 rows at 15 a page give (31+14)/15 = 3
            // pages, and 0 rows still give 1 page.
            int nPages = Math.Max(1, (_Wxf.Count + PageSize - 1) / PageSize);
            // The posted page is clamped into 1..nPages, so a missing or non-numeric PAGE, read as
            // 0, shows page 1, and a page past the end shows the last one.
            int nPage = Math.Min(Math.Max(1, VIEW_STATUS.getInteger("PAGE")), nPages);
            objTextWriter.Write("<table class=\"grid\" id=\"" + AComponent.E(Name) + "\"><tr>");
            // Header text comes from captions keyed by the screen's UID_CODE and "lbl_" plus the
            // column's Name, not from the SQL column names.
            foreach (AttributeMapping oMapping in _Wxf.Columns)
                objTextWriter.Write("<th>" + AComponent.E(objCaptions.Caption(UID_CODE, "lbl_" + oMapping.Name)) + "</th>");
            objTextWriter.Write("</tr>");
            // Rows from (nPage-1)*PageSize up to the smaller of nPage*PageSize and Count: page 3
            // of 31 rows covers only index 30.
            for (int i = (nPage - 1) * PageSize; i < Math.Min(nPage * PageSize, _Wxf.Count); i++)
            {
                // Move loads the stored row and its PK_DATA, so the indexer and PK_DATA below read
                // row i.
                _Wxf.Move(i);
                objTextWriter.Write("<tr" + (_Wxf.PK_DATA == Pointer_Value ? " class=\"current\"" : "")
                    + (WxfLook_Up ? " onclick=\"Post('PICKUP','VIEW','" + AComponent.E(_Wxf.PK_DATA) + "')\"" : "") + ">");
                // Cells are formatted with the invariant culture, so decimals use '.' whatever the
                // server culture is.
                foreach (AttributeMapping oMapping in _Wxf.Columns)
                    objTextWriter.Write("<td>" + AComponent.E(Convert.ToString(_Wxf[oMapping.Name], System.Globalization.CultureInfo.InvariantCulture)) + "</td>");
                objTextWriter.Write("</tr>");
            }
            // The current page is written back as NAME_PAGE, so the next post, read in OnInit,
            // stays on it; each link calls the page's Page script with the grid name and page
            // number.
            objTextWriter.Write("</table><div class=\"pager\"><input type=\"hidden\" name=\"" + AComponent.E(Name) + "_PAGE\" value=\"" + nPage + "\">");
            for (int p = 1; p <= nPages; p++)
                objTextWriter.Write(p == nPage ? " <b>" + p + "</b>" : " <a href=\"javascript:Page('" + AComponent.E(Name) + "'," + p + ")\">" + p + "</a>");
            objTextWriter.Write("</div>");
        }
    }
}
