using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Interface.Foundation.Common;
using System.Reflection;
using ZalsaRen.InterAction.API.DotNet.Configuration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// Common base for simple loadable types
    /// </summary>
    public abstract class LoadableObject : UpdateableObject
    {
        /// <summary>
        /// Read once per process from configuration; changing the setting needs a restart to take
        /// effect.
        /// </summary>
        private static readonly bool isDebugLazyLoadingOn = ConfigurationTools.GetBoolValueWithDefault("debugLazyLoading", false);
        private ObjectStatus m_loadStatus;

        /// <summary>
        /// Handles ghosted objects by loading them.
        /// </summary>
        protected void HandleGhost()
        {
            // Locking on the instance keeps two threads from loading the same ghost twice;
            // LoadStatus and the Mark methods take the same lock, which is re-entrant on one
            // thread.
            lock (this)
            {
                // Only a ghost is loaded; New, Loading and Loaded objects return their current
                // field values without a service call.
                if (IsGhost && LazyLoadingAllowed())
                {
                    // Marking Loading first means IsGhost is false while Load runs, so property
                    // getters called from inside Load do not start a second load.
                    MarkLoading();
                    try
                    {
                        Load();
                    }
                    catch
                    {
                        MarkGhost();
                        throw;
                    }
                    // If Load throws, this line is skipped and the object goes back to Ghost, so
                    // later calls will retry the load.
                    MarkLoaded();
                }
            }
        }

        /// <summary>
        /// Returns true if lazy loading is turned on.
        /// </summary>
        private bool LazyLoadingAllowed()
        {
            bool retval = true;

            // Lazy loading is on when the strategy value matches LazyLoadOn ignoring case, or when
            // no strategy value is set at all; any other value turns it off.
            if (string.Compare(LazyLoadStrategy.GetCurrentLazyLoadStrategyValue(), LazyLoadStrategy.LazyLoadOn, System.StringComparison.InvariantCultureIgnoreCase) == 0 ||
                string.IsNullOrEmpty(LazyLoadStrategy.GetCurrentLazyLoadStrategyValue()))
            {
                retval = true;
            }
            else
            {
                retval = false;
            }
            
            return retval;
        }

        
        /// <summary>
        /// Loads the object from the service.
        /// </summary>
        protected virtual void Load()
        {
            // The base type has nothing to fetch; subclasses override this to fill their fields
            // from the service.
            return;
        }
       
        /// <summary>
        /// Get or sets the underlying load status.  Marked Internal because properties extending 
        /// this monitored value are exposed instead.
        /// </summary>
        internal ObjectStatus LoadStatus
        {
            get
            {
                lock (this)
                {
                    return m_loadStatus;
                }
            }
            set
            {
                lock (this)
                {
                    m_loadStatus = value;
                }
            }
        }

        /// <summary>
        /// Returns true if the object was newly created and it has never been loaded off the server.
        /// Only it's Id will be available.
        /// </summary>
        internal bool IsNew
        {
            get
            {
                return LoadStatus == ObjectStatus.New;
            }
        }

        /// <summary>
        /// Returns true if the object is waiting to be loaded off the server.  
        /// </summary>
        internal virtual bool IsGhost
        {
            get
            {
                return LoadStatus == ObjectStatus.Ghost;
            }
        }

        /// <summary>
        /// Returns true if the object has been loaded.
        /// </summary>
        internal bool IsLoaded
        {
            get
            {
                return LoadStatus == ObjectStatus.Loaded;
            }
        }

        /// <summary>
        /// Returns true if the object is in the process of loading.
        /// </summary>
        internal bool IsLoading
        {
            get
            {
                return LoadStatus == ObjectStatus.Loading;
            }
        }

        /// <summary>
        /// Used by the framework to indicate that a load operation is starting.
        /// </summary>
        internal void MarkLoading()
        {
            lock (this)
            {
                LoadStatus = ObjectStatus.Loading;
            }
        }

        /// <summary>
        /// Used by the framework to indicate that a load operation has successfully completed.
        /// </summary>
        internal void MarkLoaded()
        {
            lock (this)
            {
                ResetPendingAction();
                LoadStatus = ObjectStatus.Loaded;
            }
        }

        /// <summary>
        /// Used by the framework to indicate that an object is ready to be loaded.
        /// </summary>
        internal void MarkGhost()
        {
            lock (this)
            {
                // The check below reads the value just written, so it cannot see Loaded here.
                LoadStatus = ObjectStatus.Ghost;
                if (LoadStatus == ObjectStatus.Loaded)
                {
                    throw new DotNetAPIException("Unexpected object load");
                }
            }
        }

        /// <summary>
        /// Used for shallow copying of objects.  Extending classes can invoke to fill in the
        /// properties for an object and mark it as loaded.
        /// </summary>
        /// <param name="source">Source of the copy</param>
        protected virtual void CopyFrom(LoadableObject source)
        {
            // Copying needs the exact same runtime type; a subclass or base class instance is
            // rejected.
            if (!this.GetType().Equals(source.GetType()))
            {
                throw new ArgumentException();
            }

            // Only public instance properties are visited; private fields such as the created and
            // modified info are not copied.
            PropertyInfo[] properties = this.GetType().GetProperties();
            foreach (PropertyInfo p in properties)
            {
                // Id is skipped because its setter calls MarkGhost and would change the load
                // status of the target.
                if (p.Name != "Id")
                {
                    MethodInfo getter = p.GetGetMethod();
                    MethodInfo setter = p.GetSetMethod();

                    // If this is a proper property, not an indexer (which returns a null setter)
                    if ((getter != null) && (setter != null))
                    {
                        try
                        {
                            // Values are copied by reference, so reference-typed properties end up
                            // shared between source and target.
                            setter.Invoke(this, new object[] { getter.Invoke(source, null) });
                        }
                        catch (Exception)
                        {
                            // Ignore, not a settable property
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used for shallow copying of object collections.
        /// </summary>
        /// <param name="target">Target of the copy.</param>
        /// <param name="source">Source of the copy.</param>
        protected virtual void CopyList<T>(IList<T> target, IList<T> source)
        {
            // The target is emptied first, so passing the same list as target and source leaves it
            // empty.
            target.Clear();
            foreach (T i in source)
            {
                target.Add(i);
            }
        }

        /// <summary>
        /// The connection used to retrieve this object. Client can use this property to retrieve
        /// additional information about the entity referred by this object. For example FirstUpLocalTime
        /// and LastModifiedLocalTime on AdditionalFieldDefinitions. By default, this property will
        /// reference the connection that was used to load the object, however, a user can override it
        /// by assigning a different connection to this property.
        /// </summary>
        internal Connection Connection
        {
            get;
            set;
        }
    }
        
    /// <summary>
    /// Common base for simple domain objects
    /// </summary>
    public abstract class DomainObject : LoadableObject, IBasicObject
    {
        private DomainId m_id;
        private DomainId m_parentId;
        private ModificationInfo m_created;
        private ModificationInfo m_lastModified;
       
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public virtual DomainId Id
        {
            get
            {
                return this.m_id;
            }
            set
            {
                // Assigning an id turns the object into a ghost, so the next read of a lazily
                // loaded property fetches it from the service.
                MarkGhost();
                this.m_id = value;
            }
        }

        /// <summary>
        /// Gets or sets the parent object's Id. Parent objects are maintained by the client
        /// (e.g. a contact that was retrieved from a company).
        /// </summary>
        /// <value>The  Parent Object's id.</value>
        internal DomainId ParentObjectId
        {
            get
            {
                return this.m_parentId;
            }
            set
            {
                // Changing the parent also marks the object as a ghost, the same way as changing
                // the id.
                MarkGhost();
                this.m_parentId = value;
            }
        }

        /// <summary>
        /// Creates a new instance of the entity.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id">The Id.</param>
        /// <returns></returns>
        public static T Instance<T>(DomainId id) where T : DomainObject, new()
        {
            return Instance<T>(id, null);
        }

        /// <summary>
        /// Creates a new instance of the entity.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="domainId">The Id.</param>
        /// <param name="connection">The connection.</param>
        /// <returns></returns>
        public static T Instance<T>(DomainId domainId, Connection connection) where T : DomainObject, new()
        {
            // A null id is rejected because equality and hashing depend on the id.
            if (domainId == null)
            {
                throw new ArgumentNullException("domainId");
            }

            T instance = new T();
            instance.Id = domainId;
            // A null connection leaves whatever the new instance already holds instead of clearing
            // it.
            if (connection != null)
            {
                instance.Connection = connection;
            }
            return instance;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// true if the specified <see cref="object"/> is equal to this instance; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            bool retVal = false;

            if (obj == null)
            {
                return retVal;
            }
            else if (object.ReferenceEquals(this, obj))
            {
                retVal = true;
                return retVal;
            }
            else if ((!(obj.GetType().IsAssignableFrom(this.GetType()) || ObjectProxyInvolved(obj.GetType()))))
            {
                return false;
            }
            else
            {
                DomainObject testObj = (DomainObject)obj;

                // Two objects without ids are never equal unless they are the same reference, even
                // though both hold null.
                if (this.Id == null || testObj.Id == null)
                {
                    return false;
                }
                else
                {
                    retVal = this.Id.Equals(testObj.Id);
                }
            }

            return retVal;
        }

        private bool ObjectProxyInvolved(Type type)
        {
            bool retVal = false;

            if ((typeof(IObjectProxy).IsAssignableFrom(this.GetType())) || (typeof(IObjectProxy).IsAssignableFrom(type)))
            {
                // A proxy matches only within the same family: both Project subclasses or both
                // Contact subclasses.
                if (this.GetType().IsSubclassOf(typeof(Project)) && type.IsSubclassOf(typeof(Project)))
                {
                    retVal = true;
                }
                else if (this.GetType().IsSubclassOf(typeof(Contact)) && type.IsSubclassOf(typeof(Contact)))
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Without an id the hash comes from the object's reference, so setting an id later
            // changes the hash; an object stored in a hash set while its id is null is lost once
            // the id is assigned.
            if (this.Id == null)
            {
                return base.GetHashCode();
            }
            else
            {
                return this.Id.GetHashCode();
            }
        }

        /// <summary>
        /// Retrieves information about when this object was created in the service.
        /// </summary>
        /// <returns></returns>
        protected internal ModificationInfo GetCreatedInfo()
        {
            // Reading the creation info may first load a ghost object from the service.
            HandleGhost();
            return m_created;
        }

        /// <summary>
        /// Sets the creation date.
        /// </summary>
        /// <param name="info">The info.</param>
        protected internal void SetCreatedInfo(ModificationInfo info)
        {
            m_created = info;
        }

        /// <summary>
        /// Retrieves information about when this object was last modified in the service.
        /// </summary>
        /// <returns></returns>
        protected internal ModificationInfo GetLastModifiedInfo()
        {
            HandleGhost();
            return m_lastModified;
        }

        /// <summary>
        /// Sets the last modified options.
        /// </summary>
        /// <param name="info">The info.</param>
        protected internal void SetLastModifiedInfo(ModificationInfo info)
        {
            m_lastModified = info;
        }

        #region PropertyNotifyObject Members

        /// <summary>
        /// Processes updates to properties
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        protected override void AfterPropertyChanged(string propertyName)
        {
            // A change to a New object that was never loaded queues an Insert; a change to any
            // other status queues UpdateExisting.
            if (this.LoadStatus == ObjectStatus.New)
            {
                this.PendingAction = UpdateActionIndicator.Insert;
            }
            else
            {
                this.PendingAction = UpdateActionIndicator.UpdateExisting;
            }
        }

        #endregion

        public static void AppendIdToStringBuilder(StringBuilder builder, DomainObject obj, string name, BracketIndicator bracketInd = BracketIndicator.UseBrackets)
        {
            // A null object is written under its plain name; otherwise only its id is written,
            // under "name.Id".
            if (obj == null)
            {
                StringBuilderTools.Append(builder, obj, name, bracketInd);
            }
            else
            {
                StringBuilderTools.Append(builder, obj.Id, name + ".Id", bracketInd);
            }
        }
    }
}
