/*
 * Project nomenclature cache restricted to ProjectNomenclatureRoleType items. Duplicate-skipping
 * inserts, and lookup by Id and project type with its refresh and fallback, come unchanged from
 * ClientCacheProjectNomenclature.
 */
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.REST.Proxy;
using Interface.Foundation.Common;
namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
	/// <summary>
	/// The constraint only narrows the item type to ProjectNomenclatureRoleType; no member is
	/// overridden in this class.
	/// </summary>
	internal class ClientCacheProjectNomenclatureRoleType<TProjectNomenclature, TProjectNomenclatureSearchCriteria> : ClientCacheProjectNomenclature<TProjectNomenclature, TProjectNomenclatureSearchCriteria>
		where TProjectNomenclature : ProjectNomenclatureRoleType
		where TProjectNomenclatureSearchCriteria : ProjectNomenclatureSearchCriteria
	{
		/// <summary>
		/// Passes the connection, server method and criteria straight to the base constructor with
		/// no further setup.
		/// </summary>
		internal ClientCacheProjectNomenclatureRoleType(Connection connection, ServerMethod<TProjectNomenclature, TProjectNomenclatureSearchCriteria> method, TProjectNomenclatureSearchCriteria criteria)
			: base(connection, method, criteria)
		{ }
	}
}
