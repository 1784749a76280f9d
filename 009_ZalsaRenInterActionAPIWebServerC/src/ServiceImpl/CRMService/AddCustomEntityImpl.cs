/*
 * Creates a custom entity. The entity identifier and every field identifier are first checked for
 * presence. A CustomEntityTranslator built on the request context then turns the transport object
 * into a model that CustomEntityDirector adds, and the model's id is returned with status 201.
 */
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.Core.Translators;
using ZalsaRen.InterAction.API.Core.Exceptions;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    public class AddCustomEntityImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddCustomEntityImpl.Parameters, AddCustomEntityResponse>
    {
        public class Parameters : BaseRequest
        {
            public Transport.Objects.CustomEntityData CustomEntity { get; set; }
        }

        public AddCustomEntityResponse Execute(string token, Parameters request)
        {
            this.Initialize(token, request.RequestId);

            // Both presence checks run before any translation or director call, so a missing
            // identifier fails with a MissingArgumentException naming that argument, and the
            // director is never reached.
            if (string.IsNullOrEmpty(request.CustomEntity.CustomEntityIdentifier))
            {
                throw new MissingArgumentException() { ArgumentName = "CustomEntity.CustomEntityIdentifier" };
            }
            // The first field with a null or empty identifier stops the request; later fields are
            // not examined.
            foreach (Transport.Objects.CustomEntityFieldData currentField in request.CustomEntity.Fields)
            {
                if (string.IsNullOrEmpty(currentField.CustomEntityFieldIdentifier))
                {
                    throw new MissingArgumentException() { ArgumentName = "Fields.CustomEntityFieldIdentifier" };
                }
            }
            

            var response = new AddCustomEntityResponse();

            var director = this.RequestContext.Directors.CustomEntityDirector;

            CustomEntityTranslator translator = new CustomEntityTranslator(this.RequestContext);
            var customEntity = translator.TranslateToModel(request.CustomEntity);
            director.AddCustomEntity(customEntity);

            // The id is read from the same model object that was passed to AddCustomEntity, after
            // that call returns.
            response.CustomEntityId = customEntity.Id.ToString();
            response.HttpStatusCode = 201;
            
            return response;
        }
    }
}
