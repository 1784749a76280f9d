/*
 * Permission pre-checks with a three-valued result: Execute returns true to allow, false to deny,
 * and null when the check cannot decide, while Passed treats null as false. The admin test runs
 * first inside the folder and edit/delete tests, so a system administrator, or a proxy session
 * acting for one, is allowed before any check on the object itself.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using System;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    internal abstract class SecurityManagerInitialTest : ISecurityManagerInitialTest
    {
        protected Connection m_connection;
        public abstract bool? Execute();

        /// <summary>
        /// Only an explicit true passes; null and false both give false.
        /// </summary>
        public virtual bool Passed()
        {
            bool? retVal = this.Execute();
            return (retVal.HasValue && retVal.Value);
        }   
    }

    internal class CurrentUserIsIAAdminTest : SecurityManagerInitialTest
    {
        internal CurrentUserIsIAAdminTest(Connection connection) 
        {
            this.m_connection = connection;
        }
        public override bool? Execute()
        {

            // When the connection is acting as proxy, the proxied user's id is checked instead of
            // the signed-in user's.
            if (m_connection.IsActingAsProxy)
            {
                if (m_connection.CurrentProxyUser.Id == InterActionConstants.UserId.SystemAdministrator)
                {
                    return true;
                }
            }
            else
            {
                if (m_connection.CurrentUser.Id == InterActionConstants.UserId.SystemAdministrator)
                {
                    return true;
                }
            }
            // This test never returns false: a non-admin gets null, so the calling test can go on
            // with its own checks.
            return null;
        }
    }

    internal class BasicAddAPEToFolderSecurityManagerInitialTest : SecurityManagerInitialTest
    {
        DotNet.Domain.Contacts.Contact m_contact;
        internal BasicAddAPEToFolderSecurityManagerInitialTest(Connection connection,Contact contact) 
        {
            this.m_connection = connection;
            this.m_contact = contact;
        }

        public override bool? Execute()
        {
            ISecurityManagerInitialTest s = new CurrentUserIsIAAdminTest(this.m_connection);
            bool? ret = s.Execute();
            if (ret != null && ret == true)
            {
                return true;
            }
            // A contact with a null Id raises InvalidOperationException, but only after the admin
            // check, so an admin is allowed even then.
            if (this.m_contact.Id == null)
            {
                throw new InvalidOperationException();
            }

            // A firm-scoped contact is allowed, an externally owned one is denied, and anything
            // else is left undecided.
            if (m_contact.UserFirmScope != null && m_contact.UserFirmScope == ZalsaRen.InterAction.API.Common.Enumeration.UserFirmScopeIndicator.Firm)
            {
                return true;
            }

            if (this.IsContactExternallyOwned(this.m_contact))
            {
                return false;
            }

            return null;
        }

        private bool IsContactExternallyOwned(Domain.Contacts.Contact contact)
        {
            ExternalSystemInformation info = contact.FirmContactInformation.ExternalSystemInformation;

            // A contact counts as externally owned only when its external system id is present and
            // its SingleId is non-zero.
            if (info.Id == null || info.Id.SingleId == 0)
            {
                return false;
            }
            return true;
        }

    }
	internal class BasicEditOrDeleteDomainObjectsSecurityManagerInitialTest : SecurityManagerInitialTest
    {
        DotNet.Domain.DomainObject m_domainObject;
        internal BasicEditOrDeleteDomainObjectsSecurityManagerInitialTest(Connection connection,DotNet.Domain.DomainObject domainObject) 
        {
            this.m_connection = connection;
            this.m_domainObject = domainObject;
        }

        public override bool? Execute()
        {
            ISecurityManagerInitialTest s = new CurrentUserIsIAAdminTest(this.m_connection);
            bool? ret = s.Execute();
            if (ret != null && ret == true)
            {
                return true;
            }

            if (this.m_domainObject.Id == null)
            {
                throw new InvalidOperationException();
            }

            // A non-admin with an object that has an Id gets null, which Passed reports as false.
            return null;
        }

    }
}
