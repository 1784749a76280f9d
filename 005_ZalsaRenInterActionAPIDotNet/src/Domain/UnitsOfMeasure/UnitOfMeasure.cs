/*
 * A domain object for a unit of measure. Each of its six backing fields is set through the
 * inherited SetValue, which receives the property's name. The created and last-modified stamps are
 * kept in the base class and reached through GetCreatedInfo, SetCreatedInfo, GetLastModifiedInfo
 * and SetLastModifiedInfo. ToString gives the name, so anything that calls it shows the unit by
 * its name.
 */
namespace ZalsaRen.InterAction.API.DotNet.Domain.UnitsOfMeasure
{
    /// <summary>
    /// A unit of measure (a currency, for example) that decimal field values are given in.
    /// </summary>
    public class UnitOfMeasure : DomainObject, IBasicActiveObject
    {
        #region Private Members

        private string m_name;
        private bool m_isActive;
        private string m_isoCode;
        private string m_displayMask;
        private string m_externalSystemCode;
        private bool m_isSearchable;

        #endregion

        #region Public Properties

        public ModificationInfo Created
        {
            get { return GetCreatedInfo(); }
            // Both stamps can be set only inside this assembly. Outside code can read them but
            // cannot replace them.
            internal set { SetCreatedInfo(value); }
        }

        public ModificationInfo LastModified
        {
            get { return GetLastModifiedInfo(); }
            internal set { SetLastModifiedInfo(value); }
        }

        public string Name
        {
            get { return m_name; }
            // Each setter passes its own property name as written, such as "ISOCode" for ISOCode,
            // along with a ref to the field it writes.
            set { SetValue<string>("Name", ref m_name, value); }
        }

        public bool IsActive
        {
            get { return m_isActive; }
            set { SetValue<bool>("IsActive", ref m_isActive, value); }
        }

        public string ISOCode
        {
            get { return m_isoCode; }
            set { SetValue<string>("ISOCode", ref m_isoCode, value); }
        }

        public string DisplayMask
        {
            get { return m_displayMask; }
            set { SetValue<string>("DisplayMask", ref m_displayMask, value); }
        }

        public string ExternalSystemCode
        {
            get { return m_externalSystemCode; }
            set { SetValue<string>("ExternalSystemCode", ref m_externalSystemCode, value); }
        }

        public bool IsSearchable
        {
            get { return m_isSearchable; }
            set { SetValue<bool>("IsSearchable", ref m_isSearchable, value); }
        }

        public override string ToString()
        {
            // Returns null when Name was never set, because m_name starts out as null.
            return Name;
        }

        #endregion
    }
}
