/*
 * Groups four sub-managers that share the connection given to the constructor, and adds two static
 * reflection helpers for reaching non-public members. The appointment manager is built at once in
 * the constructor. The relationship, contact and contact category managers are each created from
 * CurrentConnection on the first read of their property, and that instance is reused for every
 * later read.
 */
using System;
using System.Linq;
using ZalsaRen.InterAction.API.Common;
using System.Reflection;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    public class ReservedManager : BaseManager
    {
        private ReservedAppointmentManager m_Appointments = null;
        private ReservedRelationshipManager m_Relationships = null;
        private ReservedContactManager m_contacts = null;
        private ReservedContactCategoryManager m_contactCategories = null;
             
        public ReservedManager(Connection connection) : base(connection) 
        {
            m_Appointments = new ReservedAppointmentManager(connection);
        }

        public ReservedAppointmentManager Appointments
        {
            get { return m_Appointments; }
        }

        public ReservedRelationshipManager Relationships
        {
            get {
                // Null only until the first read; after that the same instance is returned, so any
                // state the sub-manager holds persists across reads.
                if (m_Relationships == null)
                {  
                    m_Relationships = new ReservedRelationshipManager(CurrentConnection);
                }
                return m_Relationships; 
            }
        }

        public ReservedContactManager Contacts
        {
            get{
                if (m_contacts == null)
                {  
                    m_contacts = new ReservedContactManager(CurrentConnection);
                }

                return m_contacts;
            }
        }

        public ReservedContactCategoryManager ContactCategories
        {
            get
            {
                if(m_contactCategories == null)
                {
                    m_contactCategories = new ReservedContactCategoryManager(CurrentConnection);
                }
                return m_contactCategories;
            }
        }
        /// <summary>
        /// Due to transports being internal the PropertySetters are internal and require reflection to set, this is a wrapper to set a private property of an object
        /// </summary>
        /// <param name="obj">Object to set the value on</param>
        /// <param name="propertyName">Property to set</param>
        /// <param name="value">Value to set</param>
        public static void SetInternalPropertyValue(object obj, string propertyName, object value)
        {
            // Searches public and non-public instance properties and takes the first whose name
            // matches exactly, case included; static properties are not searched.
            var property = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(p => p.Name == propertyName);
            if (property != null)
            {
                property.SetValue(obj, value, null);
            }
            else
            {
                // An unknown name raises a plain Exception that carries the name, instead of
                // silently doing nothing.
                throw new Exception(String.Format("Property: {0} Does not exist in the object", propertyName));
            }
            
        }

        public static object CreateInternalObject(System.Type type, params object [] args)
        {
            // The non-public instance binding flags let a constructor that is not public be
            // invoked; the types of args choose which constructor runs.
            return Activator.CreateInstance(type,BindingFlags.NonPublic | BindingFlags.Instance,null,args,null);
        }

    }
}
