/*
 * Converts between user transport records and domain objects in both directions, and also maps
 * UserAccount to UserAccountData and UserDefaultData to UserDefaults. Building a User brackets the
 * property assignments between MarkLoading and MarkLoaded, as the other builders do. An embedded
 * firm contact is handed to the connection's builder factory, which picks a builder for that
 * specific contact record.
 */
using Interface.Foundation.Common;
using System;
using System.Collections.Generic;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// user Builder
    /// </summary>
    internal class UserBuilder : Builder, IUserBuilder
    {
        /// <summary>
        /// This method converts transport objects to domain objects
        /// </summary>
        /// <param name="userData">User Data</param>
        /// <returns>Returns user domain object</returns>
        public User BuildDomainObject(UserData userData)
        {
            // Create the object
            User user = new User();

            // If we have an id, set it.
            if (!string.IsNullOrEmpty(userData.Id))
            {
                // The id is parsed only when the text is non-empty, so a missing or empty id
                // leaves the default Id.
                user.Id = DomainId.Parse(userData.Id);
            }

            user.MarkLoading();

            // Set the properties
            user.AccountName = userData.AccountName;

            if (userData.FirmContact != null)
            {
                // The factory picks a builder for this particular contact record, and the result
                // is cast to Person, so a built contact of any other type throws
                // InvalidCastException.
                user.Contact = (Person)Connection.BuilderFactory.GetContactBuilderFor(userData.FirmContact).BuildDomainObject(userData.FirmContact);
            }

            user.FirstName = userData.FirstName;
            // Missing nullable values collapse to 0 or false, so the domain object cannot tell an
            // unset flag from a false one.
            user.GraceLogins = userData.GraceLogins ?? 0;
            user.IsActive = userData.IsActive ?? false;
            user.IsOwnedByActiveDirectory = userData.IsOwnedByActiveDirectory ?? false;
            user.IsProfessional = userData.IsProfessional ?? false;

            if (userData.LastLoginDateTime != null)
            {
                // DateTime.Parse reads the text with the current culture and throws
                // FormatException when the text cannot be parsed; a null value leaves
                // LastLoginDateTime untouched.
                user.LastLoginDateTime = DateTime.Parse(userData.LastLoginDateTime);
            }

            user.LastName = userData.LastName;
            user.UserLocale = userData.UserLocale;
            user.DisplayName = userData.DisplayName;
            user.IsProcessSpecific = userData.IsProcessSpecific;

            if (!string.IsNullOrEmpty(userData.ContactCollectionId))
            {
                user.ContactCollectionId = DomainId.Parse(userData.ContactCollectionId);
            }
            
            // DisplayNames always starts as a new empty dictionary and is not filled from the
            // transport record.
            user.DisplayNames = new Dictionary<string, string>();

            user.MarkLoaded();

            return user;
        }

        /// <summary>
        /// This method converts domain objects to transport objects.
        /// </summary>
        /// <param name="source">user domain object</param>
        /// <returns>user transport object</returns>
        public UserData BuildTransportObject(User source)
        {
            UserData returnValue = new UserData();
            if (source.Id != null)
            {
                returnValue.Id = source.Id.ToString();
            }
            returnValue.AccountName = source.AccountName;
            returnValue.FirstName = source.FirstName;
             // GraceLogins is cast to the transport's nullable short field.
             returnValue.GraceLogins = (short?)source.GraceLogins;
            returnValue.IsActive = source.IsActive;
            returnValue.IsOwnedByActiveDirectory = source.IsOwnedByActiveDirectory;
            returnValue.IsProfessional = source.IsProfessional;
            // The login time goes out as text from ToString, which BuildDomainObject reads back
            // with DateTime.Parse.
            returnValue.LastLoginDateTime = source.LastLoginDateTime.ToString();
            returnValue.LastName = source.LastName;
            returnValue.IsProcessSpecific = source.IsProcessSpecific;
            // A null ContactCollectionId maps to a null string instead of being formatted.
            returnValue.ContactCollectionId = source.ContactCollectionId != null ? source.ContactCollectionId.ToString() : null;

            return returnValue;
        }

        /// <summary>
        /// This method converts domain objects to transport objects.
        /// </summary>
        /// <param name="source">user domain object</param>
        /// <returns>user transport object</returns>
        public UserAccountData BuildTransportObject(UserAccount source)
        {
            UserAccountData returnValue = new UserAccountData();

            if (source.ContactId != null)
            {
                returnValue.ContactId = source.ContactId.ToString();
            }

            // AccountName, Password and FirstName are trimmed, so any of them being null throws
            // NullReferenceException; LastName is copied without trimming.
            returnValue.AccountName = source.AccountName.Trim();
            returnValue.Password = source.Password.Trim();
            returnValue.FirstName = source.FirstName.Trim();
            returnValue.GraceLogins = source.GraceLogins;
            returnValue.IsActiveAccount = source.IsActive;
            returnValue.IsProfessional = source.IsProfessional;
            returnValue.LastName = source.LastName;
            // Windows client access is the negation of IsProcessSpecific; for example, a
            // process-specific account is sent with HasAccessToWindowsClient false.
            returnValue.HasAccessToWindowsClient = !source.IsProcessSpecific;
            return returnValue;
        }

        #region Beta 1.5

        /// <summary>
        /// Unlike the User build, this mapping has no MarkLoading or MarkLoaded bracket. The ids
        /// are parsed whenever they are non-null, so an empty string still goes to DomainId.Parse.
        /// </summary>
        internal UserDefaults BuildDomainObject(UserDefaultData source)
        {
            UserDefaults returnValue = new UserDefaults();

            if (source.UserId != null)
            {
                returnValue.UserId = DomainId.Parse(source.UserId);
            }
            if (source.UserDefaultId != null)
            {
                returnValue.UserDefaultId = DomainId.Parse(source.UserDefaultId);
            }
            returnValue.Name = source.Name;
            returnValue.Value = source.Value;

            return returnValue;
        }
        #endregion
    }
}
