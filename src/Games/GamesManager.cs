/*
 * Fetches a game's description from a games web service over REST. GameResponse and Game are the
 * shapes the JSON reply is deserialized into. GamesManager is a single, lazily created instance
 * whose private constructor builds the RestClient from WebServiceUrl. GetGame requests
 * api/get/{id} relative to that address and returns the raw response, so callers check its status
 * and Data themselves.
 */
using System.Collections.Generic;
using System.Configuration;
using Bellabex.Modules.GenericAdmin.Models;
using Newtonsoft.Json;
using RestSharp;

namespace Bellabex.Modules.Games
{
    public class GameResponse
    {
        public bool Success { get; set; }
        public Game Game { get; set; }
    }

    public class Game
    {
        public string Link { get; set; }
        public List<LocalisableInformationsGame> Cultures { get; set; }
        public bool Multiplayer { get; set; }
        public string StartPath { get; set; }
        public string MainPicture { get; set; }
        public string Archive { get; set; }
        public string Component { get; set; }
    }

    public class GamesManager
    {
        /// <summary>
        /// The host's appSettings key GamesWebServiceUrl, else the games server's address.
        /// </summary>
        public static readonly string WebServiceUrl = ConfigurationManager.AppSettings["GamesWebServiceUrl"] ?? "http://games.example/";
        /// <summary>
        /// Static, but assigned in the instance constructor, so it is null until GeInstance has run
        /// once.
        /// </summary>
        private static RestClient _restClient;
        private static GamesManager _instance;

        public static GamesManager GeInstance()
        {
            if (_instance == null)
            {
                _instance = new GamesManager();
            }
            return _instance;
        }

        private GamesManager()
        {
            _restClient = new RestClient(WebServiceUrl);
        }

        public IRestResponse<GameResponse> GetGame(int id)
        {
            // For id 42 the resource is api/get/42, which RestSharp appends to WebServiceUrl.
            IRestRequest request = new RestRequest()
            {
                Resource = "api/get/" + id
            };

            return _restClient.Execute<GameResponse>(request);
        }
    }
}
