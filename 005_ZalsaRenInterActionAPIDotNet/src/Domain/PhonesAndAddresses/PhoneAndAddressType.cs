/*
 * An abstract base that holds a name, a display order, a system flag and an active flag for the
 * types derived from it. Each setter goes through the inherited SetValue and passes the property's
 * name together with a ref to its backing field.
 */
namespace ZalsaRen.InterAction.API.DotNet.Domain.PhonesAndAddresses
{
    /// <summary>
    /// Base of the phone, location and electronic address types.
    /// </summary>
    public abstract class PhoneAndAddressType : DomainObject, IBasicActiveObject
    {
        #region Private Members

        private string m_name;
        private int m_displayOrder;
        private bool m_isSystem;
        private bool m_isActive;

        #endregion

        #region Public Properties

        public string Name
        {
            get { return m_name; }
            set { SetValue<string>("Name", ref m_name, value); }
        }

        public int DisplayOrder
        {
            get { return m_displayOrder; }
            set { SetValue<int>("DisplayOrder", ref m_displayOrder, value); }
        }

        public bool IsSystem
        {
            get { return m_isSystem; }
            // Only code in this assembly can mark a type as a system type. Outside callers can
            // read the flag but cannot set it.
            internal set { SetValue<bool>("IsSystem", ref m_isSystem, value); }
        }

        public bool IsActive
        {
            get { return m_isActive; }
            set { SetValue<bool>("IsActive", ref m_isActive, value); }
        }

        #endregion
    }
}
