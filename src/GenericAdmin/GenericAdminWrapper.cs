using System;
using System.Net;
using Bellabex.Modules.GenericAdmin.Models;
using Bellabex.Modules.GenericAdmin.UpdateModel;
using RestSharp;
using System.Transactions;

namespace Bellabex.Modules.GenericAdmin
{
    /// <summary>
    /// Sends POST requests to the admin server through the RestClient passed in. The resources
    /// below are relative to that client's base URL.
    /// </summary>
    public class GenericAdminWrapper
    {
        /// <summary>
        /// Asks the server if there is any updates
        /// </summary>
        /// <returns>
        /// The server's answer, or a failed response with a network error code
        /// </returns>
        public CheckUpdateResponse CheckUpdate(RestClient restClient, long timestamp, string apiKey, int timeout = 10)
        {
            // A timestamp of 1500 gives the resource "checkUpdates/1500".
            RestRequest request = new RestRequest()
            {
                Resource = "checkUpdates/" + timestamp
            };

            try
            {
                request.Method = Method.POST;

                var updateJobject = new BaseJsonObject { ApiKey = apiKey };

                // Converts seconds to milliseconds: the default 10 gives 10000.
                request.Timeout = timeout * 1000;
                request.AddJsonBody(updateJobject);

                // A server that cannot be reached, or no answer in time, leaves Data null.
                return restClient.Execute<CheckUpdateResponse>(request).Data ?? throw new WebException("No answer from " + restClient.BaseUrl);
            }
            catch (Exception)
            {
                // Exceptions caught here, and a missing answer, come back as NoNetwork with Success
                // false.
                return new CheckUpdateResponse()
                {
                    ErrorNumber = EErrorCodes.NoNetwork,
                    Success = false
                };
            }
        }

        public IRestResponse<GenericResponse> UpdateDatas(RestClient restClient, long timestamp,string apiKey, int timeout = 10)
        {
            RestRequest request = new RestRequest()
            {
                Resource = "updates/" + timestamp
            };
            request.Method = Method.POST;

            var updateJobject = new BaseJsonObject { ApiKey = apiKey };
            request.Timeout = timeout * 1000;

            request.AddJsonBody(updateJobject);

            // The whole response is returned, with no catch, so callers see status and errors next
            // to Data.
            return restClient.Execute<GenericResponse>(request);
        }

        public string ManageCodeError(int code)
        {
            // Returns the same message for every code.
            return Properties.Resources.Internal_Error;
        }
    }
}
