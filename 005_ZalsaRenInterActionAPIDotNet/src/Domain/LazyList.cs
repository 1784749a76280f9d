using ZalsaRen.InterAction.API.DotNet.Enumeration;
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// The LazyList is a wrapper for the 'real' list. In many cases, we can leverage
    /// the Get API method to fetch greater context in a request, but for some child-lists,
    /// the request and data overhead can make loading too expensive. Wrapping a child list
    /// with a LazyList allows us to check for relevant state data, and only fetch the list
    /// when its fetched and no update has been done.
    /// </summary>
    public class LazyList<T> : IList<T>
    {
        /// <summary>
        /// The populator supplies the server-side items and is told about every local add and
        /// remove.
        /// </summary>
        readonly IPopulator m_populator;
        IList<T> m_items;
        /// <summary>
        /// Once true, the list is never fetched from the server again until Refesh or ClearCache
        /// resets it.
        /// </summary>
        bool m_popluated;

        public LazyList(IPopulator populator)
        {
            this.m_populator = populator;
            this.m_items = new List<T>();
            this.m_popluated = false;
        }

        public void Refesh()
        {
            this.m_items = new List<T>();
            this.m_popluated = false;
        }

        #region IList<Contact> Members

        public int IndexOf(T item)
        {
            this.EnsurePopulated();
            return m_items.IndexOf(item);
        }

        /// <summary>
        /// Any change marks the list populated without a fetch, so later reads never overwrite
        /// local edits with server data.
        /// </summary>
        public void Insert(int index, T item)
        {
            this.MarkPopluated();
            this.m_items.Insert(index, item);
            this.m_populator.Added(item);
        }

        public void RemoveAt(int index)
        {
            this.MarkPopluated();
            T removedItem = this.m_items[index];
            this.m_items.RemoveAt(index);
            this.m_populator.Removed(removedItem);
        }

        public T this[int index]
        {
            get
            {
                this.EnsurePopulated();
                return this.m_items[index];
            }
            // Replacing an item is reported to the populator as a remove followed by an add, in
            // that order.
            set
            {
                this.MarkPopluated();
                T removedValue = this.m_items[index];
                this.m_items[index] = value;
                this.m_populator.Removed(removedValue);
                this.m_populator.Added(value);
            }
        }

        public void Add(T item)
        {
            this.MarkPopluated();
            this.m_items.Add(item);
            this.m_populator.Added(item);
        }

        public Boolean ClearOnCommit
        {
            get { return true; }
        }
        public void ClearCache()
        {
            this.m_items = new List<T>();
            this.m_popluated = false;
        }

        /// <summary>
        /// Each current item is reported as removed before the list is emptied. Items not yet
        /// loaded are never reported.
        /// </summary>
        public void Clear()
        {
            // This is the 'right' thing to do
            // however, this also serves as the
            // only API to clear out lists, when what we whant
            // is to effectively mark them all as
            // delete
            foreach (T t in m_items)
            {
                m_populator.Removed(t);
            }

            this.m_items.Clear();

            this.MarkPopluated();
        }

        public Boolean Contains(T item)
        {
            this.EnsurePopulated();
            return m_items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.EnsurePopulated();
            m_items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// The populator hears about the removal only if the item was actually present.
        /// </summary>
        public Boolean Remove(T item)
        {
            this.MarkPopluated();
            if (m_items.Remove(item))
            {
                this.m_populator.Removed(item);
                return true;
            }

            return false;
        }

        internal Boolean IsPopuated { get { return m_popluated; } }

        internal void MarkPopluated()
        {
            this.m_popluated = true;
        }

        internal void Load()
        {
            this.EnsurePopulated();
        }

        public int Count
        {
            get 
            {
                this.EnsurePopulated();
                return this.m_items.Count;
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            this.EnsurePopulated();
            return this.m_items.GetEnumerator();
        }

        public IEnumerator GetEnumerator()
        {
            this.EnsurePopulated();
            return this.m_items.GetEnumerator();
        }

        #endregion

        public interface IPopulator
        {
            IList<T> Items { get; }
            void Removed(T item);
            void Added(T item);

            int Count { get; }

            DomainObject Parent { get; }
        }

        public abstract class AbstractPopulator : IPopulator
        {
            protected AbstractPopulator(DomainObject parent)
            {
                this.Parent = parent;
            }

            #region IPopulator Members

            public abstract IList<T> Items
            {
                get;
            }

            public virtual void Removed(T item)
            {
            }

            public virtual void Added(T item)
            {
            }

            public virtual int Count
            {
                get { return this.Items.Count; }
            }
            #endregion



            #region IPopulator Members


            public DomainObject Parent
            {
                get;
                private set;
            }

            #endregion
        }

        public IPopulator Populator
        {
            get { return this.m_populator; }
        }

        /// <summary>
        /// Loads the items at most once. The load is skipped for a new parent with no Id or
        /// Connection, and while the parent itself is loading. In every one of those cases the list
        /// is still marked populated.
        /// </summary>
        private void EnsurePopulated()
        {
            // I dont think we really need this memory lock, but just for safety

            lock (this)
            {
                DomainObject parent = this.m_populator.Parent;
                if (    !this.m_popluated                                                   // Only try to populate once
                     && parent.Id != null                                                   // Parent is required for this query otherwise implies brand new object
                     && parent.Connection != null                                           // We need a connection, but one wont exist if its a brand new object
                     && parent.LoadStatus != ObjectStatus.Loading                           // We dont wanna mess while the parent is populating
                     )
                {
                    // Use sync mode for this (only approach for list currently)
                    if (
                        String.Compare(
                            Configuration.LazyLoadStrategy.GetCurrentLazyLoadStrategyValue(),
                            Configuration.LazyLoadStrategy.LazyLoadOn,
                            StringComparison.InvariantCultureIgnoreCase) == 0
                        ||
                        String.IsNullOrEmpty(
                            Configuration.LazyLoadStrategy.GetCurrentLazyLoadStrategyValue())
                    )
                    {
                        // The fetched items are copied into a new list, so local edits never
                        // change the populator's list.
                        this.m_items = new List<T>(this.m_populator.Items); 
                    }
                    
                    this.MarkPopluated();

                }
            }
        }

        internal IList<T> InternalList { get { return m_items; } }
    }
}
