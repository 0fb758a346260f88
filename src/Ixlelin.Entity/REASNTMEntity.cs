/*
 * Holds one REASNTM row: a single REASN_CODE property mapped to that column, starting as an empty
 * string.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    public class REASNTMEntity : EntityObject
    {
        private string _REASN_CODE="";
        [AttributeMapping(TableName = "REASNTM", ColumnName = "REASN_CODE")]
        public string REASN_CODE
        {
            get { return _REASN_CODE; }
            set { _REASN_CODE = value; }
        }
    }
}
