/*
 * Checks a locale search in which SearchOption decides how FirmContactId is treated: it must be
 * absent for AnyLocales, and it must be present as a firm contact id for LocalesInGivenFirm.
 */
using Interface.Foundation.Common;
using static ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.CRMService.FindLocalesImpl;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    public class FindLocalesTranslateValidator : BaseTranslateValidator
    {
        public void Validate(Parameters parameters)
        {
            var searchCriteria = parameters.SearchCriteria;

            if (searchCriteria == null)
            {
                MissingArgumentException.Throw("ServerLocaleSearchCriteria");
            }

            LocaleSearchOption sopt;
            bool soptIsPopMatter;
            // SearchOption is required, and its parsed value in sopt drives both branches below.
            ValidateEnumeratedTypeArgument(searchCriteria.SearchOption, "SearchOption", RequiredIndicator.Required, out sopt, out soptIsPopMatter);

            // For example, AnyLocales together with any non-null FirmContactId, even an empty
            // string, fails as inconsistent input that names both fields.
            if (sopt == LocaleSearchOption.AnyLocales && searchCriteria.FirmContactId != null)
            {
                InconsistentInputException.Throw("SearchOption", "FirmContactId");
            }
            
            // For any option other than these two, FirmContactId is not checked here.
            if (sopt == LocaleSearchOption.LocalesInGivenFirm)
            {
               var firmContactId = ValidateDomainIdArgument(searchCriteria.FirmContactId, "FirmContactId", DomainId.IdType.Contact, RequiredIndicator.Required);
               if (firmContactId != null && firmContactId.ClassType != DomainId.DomainIdClassType.FirmContact)
                {
                    InvalidArgumentMustBeAFirmContactIdException.Throw("FirmContactId");
                }
            }
        }
    }
}
