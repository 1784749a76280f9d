/*
 * Holds an ordered list of sort levels, each pairing a field of the caller's enum type with a
 * direction, filled by the two-argument constructor or by AddSortLevel. SortLevels creates the
 * list lazily, so a context made with the parameterless constructor has no list until it is first
 * read. Default yields one level built from the zero values of both enum types.
 */
using System.Collections.Generic;

using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
    public class SortContext<SortFieldEnum>
    {
        /// <summary>
        /// Stays null until SortLevels is first read; assigning null through the setter makes the
        /// next read start a fresh empty list.
        /// </summary>
        private List<SortLevel<SortFieldEnum>> m_sortLevels;        

        public SortContext()
        { 
        
        }

        public SortContext(SortFieldEnum sortField, SortDirection sortDirection)
        {
            this.AddSortLevel(sortField, sortDirection);
        }

        public static SortContext<SortFieldEnum> Default
        {
            get
            {
                // default of an enum type is its zero value, whether or not a named member has
                // that value.
                return new SortContext<SortFieldEnum>(default(SortFieldEnum), default(SortDirection));
            }
        }

        public List<SortLevel<SortFieldEnum>> SortLevels               
        {
            get 
            {
                if (m_sortLevels == null)
                {
                    m_sortLevels = new List<SortLevel<SortFieldEnum>>();
                }

                return m_sortLevels; 
            }
            set { m_sortLevels = value; }
        }

        public void AddSortLevel(SortFieldEnum sortField, SortDirection sortDirection)
        {
            // Goes through SortLevels rather than the field so the list is created first; levels
            // stay in the order added, e.g. constructing with (A, dir) then adding (B, dir) puts A
            // at index 0 and B at index 1.
            this.SortLevels.Add(new SortLevel<SortFieldEnum>(sortField, sortDirection));
        }
    }

    public class SortLevel<SortFieldEnum>
    {
        public SortLevel()
        {
        }

        public SortLevel(SortFieldEnum sortField, SortDirection sortDirection)
        {
            this.SortField = sortField;
            this.SortDirection = sortDirection;
        }

        public SortDirection SortDirection { get; set; }
        public SortFieldEnum SortField { get; set; }
    }
}
