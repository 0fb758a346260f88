// Stand-in for Dot.StreamObject (an outside library that cannot be had here): the criteria of a
// retrieve and its conditions. A condition AND-s its own terms; its sub-conditions are OR-ed with
// each other and AND-ed with those terms. Values always go in as parameters.
using System;
using System.Collections.Generic;

namespace Dot.StreamObject
{
    public class Condition
    {
        private List<object[]> _Terms = new List<object[]>();
        private List<Condition> _Conditions = new List<Condition>();

        public void Equals(string Column, object Value) { _Terms.Add(new object[] { "{0} = {1}", Column, Value }); }
        public void GreaterThan(string Column, object Value) { _Terms.Add(new object[] { "{0} > {1}", Column, Value }); }
        public void LessThan(string Column, object Value) { _Terms.Add(new object[] { "{0} < {1}", Column, Value }); }
        public void Expression(string Column, object Value) { _Terms.Add(new object[] { "instr(lower({0}), lower({1})) > 0", Column, Value }); }

        public Condition NewCondition()
        {
            Condition oCondition = new Condition();
            _Conditions.Add(oCondition);
            return oCondition;
        }

        internal string ToSql(Dictionary<string, object> Values)
        {
            List<string> oParts = new List<string>();
            foreach (object[] oTerm in _Terms)
            {
                string cName = "@C" + Values.Count;
                Values[cName] = EntityObject.ToColumn(oTerm[2]);
                oParts.Add(string.Format((string)oTerm[0], Quote((string)oTerm[1]), cName));
            }
            List<string> oOrs = new List<string>();
            foreach (Condition oCondition in _Conditions)
            {
                string cSql = oCondition.ToSql(Values);
                if (cSql != "") oOrs.Add("(" + cSql + ")");
            }
            if (oOrs.Count > 0) oParts.Add("(" + string.Join(" OR ", oOrs) + ")");
            return string.Join(" AND ", oParts);
        }

        internal static string Quote(string Column)
        {
            return "\"" + Column.Trim().Replace("\"", "\"\"").Replace(".", "\".\"") + "\"";
        }
    }

    public class CriteriaRetrieve
    {
        private Type _EntityType;
        private Condition _Condition = new Condition();
        private List<string> _OrderBy = new List<string>();

        public CriteriaRetrieve(Type EntityType)
        {
            _EntityType = EntityType;
        }

        private int _Top = 0;
        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }

        internal Type EntityType
        {
            get { return _EntityType; }
        }

        public Condition NewCondition()
        {
            return _Condition.NewCondition();
        }

        public void OrderBy(string Column, bool Ascending)
        {
            _OrderBy.Add(Condition.Quote(Column) + (Ascending ? " ASC" : " DESC"));
        }

        internal string ToSql(string Columns, string TableName, Dictionary<string, object> Values)
        {
            string cWhere = _Condition.ToSql(Values);
            return "SELECT " + Columns + " FROM " + Condition.Quote(TableName)
                + (cWhere == "" ? "" : " WHERE " + cWhere)
                + (_OrderBy.Count == 0 ? "" : " ORDER BY " + string.Join(", ", _OrderBy))
                + (_Top > 0 ? " LIMIT " + _Top : "");
        }
    }
}
