using RestSharp;

namespace Dymbrary.Utils
{
    public static class RestRequestUtils
    {
        /// <summary>
        /// Executes the request and returns the body mapped onto T (default when there is none).
        /// </summary>
        public static T Execute<T>(RestClient restClient, RestRequest request) where T : new()
        {
            return restClient.Execute<T>(request).Data;
        }
    }
}
