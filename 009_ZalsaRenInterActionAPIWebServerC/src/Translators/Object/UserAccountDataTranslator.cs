/*
 * Builds a core UserAccountModel from client UserAccountData by copying the name, password and
 * grace login fields and putting defaults in place of missing flags. The optional contact id is
 * parsed into a DomainId, and it fills the model's contact fields only when parsing gives back a
 * non-null value.
 */
using ZalsaRen.InterAction.API.Core.Models;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Translators.Object
{  
    /// <summary>
    /// Translate a client UserAccountData object into a corresponding UserAccountModel core model object.
    /// </summary>
    public class UserAccountDataTranslator
    {        
        /// <summary>
        /// Translate a UserAccountData object into a UserAccountModel core model object.
        /// </summary>
        /// <param name="accountData">UserAccountData object</param>
        /// <returns></returns>
        public UserAccountModel TranslateToModel(UserAccountData accountData)
        {
            UserAccountModel userAccountModel = new UserAccountModel();
            userAccountModel.AccountName = accountData.AccountName;
            // A null flag takes a default: IsActiveAccount and HasAccessToWindowsClient become
            // true, and IsProfessional becomes false. For example, a client that sends none of the
            // three gets an active, non-professional account with Windows client access.
            userAccountModel.IsActiveAccount = accountData.IsActiveAccount.HasValue ? accountData.IsActiveAccount.Value : true;
            userAccountModel.IsProfessional = accountData.IsProfessional.HasValue ? accountData.IsProfessional.Value : false;
            userAccountModel.HasAccessToWindowsClient = accountData.HasAccessToWindowsClient.HasValue ? accountData.HasAccessToWindowsClient.Value : true;
            userAccountModel.Password = accountData.Password;
            userAccountModel.FirstName = accountData.FirstName;
            userAccountModel.LastName = accountData.LastName;

            Interface.Foundation.Common.DomainId contactFirmId;
            // The bool from TryParse is not used here; the null test on the out value below
            // decides whether the contact fields are set.
            Interface.Foundation.Common.DomainId.TryParse(accountData.ContactId, out contactFirmId);

            if (contactFirmId != null)
            {
                // The contact id and its source come from the Aux and Source parts of the parsed
                // DualId, and the whole DomainId is also kept as FirmContactId.
                userAccountModel.ContactId = contactFirmId.DualId.Aux;
                userAccountModel.ContactSrcId = contactFirmId.DualId.Source;
                userAccountModel.FirmContactId = contactFirmId;
            }
            // GraceLogins is copied unchanged; UserAccountTranslateValidator is the code that
            // checks the 0 to 9999 range.
            userAccountModel.GraceLogins = accountData.GraceLogins; 
            

            return userAccountModel;       
        }      
    }
}
