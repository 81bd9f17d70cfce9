/*
 * Exercises GenericAdminWrapper's update check and data fetch against the admin endpoint of the
 * StandInServer collection. It also checks the GenericUpdateUtils lookups on lists built in
 * memory. The caller hands the wrapper its RestClient, so a test can point it at the fixture's
 * address or at a port where nothing listens.
 */
using System.Collections.Generic;
using System.Linq;
using Bellabex.Modules.GenericAdmin;
using Bellabex.Modules.GenericAdmin.Tools;
using Bellabex.Modules.GenericAdmin.UpdateModel;
using RestSharp;
using Xunit;

namespace Bellabex.Modules.Tests
{
    [Collection("StandInServer")]
    public class GenericAdminTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own client.
        /// </summary>
        private readonly RestClient _client = new RestClient(StandInServerFixture.BaseUrl + "/admin");

        [Fact]
        public void CheckUpdate_TellsWhetherTheServerHasNewerUpdates()
        {
            var wrapper = new GenericAdminWrapper();

            // 1700000000 is older than the server's latest data, while 1700100000 equals the
            // Timestamp that UpdateDatas returns below.
            Assert.True(wrapper.CheckUpdate(_client, 1700000000, "key").HasUpdates);
            Assert.False(wrapper.CheckUpdate(_client, 1700100000, "key").HasUpdates);
            // Nothing listens on the next port: no network.
            var unreachable = wrapper.CheckUpdate(new RestClient("http://127.0.0.1:18459/admin"), 1700000000, "key", 2);
            // A connection failure comes back as EErrorCodes.NoNetwork in the response instead of
            // being thrown.
            Assert.Equal(EErrorCodes.NoNetwork, unreachable.ErrorNumber);
            Assert.False(unreachable.Success);
        }

        [Fact]
        public void UpdateDatas_GivesTheUpdatesAndTheirMediaResolvedById()
        {
            // Timestamp 0 asks for everything newer than zero, so the full set of updates is
            // returned.
            var response = new GenericAdminWrapper().UpdateDatas(_client, 0, "key").Data;

            Assert.True(response.Success);
            Assert.Equal(1700100000, response.Timestamp);
            // Item types are compared in the order the response lists them.
            Assert.Equal(new[] { "salle", "piste" }, response.Updates.Items.Select(i => i.Type));
            // The dataset's logo, then the items' pictures; media 99 is not in Medias and is skipped.
            Assert.Equal(new[] { 10, 11, 12 }, response.Updates.FileUpdates.Select(m => m.Id));
            // Index 1 is the first item picture, id 11, which follows the dataset's logo.
            Assert.EndsWith("/media/salle.png", response.Updates.FileUpdates.ElementAt(1).Url);
        }

        [Fact]
        public void GenericUpdateUtils_FindsByIdAndByName_AndGivesNullWhenNothingMatches()
        {
            // Each fixed list gives every lookup one hit and one miss.
            var taxonomies = new List<TaxonomyResponse> { new TaxonomyResponse { Id = 1, Name = "categorie" }, new TaxonomyResponse { Id = 2, Name = "lieu" } };
            var medias = new List<MediaObjectResponse> { new MediaObjectResponse { Id = 5, Url = "a.png" } };
            var items = new List<ItemObjectResponse> { new ItemObjectResponse { Type = "salle", Items = new List<ItemsResponse>() } };

            Assert.Equal("lieu", GenericUpdateUtils.FindTaxonomieById(taxonomies, 2).Name);
            Assert.Equal(1, GenericUpdateUtils.FindTaxonomieByName(taxonomies, "categorie").Id);
            Assert.Equal("a.png", GenericUpdateUtils.FindImageDetailsById(medias, 5).Url);
            Assert.True(GenericUpdateUtils.IsMediaUpdated(medias, 5));
            // Assert.Same proves that GetItemsResponse hands back the matching entry's own Items
            // list, not a copy.
            Assert.Same(items[0].Items, GenericUpdateUtils.GetItemsResponse(items, "salle"));

            // A miss yields null, or false for IsMediaUpdated, rather than an exception.
            // FindOptionById is checked on an empty list.
            Assert.Null(GenericUpdateUtils.FindTaxonomieById(taxonomies, 3));
            Assert.Null(GenericUpdateUtils.FindTaxonomieByName(taxonomies, "prix"));
            Assert.Null(GenericUpdateUtils.FindImageDetailsById(medias, 6));
            Assert.Null(GenericUpdateUtils.FindOptionById(new List<OptionResponse>(), 1));
            Assert.False(GenericUpdateUtils.IsMediaUpdated(medias, 6));
            Assert.Null(GenericUpdateUtils.GetItemsResponse(items, "piste"));
        }
    }
}
