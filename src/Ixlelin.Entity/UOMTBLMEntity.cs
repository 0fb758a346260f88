/*
 * Holds the UOM_CODE column of the UOMTBLM table as one string property, empty rather than null on
 * a new entity.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    public class UOMTBLMEntity : EntityObject
    {
        private string _UOM_CODE="";
        [AttributeMapping(TableName = "UOMTBLM", ColumnName = "UOM_CODE")]
        public string UOM_CODE
        {
            get { return _UOM_CODE; }
            set { _UOM_CODE = value; }
        }
    }
}
