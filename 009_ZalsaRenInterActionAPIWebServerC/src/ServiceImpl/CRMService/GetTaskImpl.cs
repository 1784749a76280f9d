/*
 * Declares GetTaskImpl as an empty internal class in the CRM service namespace; it holds no
 * fields, methods or behavior.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
	using Core.Exceptions;
	using Core.Models;
	using Core.Translators;
    using Core.Validators;
    using Interface.Foundation.Common;
    using Transport.Objects;
    using Transport.Requests;
    using Transport.Responses;
    using Translators;
	using Translators.Request;
	using Validators;

    internal class GetTaskImpl
    {
    }
}
