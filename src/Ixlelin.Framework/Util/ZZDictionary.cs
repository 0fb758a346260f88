/*
 * Reads the dictionary tables that drive a screen: column defaults, user settings, document and
 * data rights, session identity, captions, key columns, serial numbers, custom fields and field
 * dependencies. Most classes extend XContext and query through its Trans, so Trans (and, where a
 * query uses them, UID_CODE or ZZLOGON_ID) must be set before their methods run. XLiveManagement
 * and ZZCaptions instead open a StreamContext on their own DbName. ZZDataPermission turns a user's
 * security codes into equality filters on ZSECURITY_CODE1 to 6, either on a Condition or on a
 * ZZQLite query.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    // The defaults table ZZDEFAULT: a column's default for the screen, where no value is given.
    public class ZZDefault : XContext
    {
        private XConvert _Convert = new XConvert();
        /// <summary>
        /// Maps column name to default value for this screen; it stays null until the first Default
        /// call, then is loaded once and reused, so UID_CODE and Trans must be set before the first
        /// lookup and a later change of UID_CODE is not seen.
        /// </summary>
        private VContexts _Defaults;

        private string Default(string COLUMN_NAME)
        {
            if (_Defaults == null)
            {
                _Defaults = new VContexts();
                // A later ZZDEFAULT row with the same COLUMN_NAME overwrites an earlier one, so
                // the last row read wins.
                foreach (VContexts oRow in VContexts.Load(Trans, "COLUMN_NAME, DEFAULT_VALUE", "ZZDEFAULT WHERE UID_CODE = {0}", UID_CODE))
                    _Defaults[oRow["COLUMN_NAME"]] = oRow["DEFAULT_VALUE"];
            }
            return _Defaults[COLUMN_NAME];
        }

        /// <summary>
        /// A blank or whitespace-only text counts as not given, so "  " yields the column's
        /// default.
        /// </summary>
        public string getDefault(string COLUMN_NAME, string Value) { return Util.IsNullOrEmpty(Value) ? Default(COLUMN_NAME) : Value; }
        /// <summary>
        /// Zero counts as not given: getDefault("QTY", 0) with a stored default "5" returns 5, and
        /// an unparsable default gives 0 through ToInt; an explicit 0 is replaced whenever a
        /// default exists.
        /// </summary>
        public int getDefault(string COLUMN_NAME, int Value) { return Value != 0 ? Value : _Convert.ToInt(Default(COLUMN_NAME)); }
        public decimal getDefault(string COLUMN_NAME, decimal Value) { return Value != 0 ? Value : _Convert.ToDecimal(Default(COLUMN_NAME)); }
        /// <summary>
        /// DateTime.MinValue counts as not given, matching what XConvert.ToDateTime gives for an
        /// empty date.
        /// </summary>
        public DateTime getDefault(string COLUMN_NAME, DateTime Value) { return Value != DateTime.MinValue ? Value : _Convert.ToDateTime(Default(COLUMN_NAME)); }
    }

    // The settings table ZZSETTING: the user's own value of a setting, else everyone's (LOGON_ID '').
    public class ZZSetting : XContext
    {
        public bool getBoolean(string SETTING_CODE, string Default)
        {
            // LOGON_ID DESC puts the user's own row ahead of the shared '' row, since any
            // non-empty id sorts after ''.
            List<VContexts> oRows = VContexts.Load(Trans, "SETTING_VALUE",
                "ZZSETTING WHERE SETTING_CODE = {0} AND LOGON_ID IN ('', {1}) ORDER BY LOGON_ID DESC", SETTING_CODE, ZZLOGON_ID);
            // Only the first row is read, falling back to Default when neither row exists; "yes"
            // in any letter case gives true, any other text false.
            return (oRows.Count > 0 ? oRows[0]["SETTING_VALUE"] : Default).ToUpper() == "YES";
        }
    }

    // The document rights ZZDOCSPERM: ACCESS, ADDNEW, UPDATE, DELETE, SECURITY_CODE of a user on a screen.
    public class ZZDocsPermission : XContext
    {
        public bool AccessRight(string UID_CODE, string LOGON_ID, string RIGHT_CODE)
        {
            // True only when a row for exactly this screen, user and right exists; unlike settings
            // and captions there is no shared '' fallback.
            return VContexts.Load(Trans, "RIGHT_CODE", "ZZDOCSPERM WHERE UID_CODE = {0} AND LOGON_ID = {1} AND RIGHT_CODE = {2}",
                UID_CODE, LOGON_ID, RIGHT_CODE).Count > 0;
        }
    }

    // The data rights ZZDATAPERM of a user on a table: the security codes that the rows the user
    // sees must bear and that the rows the user adds get, and the security right they get.
    public class ZZDataPermission : XContext
    {
        private string _TABLE_NAME = "";
        public string TABLE_NAME
        {
            get { return _TABLE_NAME; }
            set { _TABLE_NAME = value; }
        }

        /// <summary>
        /// Holds the rights stored by DataAccessRight for UpdateCondition and DeleteCondition;
        /// until that runs it is the empty VContexts made here.
        /// </summary>
        private VContexts _ACCESS_AUTH = new VContexts();
        public VContexts ACCESS_AUTH
        {
            get { return _ACCESS_AUTH; }
        }

        private VContexts Rights(string TABLE_NAME)
        {
            // When a user has several rows for the table, only the first returned is used.
            List<VContexts> oRows = VContexts.Load(Trans,
                "SECURITY_CODE1, SECURITY_CODE2, SECURITY_CODE3, SECURITY_CODE4, SECURITY_CODE5, SECURITY_CODE6, SECURITY_RIGHT",
                "ZZDATAPERM WHERE LOGON_ID = {0} AND TABLE_NAME = {1}", ZZLOGON_ID, TABLE_NAME);
            return oRows.Count > 0 ? oRows[0] : new VContexts();
        }

        private static void Restrict(Condition objCondition, VContexts objAuth)
        {
            // Each of codes 1 to 6 is checked on its own; a non-empty code adds an equality on
            // ZSECURITY_CODEn, so a user with only SECURITY_CODE2 "A" is limited to rows whose
            // ZSECURITY_CODE2 is "A", and blank codes leave their column unrestricted.
            for (int i = 1; i <= 6; i++)
            {
                if (objAuth["SECURITY_CODE" + i] != "") objCondition.Equals("ZSECURITY_CODE" + i, objAuth["SECURITY_CODE" + i]);
            }
        }

        // The same restriction on the rows of a dictionary query.
        public void AccessClause(ZZQLite objZZQLite)
        {
            // Rights are read fresh for the current TABLE_NAME here, not taken from ACCESS_AUTH.
            VContexts oAuth = Rights(_TABLE_NAME);
            for (int i = 1; i <= 6; i++)
            {
                if (oAuth["SECURITY_CODE" + i] != "") objZZQLite.AddSimpleWhereClause(_TABLE_NAME, "ZSECURITY_CODE" + i, oAuth["SECURITY_CODE" + i]);
            }
        }

        /// <summary>
        /// Must run before UpdateCondition or DeleteCondition, which use the rights it stores;
        /// AccessCondition queries again on every call instead.
        /// </summary>
        public void DataAccessRight() { _ACCESS_AUTH = Rights(_TABLE_NAME); }
        public void AccessCondition(Condition objCondition) { Restrict(objCondition, Rights(_TABLE_NAME)); }
        public void UpdateCondition(Condition objCondition) { Restrict(objCondition, _ACCESS_AUTH); }
        public void DeleteCondition(Condition objCondition) { Restrict(objCondition, _ACCESS_AUTH); }
    }

    // The live blocks ZZLIVEBK: who a signed-in session is (LOGON_ID, LOGON_LANG).
    public class XLiveManagement
    {
        /// <summary>
        /// One instance shared by the whole process, so its DbName is shared too.
        /// </summary>
        private static XLiveManagement _Instance = new XLiveManagement();
        public static XLiveManagement getInstance()
        {
            return _Instance;
        }

        private string _DbName = "";
        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        public VContexts this[string LIVE_BLOCK]
        {
            // Each indexer read opens a new StreamContext on DbName, whereas getLive runs on the
            // caller's StreamContext.
            get { return getLive(new StreamContext(_DbName), LIVE_BLOCK); }
        }

        public VContexts getLive(StreamContext Trans, string LIVE_BLOCK)
        {
            List<VContexts> oRows = VContexts.Load(Trans, "LOGON_ID, LOGON_LANG", "ZZLIVEBK WHERE LIVE_BLOCK = {0}", LIVE_BLOCK);
            return oRows.Count > 0 ? oRows[0] : new VContexts();
        }
    }

    // The captions ZZCAPTION: a screen's own caption of a label, else the common one (UID_CODE '').
    public class ZZCaptions
    {
        private Dictionary<string, string> _Captions = new Dictionary<string, string>();

        private string _DbName = "";
        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        public void LoadCaption()
        {
            // Keys are "UID_CODE|LABEL_ID", so common captions with UID_CODE '' sit under
            // "|LABEL_ID"; loading again adds to the dictionary and a row with the same key
            // replaces the earlier caption.
            foreach (VContexts oRow in VContexts.Load(new StreamContext(_DbName), "UID_CODE, LABEL_ID, CAPTION", "ZZCAPTION"))
                _Captions[oRow["UID_CODE"] + "|" + oRow["LABEL_ID"]] = oRow["CAPTION"];
        }

        public string Caption(string UID_CODE, string LABEL_ID)
        {
            string cCaption;
            // Falls back in two steps: for screen "SO01" and label "CUST" it tries "SO01|CUST",
            // then the common "|CUST", and last returns "CUST" itself.
            return _Captions.TryGetValue(UID_CODE + "|" + LABEL_ID, out cCaption) ? cCaption : Caption(LABEL_ID);
        }

        public string Caption(string LABEL_ID)
        {
            string cCaption;
            return _Captions.TryGetValue("|" + LABEL_ID, out cCaption) ? cCaption : LABEL_ID;
        }
    }

    // The column keys ZZCOLUMN: whether a column is part of its table's key.
    public class ZZCOLUMN : XContext
    {
        private bool _PK_COLUMN_BIT = false;
        public bool PK_COLUMN_BIT
        {
            get { return _PK_COLUMN_BIT; }
        }

        public void getDefault(string TABLE_NAME, string COLUMN_NAME)
        {
            List<VContexts> oRows = VContexts.Load(Trans, "PK_COLUMN_BIT", "ZZCOLUMN WHERE TABLE_NAME = {0} AND COLUMN_NAME = {1}", TABLE_NAME, COLUMN_NAME);
            // False when the column has no ZZCOLUMN row.
            _PK_COLUMN_BIT = oRows.Count > 0 && oRows[0].getBoolean("PK_COLUMN_BIT");
        }
    }

    // The next serial number of the rows linked to a header, and the detail key made of it.
    public class ZZHDKeyLib : XContext
    {
        private List<string> _Links = new List<string>();
        private List<object> _Values = new List<object>();

        public void LNK_COLUMN(string COLUMN_NAME, string Value)
        {
            // Each placeholder index equals its value's position in _Values:
            // LNK_COLUMN("ORDER_NO", "A1") then LNK_COLUMN("LINE", "2") give "ORDER_NO = {0}" and
            // "LINE = {1}" with values A1 and 2.
            _Links.Add(COLUMN_NAME + " = {" + _Values.Count + "}");
            _Values.Add(Value);
        }

        private string _LNK_COLUMN_VALUE = "";
        public string LNK_COLUMN_VALUE
        {
            get { return _LNK_COLUMN_VALUE; }
            set { _LNK_COLUMN_VALUE = value; }
        }

        private string _PREFIX_CODE = "";
        public string PREFIX_CODE
        {
            get { return _PREFIX_CODE; }
            set { _PREFIX_CODE = value; }
        }

        private int _LAST_NO = 0;
        public int LAST_NO
        {
            get { return _LAST_NO; }
        }

        public string DT_NO
        {
            // Six digits with leading zeros: LAST_NO 7 gives "000007"; a number above 999999 keeps
            // all its digits.
            get { return _LAST_NO.ToString("000000"); }
        }

        public void getSerial(string TABLE_NAME)
        {
            // The links added by LNK_COLUMN are joined with AND and must be added first; the next
            // number is one past the largest SERIAL_NO among the linked rows.
            VContexts oRow = VContexts.Load(Trans, "MAX(SERIAL_NO)", TABLE_NAME + " WHERE " + string.Join(" AND ", _Links), _Values.ToArray())[0];
            _LAST_NO = oRow.getInteger("MAX(SERIAL_NO)") + 1;
        }
    }

    // The custom fields ZZCDF configured for a screen.
    public class ZZCDF : XContext
    {
        private List<VContexts> _ZZCDFS = new List<VContexts>();
        public List<VContexts> ZZCDFS
        {
            get { return _ZZCDFS; }
        }

        public void Process()
        {
            // Replaces the list on every call, with the fields in ORDINAL order.
            _ZZCDFS = VContexts.Load(Trans, "CDF_CODE, CDF_NAME01, CDF_TP_CODE, CDF_LENGTH, DECIMAL_POINT, STATUS_CODE, COLUMN_NULLABLE, LABEL_ID, ORDINAL",
                "ZZCDF WHERE UID_CODE = {0} ORDER BY ORDINAL", UID_CODE);
        }
    }

    // The field dependencies ZZXDEPEND of a screen: CONTROL_NAME is cleared when DEPEND_NAME changes.
    public class XDepend : XContext
    {
        private List<VContexts> _Depends = new List<VContexts>();
        public List<VContexts> Depends
        {
            get { return _Depends; }
        }

        public void Process()
        {
            // Replaces the list on every call.
            _Depends = VContexts.Load(Trans, "CONTROL_NAME, DEPEND_NAME", "ZZXDEPEND WHERE UID_CODE = {0}", UID_CODE);
        }
    }

    public class XOption : XContext
    {
    }
}
