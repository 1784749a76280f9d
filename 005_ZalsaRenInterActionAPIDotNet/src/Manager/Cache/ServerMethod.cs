/*
 * Declares a delegate type for a search that takes IBasicCriteria-derived criteria and returns a
 * list of IBasicObject-derived results.
 */
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    internal delegate IList<TBasicObject> ServerMethod<TBasicObject, TBasicCriteria>(TBasicCriteria criteria)
        where TBasicObject : IBasicObject
        where TBasicCriteria : IBasicCriteria;
}
