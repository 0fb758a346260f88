// Stand-in for Dot.StreamObject (an outside library that cannot be had here): the entity base class
// and the mapping attribute that ties an entity's property to a table column.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Dot.StreamObject
{
    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        private string _TableName = "";
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        private string _ColumnName = "";
        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }

        private string _Name = "";
        public string Name
        {
            get { return _Name == "" ? _ColumnName : _Name; }
            set { _Name = value; }
        }
    }

    public class EntityObject
    {
        private bool _Verified = false;
        public bool Verified
        {
            get { return _Verified; }
            set { _Verified = value; }
        }

        internal static Dictionary<string, PropertyInfo> Columns(Type EntityType, out string TableName)
        {
            Dictionary<string, PropertyInfo> oColumns = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
            TableName = "";
            foreach (PropertyInfo oProperty in EntityType.GetProperties())
            {
                AttributeMapping oMapping = (AttributeMapping)Attribute.GetCustomAttribute(oProperty, typeof(AttributeMapping));
                if (oMapping == null) continue;
                if (TableName == "") TableName = oMapping.TableName;
                oColumns[oMapping.ColumnName] = oProperty;
            }
            return oColumns;
        }

        internal static object ToColumn(object Value)
        {
            if (Value is DateTime) return (DateTime)Value == DateTime.MinValue ? null : ((DateTime)Value).ToString("yyyy-MM-dd HH:mm:ss");
            if (Value is decimal) return Convert.ToDouble(Value);
            return Value;
        }

        internal static object FromColumn(object Value, Type PropertyType)
        {
            if (PropertyType == typeof(string)) return Value == null || Value is DBNull ? "" : Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
            if (Value == null || Value is DBNull || Value.ToString() == "") return PropertyType.IsValueType ? Activator.CreateInstance(PropertyType) : null;
            if (PropertyType == typeof(DateTime)) return Value is DateTime ? Value : DateTime.Parse(Value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            return Convert.ChangeType(Value, PropertyType, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
