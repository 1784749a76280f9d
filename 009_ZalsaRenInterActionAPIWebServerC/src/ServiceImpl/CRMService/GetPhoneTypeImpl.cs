/*
 * Declares GetPhoneTypeImpl as an internal class with no members or behavior.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
	using System.Diagnostics.CodeAnalysis;
	using Core.Validators;
	using Validators;
	using Transport.Requests;
	using Transport.Responses;

    internal class GetPhoneTypeImpl
    {
    }
}
