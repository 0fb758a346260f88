/*
 * Holds one ADJHDTM row as six properties, each bound by an AttributeMapping attribute to the
 * ADJHDTM column of the same name. The five string columns start as empty strings rather than
 * null, so a fresh entity can be read or compared without null checks, though a caller may still
 * set null.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    public class ADJHDTMEntity : EntityObject
    {
        private string _ADJ_NO="";
        [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ADJ_NO")]
        public string ADJ_NO
        {
            get { return _ADJ_NO; }
            set { _ADJ_NO = value; }
        }

        private string _REFX_NO="";
        [AttributeMapping(TableName = "ADJHDTM", ColumnName = "REFX_NO")]
        public string REFX_NO
        {
            get { return _REFX_NO; }
            set { _REFX_NO = value; }
        }

        private string _TRANS_CODE="";
        [AttributeMapping(TableName = "ADJHDTM", ColumnName = "TRANS_CODE")]
        public string TRANS_CODE
        {
            get { return _TRANS_CODE; }
            set { _TRANS_CODE = value; }
        }

        /// <summary>
        /// With no initializer this starts as DateTime.MinValue, so an entity that is never given a
        /// date carries that value rather than an empty marker.
        /// </summary>
        private DateTime _TRANS_DATE;
        [AttributeMapping(TableName = "ADJHDTM", ColumnName = "TRANS_DATE")]
        public DateTime TRANS_DATE
        {
            get { return _TRANS_DATE; }
            set { _TRANS_DATE = value; }
        }

        private string _WH_CODE="";
        [AttributeMapping(TableName = "ADJHDTM", ColumnName = "WH_CODE")]
        public string WH_CODE
        {
            get { return _WH_CODE; }
            set { _WH_CODE = value; }
        }

        private string _ODTP_STATUS="";
        [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ODTP_STATUS")]
        public string ODTP_STATUS
        {
            get { return _ODTP_STATUS; }
            set { _ODTP_STATUS = value; }
        }
    }
}
