// Stands in for a table of the core's database: models kept in memory by DomainId, first filled from a
// section of InterActionCore.data; what one call adds, updates or deletes, the next call sees.
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.Data
{
    public class MemoryTable<TModel> where TModel : ModelObject<DomainId>
    {
        private readonly object m_Lock = new object();
        private readonly string m_Section;
        private readonly Func<DomainId, string[], TModel> m_ReadRow;
        private Dictionary<DomainId, TModel> m_Rows;

        public MemoryTable(string section, Func<DomainId, string[], TModel> readRow)
        {
            m_Section = section;
            m_ReadRow = readRow;
        }

        public List<TModel> All()
        {
            lock (m_Lock)
            {
                return Rows.Values.ToList();
            }
        }

        /// <summary>Null when there is no such row.</summary>
        public TModel Find(DomainId id)
        {
            lock (m_Lock)
            {
                TModel model;
                return id != null && Rows.TryGetValue(id, out model) ? model : null;
            }
        }

        /// <summary>Gives the model the next free id and stores it.</summary>
        public DomainId Add(TModel model)
        {
            lock (m_Lock)
            {
                model.Id = new DomainId(Rows.Keys.Select(id => id.SingleId).DefaultIfEmpty(0).Max() + 1);
                Rows[model.Id] = model;
                return model.Id;
            }
        }

        public bool Remove(DomainId id)
        {
            lock (m_Lock)
            {
                return id != null && Rows.Remove(id);
            }
        }

        private Dictionary<DomainId, TModel> Rows
        {
            get
            {
                if (m_Rows == null)
                {
                    m_Rows = CoreDataStore.GetSection(m_Section).ToDictionary(
                        pair => DomainId.Parse(pair.Key),
                        pair => m_ReadRow(DomainId.Parse(pair.Key), pair.Value.Split(',').Select(v => v.Trim()).ToArray()));
                }
                return m_Rows;
            }
        }
    }
}
