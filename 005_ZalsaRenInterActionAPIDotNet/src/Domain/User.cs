/*
 * Represents an application user: name parts, a linked contact person, account flags and two
 * proxy-user lists. Load fetches the user by Id, including inactive and process-specific users and
 * the contact, and copies the first result. DisplayName prefers a value assigned inside the
 * assembly and otherwise builds one from the contact or the name fields. When the surname-prefix
 * application default reads true, GetDisplayNameForSpecificConnection adds a per-locale cache
 * filled from the server. A lock makes concurrent callers on the same user fetch one at a time,
 * and later callers reuse the stored name.
 */
using System;
using System.Collections.Generic;

using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain {
    public class User : DomainObject {
        #region Variable declaration
        private string m_displayName;
        private Person m_contact;
        private string m_accountName;
        private string m_firstName;
        private string m_lastName;
        private bool m_isActive;
        private bool m_isProfessional;
        private bool m_isOwnedByActiveDirectory;
        private DateTime m_lastLoginDateTime;
        private int m_graceLogins;

        private readonly DomainObjectList<User> m_usersWhoCanProxyForMe;

        private readonly DomainObjectList<User> m_usersWhoICanProxyFor;
        private bool m_IsProcessSpecific;
        private DomainId m_contactCollectionId;
        /// <summary>
        /// Application-default id looked up to decide whether per-locale display names are used.
        /// </summary>
        private static readonly int SurNamePrefixesFeatureAppDefaultId = 3398; // SURNAME_PREFIXES_FEATURE
        /// <summary>
        /// Serializes the check, fetch and add into DisplayNames in
        /// GetDisplayNameForSpecificConnection.
        /// </summary>
        private object m_lockObject = new object();
        #endregion

        public User() {
            // Each proxy list gets its own UsersPopulator bound to this user.
            m_usersWhoCanProxyForMe = new DomainObjectList<User>(new UsersPopulator(this));
            m_usersWhoICanProxyFor = new DomainObjectList<User>(new UsersPopulator(this));
        }

        #region Properties
        /// <summary>
        /// A non-null assigned value wins. A null value falls through to
        /// CalculateInMemoryDisplayName on every read, because the computed name is never stored
        /// back.
        /// </summary>
        public string DisplayName {
            get {
                if (m_displayName == null)
                    return CalculateInMemoryDisplayName();
                else
                    return m_displayName;
            }
            // Assigns the field directly, without SetValue.
            internal set { m_displayName = value; }
        }
        #endregion

        public override string ToString() {
            return DisplayName;
        }

        /// <summary>
        /// The application default value is lower-cased before the comparison, so TRUE or True also
        /// select the per-locale path. DisplayNames must already be assigned when that path runs.
        /// The cache is checked once before taking the lock and again inside it. A thread that
        /// waited on the lock then returns the name another thread just stored instead of fetching
        /// again.
        /// </summary>
        internal string GetDisplayNameForSpecificConnection(Connection connection) {
            var isLastNamePrefixFeatureEnabled = connection.ApplicationDefaults.GetApplicationDefault(SurNamePrefixesFeatureAppDefaultId).Value.ToLowerInvariant();
            if (isLastNamePrefixFeatureEnabled == "true") {
                if (DisplayNames.ContainsKey(connection.LocaleCode)) {
                    return DisplayNames[connection.LocaleCode];
                }
                else {
                    lock (m_lockObject) {
                        if (DisplayNames.ContainsKey(connection.LocaleCode)) {
                            return DisplayNames[connection.LocaleCode];
                        }
                        // Queries only by Id, with default return options and no paging; the final
                        // false is passed through to GetUserFromServer.
                        var users = connection.Users.GetUserFromServer(new UserSearchCriteria { Id = Id }, new UserReturnOptions(), new Manager.ReturnOptions.PageContext(Enumeration.PagingMode.NoPaging), false);
                        if (users != null && users.Count > 0) {
                            DisplayNames.Add(connection.LocaleCode, users[0].DisplayName);
                            return DisplayNames[connection.LocaleCode];
                        }
                    }
                    // Reached when the server returns no user. Nothing is cached, so the next call
                    // queries the server again.
                    return string.Empty;
                }
            }
            else {
                return DisplayName;
            }
        }

        internal string UserLocale { get; set; }

        /// <summary>
        /// Keyed by the connection's LocaleCode, holding one fetched display name per locale.
        /// </summary>
        internal Dictionary<string, string> DisplayNames { get; set; }


        /// <summary>
        /// Without a Connection nothing happens. If no user matches, the current values remain.
        /// </summary>
        protected override void Load() {
            if (Connection != null) {
                UserSearchCriteria crit = new UserSearchCriteria();
                crit.Id = Id;
                crit.IncludeInactive = true;
                crit.IncludeProcessSpecificUsers = true;
                UserReturnOptions ro = new UserReturnOptions();
                ro.IncludeContact = true;
                IList<User> users = Connection.Users.FindUsers(crit, ro, new Manager.ReturnOptions.PageContext(Enumeration.PagingMode.StandardPaging));
                if (users.Count > 0) {
                    CopyFrom(users[0]);
                }
            }
        }

        /// <summary>
        /// Fallback order: the contact's display name, then AccountName when LastName is null or
        /// empty, then LastName alone when FirstName is empty, otherwise "LastName, FirstName". For
        /// LastName Smith and FirstName Ann the result is "Smith, Ann". Contact, LastName and
        /// FirstName are read through getters that call HandleGhost.
        /// </summary>
        private string CalculateInMemoryDisplayName() {
            if (Contact != null) {
                return Contact.DisplayName;
            }
            if (string.IsNullOrEmpty(LastName)) {
                return AccountName;
            }
            if (string.IsNullOrEmpty(FirstName)) {
                return LastName;
            }
            return string.Format("{0}, {1}", LastName, FirstName);
        }

        #region Populator
        /// <summary>
        /// Starts each proxy list as a new empty list. It does not override Added or Removed.
        /// </summary>
        private class UsersPopulator : LazyList<User>.AbstractPopulator {
            public UsersPopulator(User parent) : base(parent) { }

            public override IList<User> Items {
                get {
                    return new List<User>();
                }
            }
        }
        #endregion

        #region Properties
        public Person Contact { get { HandleGhost(); return m_contact; } set { SetValue("Contact", ref m_contact, value); } }
        public string AccountName { get { HandleGhost(); return m_accountName; } set { SetValue("AccountName", ref m_accountName, value); } }
        public string FirstName { get { HandleGhost(); return m_firstName; } set { SetValue("FirstName", ref m_firstName, value); } }
        public string LastName { get { HandleGhost(); return m_lastName; } set { SetValue("LastName", ref m_lastName, value); } }
        public bool IsActive { get { HandleGhost(); return m_isActive; } set { SetValue("IsActive", ref m_isActive, value); } }
        public bool IsProfessional { get { HandleGhost(); return m_isProfessional; } set { SetValue("IsProfessional", ref m_isProfessional, value); } }
        public int GraceLogins { get { HandleGhost(); return m_graceLogins; } set { SetValue("GraceLogins", ref m_graceLogins, value); } }
        public bool IsOwnedByActiveDirectory { get { HandleGhost(); return m_isOwnedByActiveDirectory; } set { SetValue("IsOwnedByActiveDirectory", ref m_isOwnedByActiveDirectory, value); } }

        /// <summary>
        /// The internal setter writes the field directly rather than going through SetValue.
        /// </summary>
        public DateTime LastLoginDateTime { get { HandleGhost(); return m_lastLoginDateTime; } internal set { m_lastLoginDateTime = value; } }
        public bool IsProcessSpecific { get { HandleGhost(); return m_IsProcessSpecific; } internal set { SetValue("IsProcessSpecific", ref m_IsProcessSpecific, value); } }
        public DomainId ContactCollectionId { get { HandleGhost(); return m_contactCollectionId; } internal set { SetValue("ContactCollectionId", ref m_contactCollectionId, value); } }
        #endregion
    }
}
