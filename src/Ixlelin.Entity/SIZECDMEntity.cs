/*
 * Holds the SIZE_CODE column of the SIZECDM table as one string property, empty rather than null
 * on a new entity.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    public class SIZECDMEntity : EntityObject
    {
        private string _SIZE_CODE="";
        [AttributeMapping(TableName = "SIZECDM", ColumnName = "SIZE_CODE")]
        public string SIZE_CODE
        {
            get { return _SIZE_CODE; }
            set { _SIZE_CODE = value; }
        }
    }
}
