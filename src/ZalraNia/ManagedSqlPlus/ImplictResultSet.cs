/*
 * Keeps the data readers of implicit result sets in the order they were added, so callers can add,
 * remove or clear them and check whether any exist. Removing or clearing only drops the
 * references; nothing here disposes a reader.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace ZalraNia.ManagedSqlPlus
{
    internal class ImplictResultSet : IImplictResultSet
    {
        private List<DbDataReader> m_ImplicitResultSetList;

        public ImplictResultSet()
        {
            m_ImplicitResultSetList = new List<DbDataReader>();
        }

        public void AddResultSet(DbDataReader reader)
        {
            m_ImplicitResultSetList.Add(reader);
        }

        public void ClearResultSet()
        {
            m_ImplicitResultSetList.Clear();
        }

        public void RemoveResultSet(DbDataReader reader)
        {
            m_ImplicitResultSetList.Remove(reader);
        }

        /// <summary>
        /// Returns the same list object behind a read-only interface, so later changes stay visible
        /// to whoever holds it.
        /// </summary>
        public IReadOnlyList<DbDataReader> ImplicitResultSetList
        {
            get
            {
                return m_ImplicitResultSetList;
            }
        }

        public bool ImplictResultExist()
        {
            return ImplicitResultSetList != null && ImplicitResultSetList.Count > 0;
        }
    }
}
