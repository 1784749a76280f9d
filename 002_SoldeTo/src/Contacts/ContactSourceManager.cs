/*
 * Builds the contact sources offered as search tabs, keyed by tab. The local source is always
 * added. The Outlook and InterAction tabs are added according to the search-source setting, and
 * two authenticator flags decide which kind of source backs the Outlook tab.
 */
using SoldeTo.Common;
using SoldeTo.GraphAPI;
using System.Collections.Generic;
using System.Windows.Threading;

namespace SoldeTo.Contacts
{
    public class ContactSourceManager
    {
        public static Dictionary<ContactSearchTab, IContactSource> GetContactSourceList(ContactSearchSources contactSearchSources, Dispatcher currentDispatcher)
        {
            var rtn = new Dictionary<ContactSearchTab, IContactSource>();

            rtn[ContactSearchTab.Local] = new LocalContactSource();
            // The Graph-based source is used only when both UsesNewOutlook and GraphAPIEnabled are
            // true; if either is false, OutlookContactSource is used. For example, OutlookOnly
            // with GraphAPIEnabled false gives the Local and Outlook tabs.
            if (contactSearchSources == ContactSearchSources.OutlookOnly || contactSearchSources == ContactSearchSources.OutlookAndInterAction)
                rtn[ContactSearchTab.Outlook] = (GraphAPIAuthenticator.UsesNewOutlook == false || GraphAPIAuthenticator.GraphAPIEnabled == false) ?
                    (IContactSource)new OutlookContactSource() :
                    (IContactSource)new GraphAPIContactSource(currentDispatcher);
            if (contactSearchSources == ContactSearchSources.InterActionOnly || contactSearchSources == ContactSearchSources.OutlookAndInterAction)
            {
                rtn[ContactSearchTab.InterAction] = new InterActionContactSource();
            }
            return rtn;
        }
    }
}
