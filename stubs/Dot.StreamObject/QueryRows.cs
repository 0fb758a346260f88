// Stand-in for Dot.StreamObject (an outside library that cannot be had here): runs one SQL text on a
// StreamContext and walks its rows (at most Top of them when Top is above 0).
using System.Collections.Generic;

namespace Dot.StreamObject
{
    public class QueryRows
    {
        private StreamContext _Trans;
        private List<object[]> _Rows = new List<object[]>();
        private int _Index = 0;

        public QueryRows(StreamContext Trans)
        {
            _Trans = Trans;
        }

        private string _CommandText = "";
        public string CommandText
        {
            get { return _CommandText; }
            set { _CommandText = value; }
        }

        private int _Top = 0;
        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }

        public void Open()
        {
            _Rows = _Trans.Rows(_CommandText, new Dictionary<string, object>(), _Top);
            _Index = 0;
        }

        public bool EOF
        {
            get { return _Index >= _Rows.Count; }
        }

        public object this[int Index]
        {
            get { return _Rows[_Index][Index]; }
        }

        public void MoveNext()
        {
            _Index++;
        }

        public void Close()
        {
            _Rows.Clear();
            _Index = 0;
        }
    }
}
