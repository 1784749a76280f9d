// Stands in for the tables of the core's database that the server reads directly: rows held in memory,
// one list of column/value rows per table name, so that what one call writes the next one reads.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.Data
{
    public static class CoreTables
    {
        private static readonly Dictionary<string, List<Dictionary<string, string>>> m_Tables =
            new Dictionary<string, List<Dictionary<string, string>>>(StringComparer.OrdinalIgnoreCase);

        public static List<Dictionary<string, string>> Rows(string table)
        {
            lock (m_Tables)
            {
                List<Dictionary<string, string>> rows;
                if (!m_Tables.TryGetValue(table, out rows))
                {
                    m_Tables[table] = rows = new List<Dictionary<string, string>>();
                }
                return rows;
            }
        }
    }

    /// <summary>
    /// Models of one kind kept by id for the directors of the stand-in; ids are handed out in sequence.
    /// </summary>
    public class ModelStore<T> where T : class
    {
        private readonly Dictionary<DomainId, T> m_Items = new Dictionary<DomainId, T>();
        private int m_LastId;

        public ModelStore(int firstId = 1000)
        {
            m_LastId = firstId;
        }

        public DomainId Add(T item, Func<int, DomainId> makeId = null)
        {
            lock (m_Items)
            {
                DomainId id = makeId != null ? makeId(++m_LastId) : (DomainId)(++m_LastId);
                m_Items[id] = item;
                return id;
            }
        }

        public void Put(DomainId id, T item)
        {
            lock (m_Items)
            {
                m_Items[id] = item;
            }
        }

        public T Get(DomainId id)
        {
            lock (m_Items)
            {
                T item;
                return id != null && m_Items.TryGetValue(id, out item) ? item : null;
            }
        }

        public bool Remove(DomainId id)
        {
            lock (m_Items)
            {
                return id != null && m_Items.Remove(id);
            }
        }

        public List<T> All()
        {
            lock (m_Items)
            {
                return m_Items.Values.ToList();
            }
        }
    }
}
