/*
 * Title and description of a game in one culture; Game.Cultures holds a list of these.
 */
namespace Bellabex.Modules.Games
{
    public class LocalisableInformationsGame
    {
        public string Title { get; set; }
        public string Culture { get; set; }
        public string Description { get; set; }
    }
}
