/*
 * Provides the string bags the framework passes around: VContexts maps names to strings, never
 * returns null, writes itself out as Base64 pairs and loads query rows; Spliter parses such text
 * back into a VContexts; Wxf holds a declared column list and object rows behind a cursor for the
 * grid. VContexts.ToString and a Spliter with DecodeBase64 form a matching pair. A Wxf needs
 * XDeclareStart, XDeclare and XDeclareFinal before rows are added or read.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    // Named string values: a row of the dictionary tables, a live block, a panel's state.
    public class VContexts
    {
        protected Dictionary<string, string> _Values = new Dictionary<string, string>();

        public string this[string Name]
        {
            // Missing names read as empty, and null writes are stored as empty, so a name set to
            // null reads the same as one never set, though it still counts in Count.
            get { string cValue; return _Values.TryGetValue(Name, out cValue) ? cValue : ""; }
            set { _Values[Name] = value ?? ""; }
        }

        public int Count
        {
            get { return _Values.Count; }
        }

        public string getValue(string Name)
        {
            return this[Name];
        }

        public int getInteger(string Name)
        {
            int nValue;
            // Empty, non-numeric or out-of-range text gives 0, as with a missing PAGE.
            return int.TryParse(this[Name], out nValue) ? nValue : 0;
        }

        public bool getBoolean(string Name)
        {
            // Upper-cased first, so y, Yes, 1 and true all give true; anything else, including
            // empty, gives false.
            string cValue = this[Name].ToUpper();
            return cValue == "Y" || cValue == "YES" || cValue == "1" || cValue == "TRUE";
        }

        // Base64 of each NAME=VALUE, joined by '|': what a Spliter with DecodeBase64 reads back.
        public override string ToString()
        {
            List<string> oParts = new List<string>();
            // Encoding each pair whole lets values hold '|' and '='; Spliter splits on '|' first,
            // decodes each part, then cuts at the first '='.
            foreach (KeyValuePair<string, string> oValue in _Values) oParts.Add(ZZGeneral.Base64Encoder(oValue.Key + "=" + oValue.Value));
            return string.Join("|", oParts);
        }

        // The rows of "SELECT Columns FROM From", with {0}, {1} ... of From bound to Values.
        public static List<VContexts> Load(StreamContext Trans, string Columns, string From, params object[] Values)
        {
            object[] oNames = new object[Values.Length];
            // Each value goes through Trans.Bind, and the result fills its {n} placeholder, so
            // callers put placeholders in From rather than writing the values into it.
            for (int i = 0; i < Values.Length; i++) oNames[i] = Trans.Bind(Values[i]);
            QueryRows oRows = new QueryRows(Trans);
            oRows.CommandText = "SELECT " + Columns + " FROM " + string.Format(From, oNames);
            oRows.Open();
            // Result fields are read by position and named from the comma-split, trimmed Columns
            // text, so "TAB_UID, LABEL_ID" gives keys TAB_UID and LABEL_ID; each comma-separated
            // item must therefore be exactly one result column.
            string[] cColumns = Columns.Split(',');
            List<VContexts> oList = new List<VContexts>();
            for (; !oRows.EOF; oRows.MoveNext())
            {
                VContexts oRow = new VContexts();
                // Values become invariant-culture strings, and a null field becomes empty.
                for (int i = 0; i < cColumns.Length; i++) oRow[cColumns[i].Trim()] = Convert.ToString(oRows[i], System.Globalization.CultureInfo.InvariantCulture);
                oList.Add(oRow);
            }
            oRows.Close();
            return oList;
        }
    }

    public class Spliter : VContexts
    {
        private string _Text;

        public Spliter(string Text)
        {
            // Null text parses to no values.
            _Text = Text ?? "";
        }

        private char _Separator = '|';
        public char Separator
        {
            get { return _Separator; }
            set { _Separator = value; }
        }

        private char _Separatorb = '=';
        public char Separatorb
        {
            get { return _Separatorb; }
            set { _Separatorb = value; }
        }

        private bool _DecodeBase64 = false;
        public bool DecodeBase64
        {
            get { return _DecodeBase64; }
            set { _DecodeBase64 = value; }
        }

        public void Split()
        {
            // Split replaces any earlier values, so calling it twice gives the same result.
            _Values.Clear();
            foreach (string cPart in _Text.Split(_Separator))
            {
                // Skips the empty parts left by "a||b" or a trailing '|'.
                if (cPart == "") continue;
                string cPair = _DecodeBase64 ? ZZGeneral.Base64Decoder(cPart) : cPart;
                int nAt = cPair.IndexOf(_Separatorb);
                // Only the first '=' splits, so "K=a=b" gives K = "a=b"; a part with no '=', or
                // one that starts with '=', is dropped, and a repeated name keeps its last value.
                if (nAt > 0) this[cPair.Substring(0, nAt)] = cPair.Substring(nAt + 1);
            }
        }
    }

    // The rows of a query, declared column by column, each row with the PK_DATA of its key.
    public class Wxf
    {
        private List<AttributeMapping> _Columns = new List<AttributeMapping>();
        private Dictionary<string, int> _Index = new Dictionary<string, int>();
        private List<object[]> _Rows = new List<object[]>();
        private List<string> _PKs = new List<string>();
        /// <summary>
        /// _Row and _PK_DATA form the cursor: AddNew starts a new one, Update appends it, Move
        /// loads a stored one, and the indexer and PK_DATA read and write whatever the cursor
        /// holds.
        /// </summary>
        private object[] _Row;
        private string _PK_DATA = "";

        public void XDeclareStart()
        {
            // _Index stays as it was until XDeclareFinal rebuilds it, so names must not be used
            // between XDeclareStart and XDeclareFinal.
            _Columns.Clear();
            _Rows.Clear();
            _PKs.Clear();
        }

        public void XDeclare(AttributeMapping objAttributeMapping)
        {
            _Columns.Add(objAttributeMapping);
        }

        public void XDeclareFinal()
        {
            _Index.Clear();
            // Maps each Name to its position; a repeated Name keeps the later position, so two
            // columns with one Name share one slot for reads and writes.
            for (int i = 0; i < _Columns.Count; i++) _Index[_Columns[i].Name] = i;
        }

        public List<AttributeMapping> Columns
        {
            get { return _Columns; }
        }

        public int Count
        {
            get { return _Rows.Count; }
        }

        public void AddNew()
        {
            // Sized to the declared columns, so AddNew must follow XDeclareFinal; fields left
            // unset stay null.
            _Row = new object[_Columns.Count];
            _PK_DATA = "";
        }

        public void Update()
        {
            _Rows.Add(_Row);
            _PKs.Add(_PK_DATA);
        }

        public void Move(int Index)
        {
            _Row = _Rows[Index];
            _PK_DATA = _PKs[Index];
        }

        public object this[string Name]
        {
            // An undeclared name throws KeyNotFoundException, and any access before the first
            // AddNew or Move fails on the null row.
            get { return _Row[_Index[Name]]; }
            set { _Row[_Index[Name]] = value; }
        }

        public string PK_DATA
        {
            get { return _PK_DATA; }
            set { _PK_DATA = value; }
        }
    }
}
