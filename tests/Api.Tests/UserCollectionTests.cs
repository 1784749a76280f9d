/*
 * Changes the signed-in user's default contact availability and checks that the user collection
 * reflects the change.
 */
using Xunit;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet;
using ZalsaRen.InterAction.API.DotNet.Domain.ContactLists;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace Api.Tests
{
    /// <summary>The signed-in user's contact collection through the user collection manager.</summary>
    public partial class DotNetApiTests
    {
        [Fact]
        public void MyUserCollectionAnswersItsSettingsAfterAChange()
        {
            Connection connection = SignIn();
            // Before any change, the default visibility reads Business.
            Assert.Equal(ContactVisibilityIndicator.Business, connection.UserCollections.GetMyUserCollection().DefaultContactVisibilityIndicator);

            var mine = new UserContactCollectionSearchCriteria { UserId = connection.UserId };
            // Criteria naming the user's own id target that user's collection. Choosing
            // KeepInUCLOnly is expected to turn the default visibility to Personal.
            connection.UserCollections.UpdateDefaultContactAvailabilitySettings(connection, mine,
                new DefaultContactAvailabilitySettings { DefaultContactAvailabilityIndicator = DefaultContactAvailabilityForContactCollection.KeepInUCLOnly });
            // Read again after the update: the owner must be the signed-in user.
            UserCollection collection = connection.UserCollections.GetMyUserCollection();
            Assert.Equal(connection.UserId, collection.Owner.Id);
            Assert.Equal(ContactVisibilityIndicator.Personal, collection.DefaultContactVisibilityIndicator);
        }
    }
}
