/*
 * Describes a folder class with its name, plural name, and active, project and system flags. Every
 * setter passes the property name to SetValue, and ToString returns the name.
 */
namespace ZalsaRen.InterAction.API.DotNet.Domain.ContactLists {
    public class FolderClass : DomainObject, IBasicActiveObject {
        #region Private Members

        private bool m_isSystem;
        private string m_name;
        private bool m_isActive;
        private string m_pluralName;
        private bool m_isProject;

        #endregion

        #region properties

        public string Name {
            get {
                return m_name;
            }
            set {
                SetValue<string>("Name", ref m_name, value);
            }
        }

        public bool IsActive {
            get {
                return m_isActive;
            }
            set {
                SetValue<bool>("IsActive", ref m_isActive, value);
            }
        }

        public string PluralName {
            get {
                return m_pluralName;
            }
            set {
                SetValue<string>("PluralName", ref m_pluralName, value);
            }
        }

        public bool IsProject {
            get {
                return m_isProject;
            }
            set {
                SetValue<bool>("IsProject", ref m_isProject, value);
            }
        }

        public bool IsSystem {
            get {
                return m_isSystem;
            }
            // Only code inside the API can mark a class as system, but the value still goes
            // through SetValue like the public setters.
            internal set {
                SetValue<bool>("IsSystem", ref m_isSystem, value);
            }
        }

        public override string ToString() {
            // Returns null when no name has been set.
            return Name;
        }

        #endregion
    }
}
