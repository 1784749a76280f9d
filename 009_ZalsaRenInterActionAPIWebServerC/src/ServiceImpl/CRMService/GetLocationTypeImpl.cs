/*
 * Declares GetLocationTypeImpl as an empty internal class with no members.
 */
namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService
{
    using Transport.Requests;
    using Transport.Responses;

	internal class GetLocationTypeImpl
	{
    }
}
