/*
 * Declares GetMilestoneImpl as an empty internal class in the CRM service namespace; it has no
 * fields, methods or behavior.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
	using System.Diagnostics.CodeAnalysis;
	using Core.Directors;
	using Core.Exceptions;
	using Core.Validators;
	using Transport.Requests;
	using Transport.Responses;
	using Translators;
	using Translators.Request;
	using Validators;

    internal class GetMilestoneImpl
    {
    }
}
