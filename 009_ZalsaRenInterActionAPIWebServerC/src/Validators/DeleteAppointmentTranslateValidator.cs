namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    using ZalsaRen.InterAction.API.Core.Validators;
    using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ReservedCRMService.DeleteAppointmentImpl;
    using Interface.Foundation.Common;

    /// <summary>
    /// Validation rules for DeleteAppointment.
    /// </summary>
    public class DeleteAppointmentTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Validates the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public void Validate(Parameters parameters)
        {
            // The appointment to delete is required as a back-office id.
            this.ValidateDomainIdArgument(parameters.AppointmentId, "AppointmentId", DomainId.IdType.Backoffice, RequiredIndicator.Required);
        }
    }
}
