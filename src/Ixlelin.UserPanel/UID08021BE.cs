/*
 * Holds the data of one adjustment detail record as a plain entity that is passed between the
 * screen and its business layer. Each column property wraps a private field that has a default
 * value. An AttributeMapping attribute ties most of these properties to an ADJDTLM or VARIABLE
 * column. The properties without that attribute carry processing status, an exception list,
 * security codes and audit strings. PK_DATA is read-only and is built from ADJ_NO and ADJ_DT,
 * which together form the record key.
 */
using System;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
    public class UID08021BE : EntityObject
    {
        /// <summary>
        /// Every string field starts as "" rather than null. Until a caller assigns a value,
        /// PK_DATA's concatenation and the string comparisons on these values see an empty string.
        /// </summary>
        private string _ADJ_NO="";
		[AttributeMapping(TableName = "ADJDTLM", ColumnName = "ADJ_NO")]
        public string ADJ_NO
        {
            get { return _ADJ_NO; }
            set { _ADJ_NO = value; }
        }

        private string _ADJ_DT="";
		[AttributeMapping(TableName = "ADJDTLM", ColumnName = "ADJ_DT")]
        public string ADJ_DT
        {
            get { return _ADJ_DT; }
            set { _ADJ_DT = value; }
        }

        private int _SERIAL_NO=0;
		[AttributeMapping(TableName = "ADJDTLM", ColumnName = "SERIAL_NO")]
        public int SERIAL_NO
        {
            get { return _SERIAL_NO; }
            set { _SERIAL_NO = value; }
        }

        private string _TRANS_CODE="";
		/// <summary>
		/// TRANS_CODE, WH_CODE, TRANS_DATE, ITEM_NAME01 and ITEM_NAME02 are the only properties
		/// mapped with TableName "VARIABLE". Every other mapped property uses "ADJDTLM".
		/// </summary>
		[AttributeMapping(TableName = "VARIABLE", ColumnName = "TRANS_CODE")]
        public string TRANS_CODE
        {
            get { return _TRANS_CODE; }
            set { _TRANS_CODE = value; }
        }

        private string _WH_CODE="";
		[AttributeMapping(TableName = "VARIABLE", ColumnName = "WH_CODE")]
        public string WH_CODE
        {
            get { return _WH_CODE; }
            set { _WH_CODE = value; }
        }
		
        /// <summary>
        /// There is no initializer here, so an unset TRANS_DATE holds default(DateTime), 0001-01-01
        /// 00:00:00, and not the current date.
        /// </summary>
        private DateTime _TRANS_DATE;
        
		[AttributeMapping(TableName = "VARIABLE", ColumnName = "TRANS_DATE")]
        public DateTime TRANS_DATE
        {
            get { return _TRANS_DATE; }
            set { _TRANS_DATE = value; }
        }

        private string _ITEM_NO="";
		[AttributeMapping(TableName = "ADJDTLM", ColumnName = "ITEM_NO")]
        public string ITEM_NO
        {
            get { return _ITEM_NO; }
            set { _ITEM_NO = value; }
        }

        private string _ITEM_NAME01="";
		[AttributeMapping(TableName = "VARIABLE", ColumnName = "ITEM_NAME01")]
        public string ITEM_NAME01
        {
            get { return _ITEM_NAME01; }
            set { _ITEM_NAME01 = value; }
        }

        private string _UOM_CODE="";
		[AttributeMapping(TableName = "ADJDTLM", ColumnName = "UOM_CODE")]
        public string UOM_CODE
        {
            get { return _UOM_CODE; }
            set { _UOM_CODE = value; }
        }

        private string _ITEM_NAME02="";
		[AttributeMapping(TableName = "VARIABLE", ColumnName = "ITEM_NAME02")]
        public string ITEM_NAME02
        {
            get { return _ITEM_NAME02; }
            set { _ITEM_NAME02 = value; }
        }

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
        /// Quantity and price are decimal, which keeps exact base-ten values. Both start at 0, not
        /// at an unset marker, so an untouched row and an explicit zero look the same.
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
        /// This is a public field created with the entity, so a fresh instance always has an empty
        /// list and never null. The UI class tests Exceptions.Count == 0 on the entity returned by
        /// the business layer to decide whether to commit. It then hands this same list to the
        /// view.
        /// </summary>
        public System.Collections.Generic.List<LogisticException> Exceptions = new System.Collections.Generic.List<LogisticException>();
        
        /// <summary>
        /// No property from here down carries an AttributeMapping attribute, unlike the column
        /// properties above.
        /// </summary>
        private string _DATA_ATVT_CODE ="";
        public string DATA_ATVT_CODE
        {
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }        
        
        /// <summary>
        /// The status starts as "Unproven". OnRetrieve in the UI class copies a retrieved entity
        /// into the view only when this value is exactly "Verified", an ordinal, case-sensitive
        /// string comparison.
        /// </summary>
        private string _DATA_STATUS_CODE ="Unproven";
        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }       

        private String _ATVT_CODE = "";
        public String ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }
        
        private string _P_DATA = "";
        public string P_DATA
        {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }
        
        /// <summary>
        /// The object is created together with the entity, so the getter returns a non-null
        /// instance unless a caller assigns null.
        /// </summary>
        private Wxf _Wxf = new Wxf();
        public Wxf Wxf
        {
            get { return _Wxf; }
            set { _Wxf = value; }
        }		
		/// <summary>
		/// The key is built as Base64("ADJ_NO=" + ADJ_NO) + "|" + Base64("ADJ_DT=" + ADJ_DT). For
		/// example, ADJ_NO "A1" and ADJ_DT "D" give the encoded text of "ADJ_NO=A1", then a pipe,
		/// then the encoded text of "ADJ_DT=D". The pipe never occurs in Base64 output, so the two
		/// pairs split cleanly. The PICKUP branch in the UI class reads this format back with '|'
		/// and '=' separators and Base64 decoding.
		/// </summary>
		public string PK_DATA
		{
			get
			{
				return ZZGeneral.Base64Encoder("ADJ_NO="+this.ADJ_NO) +"|"+ZZGeneral.Base64Encoder("ADJ_DT="+this.ADJ_DT) ;
			}
		}
		private string _USECURITY_CODE1 = "";
		public string USECURITY_CODE1
		{
			get { return _USECURITY_CODE1; }
			set { _USECURITY_CODE1=value; }
		}

		private string _USECURITY_CODE2 = "";
		public string USECURITY_CODE2
		{
			get { return _USECURITY_CODE2; }
			set { _USECURITY_CODE2=value; }
		}

		private string _USECURITY_CODE3 = "";
		public string USECURITY_CODE3
		{
			get { return _USECURITY_CODE3; }
			set { _USECURITY_CODE3=value; }
		}

		private string _USECURITY_CODE4 = "";
		public string USECURITY_CODE4
		{
			get { return _USECURITY_CODE4; }
			set { _USECURITY_CODE4=value; }
		}

		private string _USECURITY_CODE5 = "";
		public string USECURITY_CODE5
		{
			get { return _USECURITY_CODE5; }
			set { _USECURITY_CODE5=value; }
		}

		private string _USECURITY_CODE6 = "";
		public string USECURITY_CODE6
		{
			get { return _USECURITY_CODE6; }
			set { _USECURITY_CODE6=value; }
		}

		private Int32 _USECURITY_RIGHT = 0x32;//权限
		public int USECURITY_RIGHT//权限
		{
			get { return _USECURITY_RIGHT; }
			set { _USECURITY_RIGHT=value; }
		}
		/// <summary>
		/// The add and change dates are held as strings, not DateTime, so no date format is
		/// enforced on them.
		/// </summary>
		private string _UZADD_DATE = "";
		public string UZADD_DATE
		{
			get { return _UZADD_DATE; }
			set { _UZADD_DATE = value; }
		}

		private string _UZADD_USER = "";
		public string UZADD_USER
		{
			get { return _UZADD_USER; }
			set { _UZADD_USER = value; }
		}

		private string _UZCHG_DATE = "";
		public string UZCHG_DATE
		{
			get { return _UZCHG_DATE; }
			set { _UZCHG_DATE = value; }
		}

		private string _UZCHG_USER = "";
		public string UZCHG_USER
		{
			get { return _UZCHG_USER; }
			set { _UZCHG_USER = value; }
		}	
    }
}
