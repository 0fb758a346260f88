/*
 * Holds the COLOR_CODE column of the COLORTM table as one string property, empty rather than null
 * on a new entity.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    public class COLORTMEntity : EntityObject
    {
        private string _COLOR_CODE="";
        [AttributeMapping(TableName = "COLORTM", ColumnName = "COLOR_CODE")]
        public string COLOR_CODE
        {
            get { return _COLOR_CODE; }
            set { _COLOR_CODE = value; }
        }
    }
}
