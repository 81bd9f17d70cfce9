/*
 * Calls a remote ads service over REST. A licence key and a timestamp go as a JSON POST body to
 * the "updates" or "checkUpdates" resource, and the reply is deserialized into a response model.
 * Both public calls go through Execute, which turns every failure into a default-constructed
 * result, so callers get no exception and decide only by the Success flag. On failure each call
 * returns a reduced response that keeps only its error and status fields.
 */
using RestSharp;
using System;
using System.Configuration;
using Bellabex.Modules.Ads.Model;
using Dymbrary.Database;
using Bellabex.Modules.GenericAdmin;
using Bellabex.Modules.GenericAdmin.UpdateModel;

namespace Bellabex.Modules.Ads
{
    public class AdsApiFields
    {
        #region Fields

        public static readonly string Ads = "annonce";
        public static readonly string Url = "url";
        public static readonly string TypeAnnonceTerm = "type_annonce";
        public static readonly string AdTypeCode = "ad_type_code";

        #endregion
    }

    public static class AdsWrapper
    {
        /// <summary>
        /// The host's appSettings key AdsWebServiceUrl, else the ads server's address.
        /// </summary>
        public static readonly string WebServiceUrl = ConfigurationManager.AppSettings["AdsWebServiceUrl"] ?? "https://annonces.example/api/annonces";

        /// <summary>
        /// One client for the whole process, built once from WebServiceUrl; every request names
        /// only its resource relative to that base address.
        /// </summary>
        private static readonly RestClient RestClient = new RestClient(WebServiceUrl);

        private static T Execute<T>(RestRequest request) where T : new()
        {
            try
            {
                Console.WriteLine("execute update ads");
                // A transport failure shows up in ErrorException rather than being thrown; both
                // that path and an exception from the call end in the catch below, which returns
                // new T().
                IRestResponse<T> response = RestClient.Execute<T>(request);
                if (response.ErrorException != null)
                {
                    const string message = "Error retrieving response.  Check inner details for more info.";
                    var twilioException = new ApplicationException(message, response.ErrorException);
                    throw twilioException;
                }
                // An error status with an empty body leaves Data null: a default response then.
                return response.Data != null ? response.Data : new T();
            }
            catch (Exception)
            {
                return new T();
            }
        }
        public static AdsResponse UpdateAds(long timestamp, string licence, int timeout = 10)
        {
            Console.WriteLine("update ads");
            var request = new RestRequest("updates") { RequestFormat = DataFormat.Json, Method = Method.POST };
            var json = new AdsJsonObject();
            json.LicenceKey = licence;
            json.Timestamp = timestamp;
            // Seconds to milliseconds: the default of 10 gives 10000.
            request.Timeout = timeout * 1000;
            request.AddJsonBody(json);
            AdsResponse res = Execute<AdsResponse>(request);
            if (res.Success) return res;
            Console.WriteLine("y a pas de succes");
            // The failure copy does not carry Updates, so ManageAdsUpdates returns at once when it
            // is given this response.
            return new AdsResponse { Code = res.Code, Success = false, Timestamp = res.Timestamp };
        }
        public static CheckUpdateResponse CheckUpdateAds(long timestamp, string licence, int timeout = 10)
        {
            var request = new RestRequest("checkUpdates") { RequestFormat = DataFormat.Json, Method = Method.POST };
            var json = new AdsJsonObject();
            json.LicenceKey = licence;
            json.Timestamp = timestamp;
            request.Timeout = timeout * 1000;
            request.AddJsonBody(json);
            CheckUpdateResponse res = Execute<CheckUpdateResponse>(request);
            if (res.Success) return res;
            Console.WriteLine("y a pas de succes");
            // Only ErrorNumber is copied from a failed check; no other field of the reply is
            // carried over.
            return new CheckUpdateResponse { ErrorNumber = res.ErrorNumber, Success = false };
        }
    }
}
