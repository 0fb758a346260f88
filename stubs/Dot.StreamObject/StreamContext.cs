// Stand-in for Dot.StreamObject (an outside library that cannot be had here): the unit of work over
// one SQLite database through Mono.Data.Sqlite. A writeable context holds one connection and one
// transaction, and begins the next transaction after each Commit or RollBack; a read-only context
// opens a connection for each command.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
    public class StreamContext
    {
        private string _DbName;
        private SqliteConnection _Connection;
        private SqliteTransaction _Transaction;
        private Dictionary<string, object> _Binds = new Dictionary<string, object>();

        public StreamContext(string DbName)
        {
            _DbName = DbName;
        }

        public bool Writeable
        {
            get { return _Connection != null; }
            set
            {
                if (!value || _Connection != null) return;
                _Connection = Open();
                _Transaction = _Connection.BeginTransaction();
            }
        }

        public void Commit()
        {
            if (_Transaction == null) return;
            _Transaction.Commit();
            _Transaction = _Connection.BeginTransaction();
        }

        public void RollBack()
        {
            if (_Transaction == null) return;
            _Transaction.Rollback();
            _Transaction = _Connection.BeginTransaction();
        }

        public void Close()
        {
            if (_Connection == null) return;
            _Transaction.Rollback();
            _Connection.Close();
            _Transaction = null;
            _Connection = null;
        }

        // A value for raw SQL text: the name it returns stands in the text, and the value is bound
        // to every command of this context whose text names it.
        public string Bind(object Value)
        {
            string cName = "@B" + _Binds.Count;
            _Binds[cName] = EntityObject.ToColumn(Value);
            return cName;
        }

        private SqliteConnection Open()
        {
            SqliteConnection oConnection = new SqliteConnection("Data Source=" + _DbName);
            oConnection.Open();
            using (SqliteCommand oCommand = oConnection.CreateCommand())
            {
                oCommand.CommandText = "PRAGMA busy_timeout = 10000";
                oCommand.ExecuteNonQuery();
            }
            return oConnection;
        }

        internal T Run<T>(string Sql, Dictionary<string, object> Values, Func<SqliteCommand, T> Work)
        {
            SqliteConnection oConnection = _Connection ?? Open();
            try
            {
                using (SqliteCommand oCommand = oConnection.CreateCommand())
                {
                    oCommand.CommandText = Sql;
                    oCommand.Transaction = _Transaction;
                    foreach (Match oMatch in Regex.Matches(Sql, "@B[0-9]+"))
                    {
                        if (!Values.ContainsKey(oMatch.Value)) Values[oMatch.Value] = _Binds[oMatch.Value];
                    }
                    foreach (KeyValuePair<string, object> oValue in Values)
                    {
                        oCommand.Parameters.Add(new SqliteParameter(oValue.Key, oValue.Value ?? DBNull.Value));
                    }
                    return Work(oCommand);
                }
            }
            finally
            {
                if (oConnection != _Connection) oConnection.Close();
            }
        }

        internal List<object[]> Rows(string Sql, Dictionary<string, object> Values, int Top)
        {
            return Run(Sql, Values, oCommand =>
            {
                List<object[]> oRows = new List<object[]>();
                using (SqliteDataReader oReader = oCommand.ExecuteReader())
                {
                    while ((Top <= 0 || oRows.Count < Top) && oReader.Read())
                    {
                        object[] oRow = new object[oReader.FieldCount];
                        oReader.GetValues(oRow);
                        oRows.Add(oRow);
                    }
                }
                return oRows;
            });
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objRetrieve)
        {
            return RetrieveEntitys<EntityObject>(objRetrieve);
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve objRetrieve) where T : EntityObject
        {
            string cTableName;
            Dictionary<string, PropertyInfo> oColumns = EntityObject.Columns(objRetrieve.EntityType, out cTableName);
            List<string> oNames = new List<string>(oColumns.Keys);
            Dictionary<string, object> oValues = new Dictionary<string, object>();
            string cSql = objRetrieve.ToSql(string.Join(", ", oNames.ConvertAll(Condition.Quote)), cTableName, oValues);

            List<T> oEntitys = new List<T>();
            foreach (object[] oRow in Rows(cSql, oValues, 0))
            {
                EntityObject oEntity = (EntityObject)Activator.CreateInstance(objRetrieve.EntityType);
                Fill(oEntity, oColumns, oNames, oRow);
                oEntitys.Add((T)oEntity);
            }
            return oEntitys;
        }

        public EntityObject RetrieveEntity(CriteriaRetrieve objRetrieve)
        {
            objRetrieve.Top = 1;
            List<EntityObject> oEntitys = RetrieveEntitys(objRetrieve);
            return oEntitys.Count == 0 ? null : oEntitys[0];
        }

        // Reads the row that has the entity's key (the table's primary key) into the entity.
        public EntityObject RetrieveEntity(EntityObject objEntity)
        {
            string cTableName;
            Dictionary<string, PropertyInfo> oColumns = EntityObject.Columns(objEntity.GetType(), out cTableName);
            List<string> oNames = new List<string>(oColumns.Keys);
            Dictionary<string, object> oValues = new Dictionary<string, object>();
            string cSql = "SELECT " + string.Join(", ", oNames.ConvertAll(Condition.Quote)) + " FROM " + Condition.Quote(cTableName)
                + " WHERE " + KeyWhere(objEntity, oColumns, cTableName, oValues);
            List<object[]> oRows = Rows(cSql, oValues, 1);
            objEntity.Verified = oRows.Count > 0;
            if (objEntity.Verified) Fill(objEntity, oColumns, oNames, oRows[0]);
            return objEntity;
        }

        // Updates the entity's row, or inserts it where none has its key.
        public void SaveChanges(EntityObject objEntity)
        {
            string cTableName;
            Dictionary<string, PropertyInfo> oColumns = EntityObject.Columns(objEntity.GetType(), out cTableName);
            Dictionary<string, object> oValues = new Dictionary<string, object>();
            List<string> oSets = new List<string>();
            foreach (KeyValuePair<string, PropertyInfo> oColumn in oColumns)
            {
                oValues["@V" + oValues.Count] = EntityObject.ToColumn(oColumn.Value.GetValue(objEntity, null));
                oSets.Add(Condition.Quote(oColumn.Key) + " = @V" + (oValues.Count - 1));
            }
            string cUpdate = "UPDATE " + Condition.Quote(cTableName) + " SET " + string.Join(", ", oSets)
                + " WHERE " + KeyWhere(objEntity, oColumns, cTableName, oValues);
            if (Run(cUpdate, oValues, oCommand => oCommand.ExecuteNonQuery()) == 0)
            {
                List<string> oNames = new List<string>(oColumns.Keys);
                string cInsert = "INSERT INTO " + Condition.Quote(cTableName) + " (" + string.Join(", ", oNames.ConvertAll(Condition.Quote))
                    + ") VALUES (" + string.Join(", ", oNames.ConvertAll(cName => "@V" + oNames.IndexOf(cName))) + ")";
                Run(cInsert, oValues, oCommand => oCommand.ExecuteNonQuery());
            }
            objEntity.Verified = true;
        }

        public void DeleteEntity(EntityObject objEntity)
        {
            string cTableName;
            Dictionary<string, PropertyInfo> oColumns = EntityObject.Columns(objEntity.GetType(), out cTableName);
            Dictionary<string, object> oValues = new Dictionary<string, object>();
            string cSql = "DELETE FROM " + Condition.Quote(cTableName) + " WHERE " + KeyWhere(objEntity, oColumns, cTableName, oValues);
            Run(cSql, oValues, oCommand => oCommand.ExecuteNonQuery());
            objEntity.Verified = false;
        }

        private string KeyWhere(EntityObject objEntity, Dictionary<string, PropertyInfo> oColumns, string cTableName, Dictionary<string, object> oValues)
        {
            List<string> oKeys = new List<string>();
            foreach (object[] oInfo in Rows("PRAGMA table_info(" + Condition.Quote(cTableName) + ")", new Dictionary<string, object>(), 0))
            {
                if (Convert.ToInt32(oInfo[5]) == 0) continue;
                string cName = "@K" + oKeys.Count;
                oValues[cName] = EntityObject.ToColumn(oColumns[(string)oInfo[1]].GetValue(objEntity, null));
                oKeys.Add(Condition.Quote((string)oInfo[1]) + " = " + cName);
            }
            if (oKeys.Count == 0) throw new InvalidOperationException("Table " + cTableName + " has no primary key");
            return string.Join(" AND ", oKeys);
        }

        private static void Fill(EntityObject objEntity, Dictionary<string, PropertyInfo> oColumns, List<string> oNames, object[] oRow)
        {
            for (int i = 0; i < oNames.Count; i++)
            {
                PropertyInfo oProperty = oColumns[oNames[i]];
                oProperty.SetValue(objEntity, EntityObject.FromColumn(oRow[i], oProperty.PropertyType), null);
            }
            objEntity.Verified = true;
        }
    }
}
