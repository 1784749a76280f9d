/*
 * Converts between the contact Title domain object and its TitleData transport form, in both
 * directions. Building the domain object parses string ids into DomainId values and wraps the
 * field assignments between MarkLoading and MarkLoaded; the reverse conversion turns ids back into
 * strings.
 */
using System;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    class TitleBuilder :Builder,ITitleBuilder
    {
        public Domain.Contacts.Title BuildDomainObject(TitleData titleData)
        {
            Domain.Contacts.Title title = new Domain.Contacts.Title();

            // Set the id
            if (!String.IsNullOrEmpty(titleData.Id))
            {
                title.Id = DomainId.Parse(titleData.Id);
            }

            title.MarkLoading();

            title.DisplayValue = titleData.DisplayValue;

            if (!String.IsNullOrEmpty(titleData.LanguageId))
            {
                title.LanguageId = DomainId.Parse(titleData.LanguageId);
            }
            // A missing display order from transport becomes 0, so null and 0 build the same
            // domain value.
            title.DisplayOrder = titleData.DisplayOrder ?? 0;

            // Set the create and last modified time
            title.Created = base.BuildModificationInfo(null, titleData.CreateDateTime);
            title.LastModified = BuildModificationInfo(titleData.LastEditId, titleData.LastEditDateTime);

            title.MarkLoaded();
            return title;
        }

        public TitleData BuildTransportObject(ZalsaRen.InterAction.API.DotNet.Domain.Contacts.Title source)
        {
            TitleData titleData = new TitleData();

            // A null id is left unset; building skips null or empty ids, so an absent id stays
            // absent both ways.
            if (source.Id != null)
            {
                titleData.Id = source.Id.ToString();
            }
            titleData.DisplayValue = source.DisplayValue;

            if (source.LanguageId != null)
            {
                titleData.LanguageId = source.LanguageId.ToString();
            }
            // Created and LastModified are not copied back into the transport object.
            titleData.DisplayOrder = source.DisplayOrder;


            return titleData;
        }
    }
}
