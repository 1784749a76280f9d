using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZalsaRen.InterAction.API.DotNet.Manager.Cache;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Transport.Objects;


namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    /// <summary>
    /// Records the starting value of every public property, so IsSimpleQuery can tell which ones
    /// the caller changed.
    /// </summary>
    public abstract class CacheSearchCriteria<TransportObject> : SearchCriteria<TransportObject>
        where TransportObject :new ()
    {
        /// <summary>
        /// A dictionary containing a key of the property info object, and the value from the object. 
        /// </summary>
        protected Dictionary<PropertyInfo, object> Properties { get; set; }
        /// <summary>
        /// Constructor that defines the properties from the search critiera that are being searched on
        /// </summary>
        public CacheSearchCriteria()
        {
            // This runs in the base constructor before the subclass constructor body. Values set
            // there, or in property initializers evaluated later, count as changes.
            Properties = new Dictionary<PropertyInfo, object>();
            PropertyInfo[] props = this.GetType().GetProperties();
            foreach (PropertyInfo property in props)
            {
                object value = property.GetValue(this, null);
                Properties.Add(property, value);
            }
        }
        /// <summary>
        /// Determines if the query is a simple query consisting of only the Id field has a parameter
        /// </summary>
        internal virtual bool IsSimpleQuery()
        {
            // Properties marked with CacheCriteriaAttribute may differ freely; any other property
            // that differs from its snapshot makes the query not simple.
            foreach (PropertyInfo info in Properties.Keys)
            {
                object[] customAttributes = info.GetCustomAttributes(typeof(CacheCriteriaAttribute), true);
                if (customAttributes.Length == 0)
                {
                    object compareObject = info.GetValue(this, null);
                    object currentObject = Properties[info];
                    // Nulls are compared separately because Equals cannot be called on a null
                    // value.
                    if (compareObject == null && currentObject != null)
                    {
                        return false;
                    }
                    else if (compareObject != null && currentObject == null)
                    {
                        return false;
                    }
                    else if (compareObject != null && currentObject != null
                        && !compareObject.Equals(currentObject))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
