/*
 * Adds a batch of contacts to one project by calling the project service's single-contact add once
 * per entry and collecting each result in order. A missing or empty list yields BatchSizeIsZero
 * with no calls made. Otherwise the batch reports 201 unless any entry fails.
 */
using System.Collections.Generic;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService
{
    public class AddContactsToProjectImpl : BaseServiceImpl, IServiceMethodTokenAndRequestImpl<AddContactsToProjectImpl.Parameters, AddContactsToProjectResponse>
    {
        public class Parameters : BaseRequest
        {
            public string ProjectId { get; set; }
            public List<NewProjectMemberData> Contacts { get; set; }
        }

        public AddContactsToProjectResponse Execute(string token, Parameters request)
        {
            // send the response.
            var response = new AddContactsToProjectResponse
            {
                AddContactToProjectResponses = new List<AddContactToProjectResponse>()
            };

            Initialize(token, request.RequestId);

            if (request.Contacts == null || request.Contacts.Count == 0)
            {
                // The HTTP status is left at the response's default here; only the non-empty path
                // sets it.
                response.ErrorCode = ErrorCode.BatchSizeIsZero;
            }
            else
            {
                var projectAPI = new WebServer.ProjectService();

                response.HttpStatusCode = 201;

                foreach (var proContact in request.Contacts)
                {
                    var apiResponse = projectAPI.AddContactToProject(
                        request.ProjectId,
                        proContact.FirmContactId,
                        proContact.RoleIds,
                        proContact.Responsibility);

                    response.AddContactToProjectResponses.Add(apiResponse);

                    // A failed entry does not stop the loop or undo earlier adds. With three
                    // contacts where only the second fails, all three results are kept and the
                    // batch ends with AddBatchError and 422.
                    if (apiResponse.ErrorCode != ErrorCode.NoError)
                    {
                        response.ErrorCode = ErrorCode.AddBatchError;
                        response.HttpStatusCode = 422;
                    }
                }
            }
            return response;
        }
    }
}
