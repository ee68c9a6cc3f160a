/*
 * Runs HTTP requests through a singleton that is created on first use and persists across scene
 * loads. HttpRequestData.ProcessRequest enqueues the request object. Each Update dequeues at most
 * one request and hands it an un-started ProcessRequest enumerator, which the request then runs as
 * its own coroutine. That enumerator builds the UnityWebRequest from the request, sends it, maps
 * the outcome to an HttpResponse and yields that response last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using LorreVia.MonoExtentions;

namespace LorreVia.Networking
{
    public class HttpManager : MonoBehaviour
    {
        private const string HTTP_CONFIG = "Networking/HTTPConfig";

        public HttpConfig Config;

        private static HttpManager mInstance;

        /// <summary>
        /// The first access creates the GameObject, keeps it across scene loads and loads
        /// HttpConfig from Resources. Config stays null if no asset sits at that path.
        /// </summary>
        public static HttpManager Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new GameObject("HttpManager").AddComponent<HttpManager>();
                    DontDestroyOnLoad(mInstance.gameObject);
                    mInstance.Config = Resources.Load<HttpConfig>(HTTP_CONFIG);
                }
                return mInstance;
            }
        }

        Queue<HttpRequestData> mProcessQueue = new Queue<HttpRequestData>();

        private HttpManager()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Only one request leaves the queue per frame, so five queued requests are handed out
            // over five frames. Once started, they can be in flight at the same time.
            if (mProcessQueue != null && mProcessQueue.Count > 0)
            {
                var req = mProcessQueue.Dequeue();
                // ProcessRequest(req) only creates the iterator here; nothing runs until the
                // request starts it.
                req.StartQueueProcessing(ProcessRequest(req));
            }
        }

        public void AddToRequestQueue(HttpRequestData req)
        {
            if (mProcessQueue == null)
            {
                mProcessQueue = new Queue<HttpRequestData>();
            }
            try
            {
                mProcessQueue.Enqueue(req);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                throw;
            }
        }

        #region HttpRequests

        public IEnumerator ProcessRequest(HttpRequestData request)
        {
            UnityWebRequest www = request.GetRequestProcessor();


            // The authorization value is never printed, only "[hidden]" when the header is set.
            if (request.mAllowLogs)
            {
                Debug.Log("Sending Req : " + www.url + " || Data: " + request.JsonData + " || Headers : " +
                          "authorization" + " -> " +
                          (string.IsNullOrEmpty(www.GetRequestHeader("authorization")) ? "" : "[hidden]"));
            }

            yield return www.SendWebRequest();

            if (request.mAllowLogs)
            {
                Debug.Log("Response Recived Req : " + www.url + " || Data: " + www.downloadHandler.text + " || Error : " +
                          www.error);
            }

            // Network errors keep Unity's error text. HTTP errors keep the body and take the error
            // message from its JSON "error" field through ServiceResponse. Everything else counts
            // as Success.
            HttpResponse response = new HttpResponse();
            try
            {
                if (www.isNetworkError)
                {
                    response.Error = www.error;
                    if (www.responseCode == (long) HttpResponseStatus.Unauthorized)
                    {
                    }
                    else
                    {
                        response.Status = (HttpResponseStatus) www.responseCode;
                        response.Error = www.error;
                    }
                }
                else if (www.isHttpError)
                {
                    response.Status = (HttpResponseStatus) www.responseCode;
                    response.Data = www.downloadHandler.text;

                    var serviceResponse = new ServiceResponse(response);
                    response.Error = serviceResponse.error;
                }
                else
                {
                    response.Status = HttpResponseStatus.Success;
                    response.Data = www.downloadHandler.text;
                }
            }
            catch (System.Exception e)
            {
                // Any exception while mapping, such as a body "status" that is not a Status
                // member, turns the response into InternalClientError carrying the exception
                // message.
                Debug.LogError(e);
                response.Status = HttpResponseStatus.InternalClientError;
                response.Error = e.Message;
            }

            // The request is disposed before the response is yielded; the response holds only
            // strings read out earlier.
            www.Dispose();
            yield return response;
        }

        #endregion
    }
}
