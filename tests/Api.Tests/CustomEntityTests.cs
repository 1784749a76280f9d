/*
 * Runs one record of the Referral custom entity through add, search, update and delete on a
 * signed-in connection, checking after each step by searching again on the record's unique Source
 * value.
 */
using System;
using System.Linq;
using Xunit;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet;
using ZalsaRen.InterAction.API.DotNet.Domain.CustomEntities;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace Api.Tests
{
    /// <summary>Records of the Referral custom entity through the custom entity manager.</summary>
    public partial class DotNetApiTests
    {
        [Fact]
        public void ReferralIsAddedFoundUpdatedAndDeleted()
        {
            Connection connection = SignIn();
            var fields = connection.CustomEntities.FindCustomEntityFieldDefinitions(new CustomEntityFieldDefinitionSearchCriteria("Referral"), null);
            // The contact field must be of type Contact, since it is given the current user's
            // contact id below.
            Assert.Equal(CustomEntityFieldDataType.Contact, fields["ReferredContact"].DataType);
            var referral = new CustomEntity(connection.CustomEntities.GetCustomEntityDefinition("Referral"));
            // Builds each field from its definition, sets its value and attaches it to the new
            // record.
            Action<string, object> set = (name, value) =>
            {
                var field = new CustomEntityField(fields[name]);
                field.SetValue(value);
                referral.SetField(field);
            };
            set("Source", "Golf club " + Guid.NewGuid());
            set("ReferredContact", connection.CurrentUser.Contact.Id.DualId.Aux);
            set("Fee", 250);
            connection.CustomEntities.AddCustomEntity(referral);

            var criteria = new CustomEntitySearchCriteria("Referral");
            // Searching on the Source value, which carries a fresh Guid, matches only this record,
            // so SingleOrDefault finds one or none.
            criteria.WhereFields.Add(referral.GetField("Source"));
            var options = new CustomEntityReturnOptions { IncludeCustomEntityDefinitions = true, IncludeCustomEntityFieldDefinitions = true };
            // Re-runs the whole search on each call, so later calls see the update and the delete.
            Func<CustomEntity> find = () => connection.CustomEntities.FindCustomEntities(criteria, options, new PageContext(PagingMode.StandardPaging)).SingleOrDefault();
            CustomEntity found = find();
            Assert.Equal(referral.Id, found.Id);
            Assert.Equal(250, found.GetField("Fee").Attribute.Value);

            found.GetField("Fee").SetValue(300);
            connection.CustomEntities.UpdateCustomEntity(found);
            Assert.Equal(300, find().GetField("Fee").Attribute.Value);

            connection.CustomEntities.DeleteCustomEntity(found.Id, "Referral");
            // After the delete the search finds nothing and SingleOrDefault returns null.
            Assert.Null(find());
        }
    }
}
