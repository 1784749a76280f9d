/*
 * Marker attribute for properties only; it carries no data and is not inherited by overrides.
 */
using System;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Cache
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    class CacheCriteriaAttribute : Attribute
    {
    }
}
