namespace ZalsaRen.InterAction.API.WebServer
{
    using System;
    using System.ServiceModel;
    

    using ZalsaRen.InterAction.API.Core.Exceptions;

    /// <summary>
    /// The multiple service contracts found exception.
    /// </summary>
    internal class MultipleServiceContractsFoundException : InterActionServerException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MultipleServiceContractsFoundException"/> class.
        /// </summary>
        /// <param name="serviceType">
        /// The service type.
        /// </param>
        public MultipleServiceContractsFoundException(Type serviceType)
            : base(
                string.Format(
                    "Service type '{0}' contains more that one contract which is not supported",
                    serviceType))
        {
        }
    }
}
