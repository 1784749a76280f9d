using ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.Provider.Interfaces
{
    /// <summary>
    /// Hook for reporting server errors and events to administrators.
    /// </summary>
    public interface IErrorNotify
    {
        /// <summary>
        /// Notify poper entitities within the system about error for post-processing (email, logging, etc.
        /// Use BaseServiceFault exceptions to insert in the BaseServiceResponse to deliver server exception.
        /// </summary>
        /// <param name="exc"> BaseServiceFault exception</param>
        void NotifyAdminAboutError(BaseServiceServerFault exc);


        /// <summary>
        /// Notify poper entitities within the system about error for post-processing (email, logging, etc.
        /// Use BaseServiceFault exceptions to insert in the BaseServiceResponse to deliver server exception.
        /// </summary>
        /// <param name="exc"> BaseResponse exception</param>
        void NotifyAdminAboutErrorCode(BaseResponse exc);

        
        /// <summary>
        /// Notify poper entitities within the system about error for post-processing (email, logging, etc.
        /// </summary>
        /// <param name="subject">string subject</param>
        /// <param name="message">string message</param>
        void NotifyAdminAboutEvent(string subject, string message);
    }
}
