/*
 * Caches the current user's contact categories and finds one by id, reloading once when the id is
 * not cached.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using System.Collections.Generic;
using System.Linq;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal class ClientCacheContactCategory : ParameterlessPerUserCache<ContactCategory>
    {
        internal ClientCacheContactCategory(Connection connection) : base(connection)
        {

        }
        internal override IList<ContactCategory> PerformServerCall(Connection connection)
        {
            return connection.ContactCategories.FindMyContactCategoriesServer();
        }

        /// <summary>
        /// Returns null when the id is not among the user's categories.
        /// </summary>
        internal ContactCategory GetById(Interface.Foundation.Common.DomainId id)
        {
            ContactCategory category = null;

            // always get category list to make sure that the user can view the category.
            IList<ContactCategory> categories = this.FindDomainObjects(this.Connection);

            // With caching on, the lookup goes through the cached dictionary; with caching off,
            // categories holds a direct server result, searched with == on Id.
            if (this.IsCachingEnabled)
            {
                if (!this.CachedItems.TryGetValue(id, out category))
                {
                    // SetToDirty makes the next FindDomainObjects reload synchronously, so the
                    // retry below sees fresh server data.
                    SetToDirty();

                    this.FindDomainObjects(this.Connection);

                    this.CachedItems.TryGetValue(id, out category);
                }
            }

            else
            {
                // if the user had access to view the category,
                category = categories.FirstOrDefault(cat => cat.Id == id);
            }

            return category;
        }
    }
}
