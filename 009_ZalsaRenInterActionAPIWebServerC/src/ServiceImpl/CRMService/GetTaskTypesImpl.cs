/*
 * Declares GetTaskTypesImpl as an empty internal class with no fields, methods or behavior.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
	using Core.Exceptions;
	using Core.Models;
	using Core.Translators;
	using Core.Validators;
	using Transport.Objects;
	using Transport.Requests;
	using Transport.Responses;
	using Validators;

    internal class GetTaskTypesImpl
    {
    }
}
