/*
 * Checks GamesManager.GetGame through the instance returned by GeInstance. Id 7 returns the game's
 * fields, and id 8 returns a NotFound status with an unsuccessful body and a null game.
 */
using System.Linq;
using System.Net;
using Bellabex.Modules.Games;
using Xunit;

namespace Bellabex.Modules.Tests
{
    [Collection("StandInServer")]
    public class GamesTests
    {
        [Fact]
        public void GetGame_GivesTheGamesFields_AndNoGameForAnUnknownId()
        {
            var response = GamesManager.GeInstance().GetGame(7);

            Assert.True(response.Data.Success);
            Assert.Equal("memory/index.html", response.Data.Game.StartPath);
            Assert.False(response.Data.Game.Multiplayer);
            // The cultures are compared in the order the response lists them.
            Assert.Equal(new[] { "fr-FR", "en-US" }, response.Data.Game.Cultures.Select(c => c.Culture));

            var unknown = GamesManager.GeInstance().GetGame(8);

            Assert.Equal(HttpStatusCode.NotFound, unknown.StatusCode);
            Assert.False(unknown.Data.Success);
            Assert.Null(unknown.Data.Game);
        }
    }
}
