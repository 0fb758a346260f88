/*
 * Turns form texts into int, decimal and DateTime values and back, always in the invariant culture
 * for numbers. A blank or unparsable text becomes 0 or DateTime.MinValue, and MinValue is written
 * back as an empty text.
 */
using System;
using System.Globalization;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    // Between the texts of a form and the values of an entity.
    public class XConvert
    {
        private string _ZZLiveBlock = "";
        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }

        private StreamContext _Trans;
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public string ToString(string Value) { return (Value ?? "").Trim(); }
        public string ToString(int Value) { return Value.ToString(CultureInfo.InvariantCulture); }
        public string ToString(decimal Value) { return Value.ToString(CultureInfo.InvariantCulture); }
        /// <summary>
        /// MinValue gives "", which is what ToDateTime returns for a blank or bad text, so an unset
        /// date round-trips as empty.
        /// </summary>
        public string ToString(DateTime Value) { return Value == DateTime.MinValue ? "" : Value.ToString("yyyy-MM-dd"); }

        public string ToDateTimeString(DateTime Value)
        {
            return Value == DateTime.MinValue ? "" : Value.ToString("yyyy-MM-dd HH:mm:ss");
        }

        public int ToInt(string Value)
        {
            int nValue;
            // A failed parse gives 0, so "abc" and "0" cannot be told apart afterwards.
            return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out nValue) ? nValue : 0;
        }

        public decimal ToDecimal(string Value)
        {
            decimal nValue;
            // NumberStyles.Number accepts a sign, thousands commas and a decimal point, so
            // "1,234.5" gives 1234.5, while "abc" gives 0.
            return decimal.TryParse(Value, NumberStyles.Number, CultureInfo.InvariantCulture, out nValue) ? nValue : 0;
        }

        public DateTime ToDateTime(string Value)
        {
            DateTime dValue;
            return DateTime.TryParse(Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue) ? dValue : DateTime.MinValue;
        }
    }
}
