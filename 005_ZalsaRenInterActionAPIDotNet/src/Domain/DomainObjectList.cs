/*
 * Keeps a list of updateable domain objects where removals are recorded instead of carried out.
 * Remove and Clear set PendingAction to Delete, and Add sets Create or revives a deleted entry.
 * Every read (enumeration, Count, Contains, IndexOf, CopyTo, indexer) first rebuilds ExposedList
 * from InternalList, leaving out Delete-marked items. Callers therefore see only live entries,
 * while InternalList keeps everything. InternalList is either a plain list or a LazyList whose
 * populator may fetch items on first read.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.Transport;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    public class DomainObjectList<T> : IList<T> where T : UpdateableObject
    {
        public DomainObjectList()
        {
            this.InternalList = new List<T>();
            this.ExposedList = new List<T>();
        }

        /// <summary>
        /// Wrapping the populator in a LazyList means InternalList can stay empty until a read on
        /// it makes LazyList fetch its items.
        /// </summary>
        public DomainObjectList(LazyList<T>.IPopulator populater)
        {
            this.InternalList = new LazyList<T>(populater);
            this.ExposedList = new List<T>();
        }

        /// <summary>
        /// Holds every item, including those marked Delete; only the reads in this class filter
        /// them out.
        /// </summary>
        internal IList<T> InternalList { get; private set; }

        /// <summary>
        /// The internal list of a list built with a populator; null otherwise.
        /// </summary>
        internal LazyList<T> InternalLazyList
        {
            get { return this.InternalList as LazyList<T>; }
        }

        private IList<T> ExposedList
        {
            get;
            set;
        }

        #region IList<T> Members

        /// <summary>
        /// An unpopulated lazy list is skipped, because enumerating it would make LazyList fetch
        /// items only to reset them. Enumeration goes through this class, so Delete-marked items
        /// are not reached and keep their mark.
        /// </summary>
        internal void ResetPendingAction()
        {
            Boolean continueWithResetting = true;

            if (this.InternalList is LazyList<T>)
            {
                continueWithResetting = ((LazyList<T>)this.InternalList).IsPopuated;
            }

            if (continueWithResetting)
            {
                foreach (T domainObj in this)
                {
                    domainObj.ResetPendingAction();
                }
            }
        }

        /// <summary>
        /// Unlike Add, this leaves PendingAction as it is and does no Contains check; null is
        /// ignored.
        /// </summary>
        internal void SubmitToInternalList(T domainObject)
        {
            if (domainObject == null)
            {
                return;
            }

            this.InternalList.Add(domainObject);
        }

        /// <summary>
        /// Rebuilds ExposedList in InternalList order without Delete-marked items. For example,
        /// internal [A, B(Delete), C] gives [A, C], so Count is 2 and IndexOf(C) is 1.
        /// </summary>
        private void SyncExposedList()
        {
            lock(this)
            {
                this.ExposedList.Clear();

                foreach (T domainObj in this.InternalList)
                {
                    if (domainObj.PendingAction != UpdateActionIndicator.Delete)
                    {
                        this.ExposedList.Add(domainObj);
                    }
                }
            }
        }

        /// <summary>
        /// Sets Create and appends without the Contains check that Add makes; null is ignored.
        /// </summary>
        public virtual void AddUnique(T item)
        {
            if (item == null)
            {
                return;
            }

            item.PendingAction = UpdateActionIndicator.Create;
            this.InternalList.Add(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            // enumerator doesnt really go well with lock patterns
            lock (this)
            {
                this.SyncExposedList();
                // The enumerator runs over a copy taken under the lock, so Add or Remove during a
                // foreach does not disturb it.
                return this.ExposedList.ToList().GetEnumerator();
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public virtual void Add(T item)
        {
            if (item == null)
            {
                return;
            }

            // On a lazy InternalList, Contains may populate the list first.
            if (this.InternalList.Contains(item) == false)
            {
                item.PendingAction = UpdateActionIndicator.Create;
                this.InternalList.Add(item);
            }
            else
            {
                // An item already held keeps its state unless it is marked Delete, in which case
                // it is revived as Create. The held instance is updated, not replaced by the
                // argument.
                T domainObj = this.InternalList[this.InternalList.IndexOf(item)];

                if (domainObj.PendingAction == UpdateActionIndicator.Delete)
                {
                    domainObj.PendingAction = UpdateActionIndicator.Create;
                }
            }
        }

        /// <summary>
        /// Nothing is removed: every internal item, including ones already deleted, is marked
        /// Delete, so the list then reads as empty.
        /// </summary>
        public void Clear()
        {
            foreach (T domainObj in this.InternalList)
            {
                domainObj.PendingAction = UpdateActionIndicator.Delete;
            }
        }

        public Boolean Contains(T item)
        {
            lock (this)
            {
                this.SyncExposedList();
                return this.ExposedList.Contains(item);
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (this)
            {
                this.SyncExposedList();
                this.ExposedList.CopyTo(array, arrayIndex);
            }
        }

        /// <summary>
        /// Returns true for any item held internally, even one already marked Delete; the held
        /// instance, found by equality, is the one marked.
        /// </summary>
        public Boolean Remove(T item)
        {
            if (this.InternalList.Contains(item))
            {
                T domainObj = this.InternalList[this.InternalList.IndexOf(item)];
                domainObj.PendingAction = UpdateActionIndicator.Delete;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matches are collected from live items first and then marked one by one through
        /// Remove(T).
        /// </summary>
        public void Remove(Func<T, Boolean> predicate)
        {
            List<T> tmpList = new List<T>();

            foreach (T item in this)
            {
                if (predicate.Invoke(item))
                {
                    tmpList.Add(item);
                }
            }

            foreach (T item in tmpList)
            {
                this.Remove(item);
            }
        }

        public int Count
        {
            get
            {
                lock (this)
                {
                    this.SyncExposedList();
                    return this.ExposedList.Count;
                }
            }
        }

        /// <summary>
        /// Throws instead of answering, so code that checks ICollection.IsReadOnly gets
        /// NotSupportedException.
        /// </summary>
        public bool IsReadOnly
        {
            get { throw new NotSupportedException(); }
        }

        public int IndexOf(T item)
        {
            lock (this)
            {
                this.SyncExposedList();
                return this.ExposedList.IndexOf(item);
            }
        }

        public void Insert(int index, T item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The index is a position among live items only, consistent with IndexOf and enumeration;
        /// the setter throws.
        /// </summary>
        public virtual T this[int index]
        {
            get
            {
                this.SyncExposedList();
                return this.ExposedList[index];
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        #endregion
    }
}
