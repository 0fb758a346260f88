/*
 * Builds a SELECT from a query defined in the dictionary. ZZSQLStatement.Process reads the FROM
 * and ORDER text from ZZUSQL and the columns from ZZUSQLCOL, fills a ZZQLite that shares its Trans
 * and Restrict, then has ZZDataPermission add the live block user's security-code filters. The
 * caller may add more filters to oZZQLite with AddSimpleWhereClause or AddXWhereClause and then
 * calls Make, which joins columns, FROM, filters, order and limit into SQLStatement. Trans,
 * ZZLiveBlock and Restrict must be set before Process.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    // A query of the dictionary (ZZUSQL, its columns in ZZUSQLCOL), ready to be filtered and made,
    // restricted by the data rights of the live block's user on the table of its first column.
    public class ZZSQLStatement : XContext
    {
        /// <summary>
        /// Copied into the ZZQLite during Process, so a change made afterwards does not reach the
        /// query.
        /// </summary>
        private int _Restrict = 0;
        public int Restrict
        {
            get { return _Restrict; }
            set { _Restrict = value; }
        }

        private ZZQLite _ZZQLite;
        public ZZQLite oZZQLite
        {
            get { return _ZZQLite; }
        }

        public void Process(string USQL_CODE)
        {
            List<VContexts> oQuery = VContexts.Load(Trans, "FROM_TEXT, ORDER_TEXT", "ZZUSQL WHERE USQL_CODE = {0}", USQL_CODE);
            // An unknown query code raises a LogisticException with the code as both name and
            // reference.
            if (oQuery.Count == 0) throw new LogisticException(USQL_CODE, "DataNotFd", USQL_CODE);

            _ZZQLite = new ZZQLite();
            _ZZQLite.Trans = Trans;
            _ZZQLite.FROM_TEXT = oQuery[0]["FROM_TEXT"];
            _ZZQLite.ORDER_TEXT = oQuery[0]["ORDER_TEXT"];
            _ZZQLite.Restrict = _Restrict;
            foreach (VContexts oColumn in VContexts.Load(Trans, "TABLE_NAME, COLUMN_NAME", "ZZUSQLCOL WHERE USQL_CODE = {0} ORDER BY ORDINAL", USQL_CODE))
            {
                AttributeMapping oMapping = new AttributeMapping();
                oMapping.TableName = oColumn["TABLE_NAME"];
                oMapping.ColumnName = oColumn["COLUMN_NAME"];
                _ZZQLite.AttributeMappings.Add(oMapping);
            }

            ZZDataPermission oDataPermission = new ZZDataPermission();
            oDataPermission.Trans = Trans;
            oDataPermission.ZZLOGON_ID = XLiveManagement.getInstance().getLive(Trans, ZZLiveBlock)["LOGON_ID"];
            // The table of the first column in ORDINAL order decides which data rights apply; a
            // query with no columns gets an empty table name.
            oDataPermission.TABLE_NAME = _ZZQLite.AttributeMappings.Count > 0 ? _ZZQLite.AttributeMappings[0].TableName : "";
            oDataPermission.AccessClause(_ZZQLite);
        }
    }

    // The SQL of a query: its columns, its FROM, the where clauses added to it, its order and limit.
    public class ZZQLite : XContext
    {
        /// <summary>
        /// Filters joined with AND by Make; each is added whole and none is ever removed.
        /// </summary>
        private List<string> _Wheres = new List<string>();

        private List<AttributeMapping> _AttributeMappings = new List<AttributeMapping>();
        public List<AttributeMapping> AttributeMappings
        {
            get { return _AttributeMappings; }
            set { _AttributeMappings = value; }
        }

        private string _FROM_TEXT = "";
        public string FROM_TEXT
        {
            get { return _FROM_TEXT; }
            set { _FROM_TEXT = value; }
        }

        private string _ORDER_TEXT = "";
        public string ORDER_TEXT
        {
            get { return _ORDER_TEXT; }
            set { _ORDER_TEXT = value; }
        }

        /// <summary>
        /// Row limit of the query; 0 or less leaves out the LIMIT clause.
        /// </summary>
        private int _Restrict = 0;
        public int Restrict
        {
            get { return _Restrict; }
            set { _Restrict = value; }
        }


        private string _SQLStatement = "";
        public string SQLStatement
        {
            get { return _SQLStatement; }
        }

        private static string Quote(string Column)
        {
            // Trims, doubles any double quote and quotes each dotted part separately, so C.NAME
            // becomes "C"."NAME".
            return "\"" + Column.Trim().Replace("\"", "\"\"").Replace(".", "\".\"") + "\"";
        }

        public void AddSimpleWhereClause(string TABLE_NAME, string COLUMN_NAME, string Value)
        {
            _Wheres.Add(Quote(TABLE_NAME + "." + COLUMN_NAME) + " = " + Trans.Bind(Value));
        }

        // Rows whose value of one of the columns (a ';' list with ZZLOOKUP_ANY_COLUMN) holds the text.
        public void AddXWhereClause(string Mode, string Columns, string Value)
        {
            if (Util.IsNullOrEmpty(Value) || Util.IsNullOrEmpty(Columns)) return;
            string cValue = Trans.Bind(Value);
            List<string> oOrs = new List<string>();
            // With ZZLOOKUP_ANY_COLUMN the columns are split on ';' and blank entries skipped; any
            // other mode treats Columns as a single column.
            foreach (string cColumn in (Mode == "ZZLOOKUP_ANY_COLUMN" ? Columns.Split(';') : new string[] { Columns }))
            {
                // lower on both sides makes instr a case-insensitive substring test, so the value
                // "ab" matches "Abc".
                if (!Util.IsNullOrEmpty(cColumn)) oOrs.Add("instr(lower(" + Quote(cColumn) + "), lower(" + cValue + ")) > 0");
            }
            // The alternatives are bracketed so the OR stays inside this filter when Make joins
            // all filters with AND; for C.NAME;C.CODE this adds (instr(lower("C"."NAME"), …) > 0
            // OR instr(lower("C"."CODE"), …) > 0).
            if (oOrs.Count > 0) _Wheres.Add("(" + string.Join(" OR ", oOrs) + ")");
        }

        public void Make()
        {
            // Rebuilt from the current state on each call, so filters added after Make need
            // another Make; ORDER BY is left out when ORDER_TEXT is empty.
            _SQLStatement = "SELECT " + string.Join(", ", AttributeMappings.ConvertAll(m => Quote(m.TableName + "." + m.ColumnName)))
                + " FROM " + FROM_TEXT
                + (_Wheres.Count == 0 ? "" : " WHERE " + string.Join(" AND ", _Wheres))
                + (ORDER_TEXT == "" ? "" : " ORDER BY " + ORDER_TEXT)
                + (Restrict > 0 ? " LIMIT " + Restrict : "");
        }
    }
}
