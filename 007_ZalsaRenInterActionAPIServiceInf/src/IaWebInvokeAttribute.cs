using System;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure
{
    /// <summary>
    /// Declares the GET form of an operation (arguments as JSON in the query string) next to its WebInvoke form.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class IaWebInvokeAttribute : Attribute
    {
        public string UriTemplate { get; set; }

        /// <summary>The help pages show the method as "POST and GET".</summary>
        public bool AllowPostAndGet { get; set; }
    }
}
