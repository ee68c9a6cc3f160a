/*
 * Reads an HttpResponse body as a JSON envelope with "status" and "error" fields. The constructor
 * parses bodies for Success, BadRequest, Unauthorized and InternalServerError; any other status
 * only carries the transport error. isValid ends up true only when the envelope's status parses to
 * Success. HttpManager uses this class to pull error text from failed calls, and
 * HttpRequestData.ProcessServiceRequest hands it to callers.
 */
using LorreVia.BDJson;
using UnityEngine;

namespace LorreVia.Networking
{
    public class ServiceResponse
    {
        public Status status;
        public string error;
        private string mRawData;

        public string RawData
        {
            get { return mRawData; }
            private set { mRawData = value; }
        }

        public bool isValid = true;
        protected JSONNode mParsedJson = null;

        public ServiceResponse()
        {
        }

        /// <summary>
        /// A null response or an empty body leaves isValid false with status and error unset. A
        /// body that does not parse gives Failed with "Unable To Parse Response".
        /// </summary>
        public ServiceResponse(HttpResponse response)
        {
            if (response != null)
            {
                switch (response.Status)
                {
                    case HttpResponseStatus.Success:
                    case HttpResponseStatus.BadRequest:
                    case HttpResponseStatus.Unauthorized:
                    case HttpResponseStatus.InternalServerError:
                        if (!string.IsNullOrEmpty(response.Data))
                        {
                            RawData = response.Data;
                            mParsedJson = JSON.Parse(response.Data);

                            if (mParsedJson != null)
                            {
                                // A null or empty "status" counts as Failed. Any other value must
                                // be a Status member name or number, matched case-sensitively, or
                                // Enum.Parse throws.
                                status = string.IsNullOrEmpty(mParsedJson["status"])
                                    ? Status.Failed
                                    : (Status) System.Enum.Parse(typeof(Status), mParsedJson["status"]);

                                error = mParsedJson["error"];

                                isValid = status == Status.Success;
                                // Returning here skips the final line that forces isValid to
                                // false.
                                return;
                            }
                            else
                            {
                                status = Status.Failed;
                                error = "Unable To Parse Response";
                            }
                        }

                        break;
                    default:
                        status = Status.Failed;
                        error = response.Error;
                        break;
                }
            }

            isValid = false;
        }

        public static ServiceResponse GetInValidResponse(string error = "")
        {
            return new ServiceResponse()
            {
                status = Status.Failed,
                isValid = false,
                error = string.IsNullOrEmpty(error) ? "Invalid Response" : error
            };
        }

        /// <summary>
        /// Serializes only the status name and error; RawData and the parsed body are left out.
        /// </summary>
        public JSONNode ToJson()
        {
            JSONNode json = JSON.Parse("{}");
            json.Add("status", status.ToString());
            json.Add("error", error);

            return json;
        }

        public string ToJsonString()
        {
            return ToJson().ToString();
        }
    }
}
