namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using ZalsaRen.InterAction.API.Core.Controllers;
    using ZalsaRen.InterAction.API.Core.Exceptions;
    using ZalsaRen.InterAction.API.Transport.Objects;
    using ZalsaRen.InterAction.API.Transport.Requests;
    using ZalsaRen.InterAction.API.Transport.Responses;

    // Represents the Implementation of the contract type.
     public class UpdateContactCategoryImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<UpdateContactCategoryImpl.Parameters, UpdateContactCategoryResponse>
    {
        #region Methods

         /// <summary>
         /// Entry point for the service.
         /// Validates the input and calls the API to do the work.
         /// </summary>
        public UpdateContactCategoryResponse Execute(string token, Parameters request)
        {
            var response = new UpdateContactCategoryResponse();

            // Setup Context
            base.Initialize(token, request.RequestId);

            // Checked before the id comparison, which reads ContactCategory.Id and would otherwise
            // fail on a null object.
            if (request.ContactCategory == null)
            {
                MissingArgumentException.Throw("ContactCategory");
            }

            //InterActionID has to match with the id in the contact category.
            CheckIdParameterIsConsistentWithObject(request.ContactCategoryId, request.ContactCategory.Id, "Id", "ContactCategory");

            // Implementation Code.
            ContactCategoryController controller = this.RequestContext.Controllers.GetContactCategoryController();

            //update the contact category.
            controller.UpdateContactCategory(request.ContactCategory);

            // The response carries no data; success is shown only by the absence of an exception.
            return response;
        }

        #endregion Methods

        #region Nested Classes

        public class Parameters : BaseRequest
        {
            public string ContactCategoryId { get; set; }
            public ContactCategoryData ContactCategory { get; set; }

        }
        #endregion Nested Classes
    }
}
