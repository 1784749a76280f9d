// Stands in for the core's LocaleDirector: the locales of the [Locales] section of InterActionCore.data,
// narrowed to those a stored contact (with its alternate-language versions) uses, or does not use yet.
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Models;

namespace ZalsaRen.InterAction.API.Core.Directors
{
    public partial class CoreDirectors
    {
        public LocaleDirector LocaleDirector => new LocaleDirector();
    }

    public class LocaleDirector
    {
        /// <summary>
        /// The active locales; with a contact: those of the contact and its language versions (LocalesInGivenFirm),
        /// else those it has no version in yet.
        /// </summary>
        public List<LocaleModel> FindLocales(LocaleSearchCriteriaModel criteria)
        {
            List<LocaleModel> active = ReferenceData.Rows("Locales").Where(r => bool.Parse(r[3]))
                .Select(r => new LocaleModel { Id = DomainId.Parse(r[0]), Code = r[1], Name = r[2] }).ToList();
            if (criteria == null || criteria.FirmContactId == null)
            {
                return active;
            }
            ContactModel contact = ContactDirector.Contacts.Get(criteria.FirmContactId);
            if (contact == null)
            {
                InputIdNotFoundInDatabaseException.Throw("FirmContactId", criteria.FirmContactId);
            }
            List<DomainId> used = new[] { contact }.Concat(contact.AlternateLanguageVersions ?? new List<ContactModel>())
                .Where(c => c.Locale != null).Select(c => c.Locale.Id).ToList();
            bool inFirm = criteria.SearchOption == LocaleSearchOption.LocalesInGivenFirm;
            return active.Where(l => used.Contains(l.Id) == inFirm).ToList();
        }
    }
}
