/*
 * Turns the contact state string of a ContactData object into a ContactState that carries a
 * display name and an order read from the assembly's resources. GetContactState looks the string
 * up in a static cache shared by every caller and connection. Only on a miss does it call
 * BuildContactState, which parses the string as a ContactStateIndicator, reads the resource named
 * "ContactState" plus the indicator name, and expects the text "order;name".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Properties;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal static class ContactStateBuilder
    {
        private const string ContactStateString = "ContactState";
        /// <summary>
        /// Keyed by the raw state string. An entry built once is reused for every later connection,
        /// so its name carries the nomenclature of the connection that first asked for it.
        /// </summary>
        private static readonly Dictionary<string, ContactState> m_contactStateCache;

        /// <summary>
        /// Guards every read and write of the cache, including the build on a miss, so two threads
        /// cannot both find a key missing and both try to add it.
        /// </summary>
        private static object m_lock = new object();

        static ContactStateBuilder()
        {
            m_contactStateCache = new Dictionary<string, ContactState>();
        }

        public static  ContactState GetContactState(Connection connection, ContactData source)
        {
            bool keyExists;
            ContactState contactState;
            // A null or empty state returns null without touching the cache.
            if (!string.IsNullOrEmpty(source.ContactState))
            {
                lock (m_lock)
                {
                    keyExists = (m_contactStateCache.ContainsKey(source.ContactState));
                    if (!keyExists)
                    {
                        m_contactStateCache.Add(source.ContactState,
                                          BuildContactState(connection, source.ContactState));
                    }
                    contactState = m_contactStateCache[source.ContactState];
                }


            }
            else
                return null;

            return contactState;
        }

        private static ContactState BuildContactState(Connection connection, String StateValue)
        {
            // An unknown name throws here, outside the try, so it is not turned into a
            // DotNetAPIException.
            ContactStateIndicator csi = (ContactStateIndicator)Enum.Parse(typeof(ContactStateIndicator), StateValue);
            ContactState stateName = null;
            StringBuilder keyValue = new StringBuilder(ContactStateString);
            keyValue.Append(csi.ToString());
           
            try
            {
                // Splitting into at most two parts lets the name itself contain semicolons, so
                // "2;A;B" gives order 2 and name "A;B".
                String[] strArr = Resources.ResourceManager.GetString(keyValue.ToString()).Split(new char[] { ';' }, 2);
                string name = string.Empty;
                int Order = 0;
                if (strArr != null && strArr.Count<string>() == 2)
                {
                    Order = int.Parse(strArr[0]);
                    name = strArr[1];
                    stateName = new ContactState(csi, connection.Nomenclature.ReplaceTokens(name), Order);
                }
                else
                {
                    throw new DotNetAPIException(ErrorCode.ContactStateResourceFormatError,
                                                    string.Format(
                                                        ErrorCode.GetMeaning(ErrorCode.ContactStateResourceFormatError),
                                                        StateValue));
                }
            }
            catch
            {
                // Any failure inside the try, such as a missing resource, a non-numeric order or
                // text without a semicolon, ends here as the same format error naming StateValue.
                throw new DotNetAPIException(ErrorCode.ContactStateResourceFormatError,
                                                    string.Format(
                                                        ErrorCode.GetMeaning(ErrorCode.ContactStateResourceFormatError),
                                                        StateValue));
            }

            return stateName;
        }



    }
}
