/*
 * Returns the contact collections of the signed-in user. After Initialize, the rows found for the
 * user's id are translated one by one into transport objects and wrapped in a response.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using System.Collections.Generic;
    using System.Linq;
    using ZalsaRen.InterAction.API.Core.Translators;
    using ZalsaRen.InterAction.API.Data.DataSets;
    using ZalsaRen.InterAction.API.Transport.Responses;

    public class GetMyContactCollectionImpl : BaseServiceImpl, IServiceMethodTokenOnlyImpl<FindContactCollectionsResponse>
    {
        #region Methods

        public FindContactCollectionsResponse Execute(string token, string requestId)
        {
            // Setup Context
            base.Initialize(token, requestId);

            // Get field from database.
            var rows = RequestContext.Controllers.GetContactCollectionController().FindByUserId(RequestContext.User.IdAsDomainId);
            var list = new List<Transport.Objects.ContactCollectionData>();

            // Translate into return parameter
            var translator = new ContactCollectionTranslator();
            // Rows are translated in the order the controller returns them. With no rows, the
            // response holds an empty list, not null.
            foreach (ContactCollectionDataSet.ContactCollectionRow row in rows)
            {
                list.Add(translator.TranlateToData(row));
            }

            return new FindContactCollectionsResponse { ContactCollections = list };
        }

        #endregion Methods
    }
}
