/*
 * Holds a row of WHLOCTM as two strings, WH_CODE and LOC_CODE, each tied to its column by
 * AttributeMapping and starting empty; nothing checks that they are set together.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    public class WHLOCTMEntity : EntityObject
    {
        private string _WH_CODE="";
        [AttributeMapping(TableName = "WHLOCTM", ColumnName = "WH_CODE")]
        public string WH_CODE
        {
            get { return _WH_CODE; }
            set { _WH_CODE = value; }
        }

        private string _LOC_CODE="";
        [AttributeMapping(TableName = "WHLOCTM", ColumnName = "LOC_CODE")]
        public string LOC_CODE
        {
            get { return _LOC_CODE; }
            set { _LOC_CODE = value; }
        }
    }
}
