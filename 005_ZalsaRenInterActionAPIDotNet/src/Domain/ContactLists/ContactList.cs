/*
 * Abstract base for contact lists, holding a name and an owning user. Both setters pass the
 * property name and the new value to the inherited SetValue, so subclasses such as Folder share
 * that handling.
 */
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.DotNet.Domain.ContactLists {
    public abstract class ContactList : DomainObject {
        #region private members

        private string m_name;
        private User m_owner;

        #endregion

        public string Name {
            get {
                return m_name;
            }
            set {
                SetValue<string>("Name", ref m_name, value);
            }
        }

        public User Owner {
            get {
                return m_owner;
            }
            set {
                SetValue<User>("Owner", ref m_owner, value);
            }
        }
    }
}
