/*
 * Declares GetPersonSuffixImpl as an empty internal class with no fields or methods.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
	using System.Diagnostics.CodeAnalysis;
	using Core.Exceptions;
	using Core.Validators;
	using Transport.Requests;
	using Transport.Responses;
	using Validators;

    internal class GetPersonSuffixImpl
	{
    }
}
