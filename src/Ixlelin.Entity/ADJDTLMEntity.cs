/*
 * Holds one row of the ADJDTLM table as an EntityObject. Each property carries an AttributeMapping
 * that names ADJDTLM and a column spelled like the property, so code that reads the attribute can
 * pair each property with its column. The accessors only store and return their backing field,
 * with no check or conversion. A new entity starts with strings at "", ints and decimals at 0, and
 * the two DateTime fields, which have no initializer, at DateTime.MinValue.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    public class ADJDTLMEntity : EntityObject
    {
        /// <summary>
        /// Starting at "" makes a new entity read as empty rather than null, but the setter stores
        /// a null if one is assigned, so callers cannot count on a non-null value after assignment.
        /// </summary>
        private string _ADJ_NO="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ADJ_NO")]
        public string ADJ_NO
        {
            get { return _ADJ_NO; }
            set { _ADJ_NO = value; }
        }

        /// <summary>
        /// ADJ_DT is a string, so whatever text is assigned is kept as is, with no parsing or
        /// format check.
        /// </summary>
        private string _ADJ_DT="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ADJ_DT")]
        public string ADJ_DT
        {
            get { return _ADJ_DT; }
            set { _ADJ_DT = value; }
        }

        /// <summary>
        /// SERIAL_NO is 0 until assigned, and the entity does nothing to keep it unique or in
        /// sequence.
        /// </summary>
        private int _SERIAL_NO=0;
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "SERIAL_NO")]
        public int SERIAL_NO
        {
            get { return _SERIAL_NO; }
            set { _SERIAL_NO = value; }
        }

        /// <summary>
        /// ITEM_NO and UOM_CODE share their column names with properties of PARTBLMEntity and
        /// UOMTBLMEntity, but the TableName in each attribute here binds them to ADJDTLM.
        /// </summary>
        private string _ITEM_NO="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ITEM_NO")]
        public string ITEM_NO
        {
            get { return _ITEM_NO; }
            set { _ITEM_NO = value; }
        }

        private string _UOM_CODE="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "UOM_CODE")]
        public string UOM_CODE
        {
            get { return _UOM_CODE; }
            set { _UOM_CODE = value; }
        }

        /// <summary>
        /// The three TRANS_UDFX properties are plain strings on which the entity puts no length or
        /// content rule.
        /// </summary>
        private string _TRANS_UDFX1="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "TRANS_UDFX1")]
        public string TRANS_UDFX1
        {
            get { return _TRANS_UDFX1; }
            set { _TRANS_UDFX1 = value; }
        }

        private string _TRANS_UDFX3="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "TRANS_UDFX3")]
        public string TRANS_UDFX3
        {
            get { return _TRANS_UDFX3; }
            set { _TRANS_UDFX3 = value; }
        }

        private string _TRANS_UDFX4="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "TRANS_UDFX4")]
        public string TRANS_UDFX4
        {
            get { return _TRANS_UDFX4; }
            set { _TRANS_UDFX4 = value; }
        }

        /// <summary>
        /// TRANS_QTY starts at 0 and takes any value, negative ones included; nothing here ties it
        /// to UNIT_PRICE or UOM_CODE.
        /// </summary>
        private decimal _TRANS_QTY=0;
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "TRANS_QTY")]
        public decimal TRANS_QTY
        {
            get { return _TRANS_QTY; }
            set { _TRANS_QTY = value; }
        }

        private decimal _UNIT_PRICE=0;
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "UNIT_PRICE")]
        public decimal UNIT_PRICE
        {
            get { return _UNIT_PRICE; }
            set { _UNIT_PRICE = value; }
        }

        private string _REFX_NO="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "REFX_NO")]
        public string REFX_NO
        {
            get { return _REFX_NO; }
            set { _REFX_NO = value; }
        }

        private string _REASN_CODE="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "REASN_CODE")]
        public string REASN_CODE
        {
            get { return _REASN_CODE; }
            set { _REASN_CODE = value; }
        }

        private string _TRANS_RMK="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "TRANS_RMK")]
        public string TRANS_RMK
        {
            get { return _TRANS_RMK; }
            set { _TRANS_RMK = value; }
        }

        /// <summary>
        /// ZADD_DATE has no initializer, so a new entity holds DateTime.MinValue here until it is
        /// assigned; ZCHG_DATE below works the same way.
        /// </summary>
        private DateTime _ZADD_DATE;
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE
        {
            get { return _ZADD_DATE; }
            set { _ZADD_DATE = value; }
        }

        /// <summary>
        /// The entity never fills ZADD_USER, ZCHG_USER or the two dates by itself; they keep their
        /// start values until something assigns them.
        /// </summary>
        private string _ZADD_USER="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ZADD_USER")]
        public string ZADD_USER
        {
            get { return _ZADD_USER; }
            set { _ZADD_USER = value; }
        }

        private DateTime _ZCHG_DATE;
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE
        {
            get { return _ZCHG_DATE; }
            set { _ZCHG_DATE = value; }
        }

        private string _ZCHG_USER="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER
        {
            get { return _ZCHG_USER; }
            set { _ZCHG_USER = value; }
        }

        /// <summary>
        /// The six ZSECURITY_CODE strings and the int ZSECURITY_RIGHT are stored like any other
        /// column; the entity neither reads nor enforces them.
        /// </summary>
        private string _ZSECURITY_CODE1="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1
        {
            get { return _ZSECURITY_CODE1; }
            set { _ZSECURITY_CODE1 = value; }
        }

        private string _ZSECURITY_CODE2="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2
        {
            get { return _ZSECURITY_CODE2; }
            set { _ZSECURITY_CODE2 = value; }
        }

        private string _ZSECURITY_CODE3="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3
        {
            get { return _ZSECURITY_CODE3; }
            set { _ZSECURITY_CODE3 = value; }
        }

        private string _ZSECURITY_CODE4="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4
        {
            get { return _ZSECURITY_CODE4; }
            set { _ZSECURITY_CODE4 = value; }
        }

        private string _ZSECURITY_CODE5="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5
        {
            get { return _ZSECURITY_CODE5; }
            set { _ZSECURITY_CODE5 = value; }
        }

        private string _ZSECURITY_CODE6="";
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6
        {
            get { return _ZSECURITY_CODE6; }
            set { _ZSECURITY_CODE6 = value; }
        }

        private int _ZSECURITY_RIGHT=0;
        [AttributeMapping(TableName = "ADJDTLM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT
        {
            get { return _ZSECURITY_RIGHT; }
            set { _ZSECURITY_RIGHT = value; }
        }
    }
}
