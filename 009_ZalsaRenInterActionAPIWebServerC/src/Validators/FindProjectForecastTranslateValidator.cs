using ZalsaRen.InterAction.API.Core.Exceptions;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.ProjectService.FindProjectForecastImpl;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Specifies the methods used by the TranslateEngine to validate parameter values passed to <see cref="ServiceImpl.ProjectService.FindProjectForecastImpl"/> method.
    /// </summary>
    public class FindProjectForecastTranslateValidator : BaseTranslateValidator
    {
        /// <summary>
        /// Both the criteria and its unit of measure are required.
        /// </summary>
        public void Validate(Parameters parameters)
        {
            if (parameters.SearchCriteria == null)
            {
                MissingArgumentException.Throw("ProjectForecastSearchCriteria");
            }

            // Reading RequiredUnitOfMeasure relies on the throw above ending the method when
            // criteria is null. An empty string counts as missing, the same as null.
            if (string.IsNullOrEmpty(parameters.SearchCriteria.RequiredUnitOfMeasure))
            {
                MissingArgumentException.Throw("ProjectForecastSearchCriteria.UnitOfMeasure");
            }
        }
    }
}
