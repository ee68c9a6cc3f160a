/*
 * Base component for one HTTP call. A subclass supplies the service id, whether a bearer token is
 * needed and the token itself, and fills in the body, headers and query parameters. CreateRequest
 * builds the component under the HttpManager object. ProcessRequest queues it, waits for the
 * manager to hand over the send coroutine, runs that coroutine and stores the HttpResponse, and
 * ProcessServiceRequest wraps the result in a ServiceResponse.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LorreVia.MonoExtentions;
using UnityEngine;
using UnityEngine.Networking;

namespace LorreVia.Networking
{
    public abstract class HttpRequestData : MonoBehaviour
    {
        #region Parameters System

        protected HttpRequestType Type;

        protected string ServerUrl;
        public string JsonData;
        protected string ReqPath;
        protected Dictionary<string, string> Headers;
        protected Dictionary<string, string> QueryParams;

        /// <summary>
        /// Assigned by HttpManager.Update through StartQueueProcessing; ProcessRequest polls it
        /// each frame.
        /// </summary>
        protected IEnumerator RequestProcess;

        protected Coroutine<HttpResponse> RequestProcessHandler;
        public HttpResponse Response;

        #endregion

        protected abstract bool IsAuthenticationRequeired { get; }
        protected abstract int ServiceId { get; }
        public abstract string GetSessionToken();

        private string mReqUrl = null;
        /// <summary>
        /// Built once on first read, so changes to ReqPath or QueryParams after that are not
        /// reflected.
        /// </summary>
        public string AbsoluteReqUrl
        {
            get
            {
                if (string.IsNullOrEmpty(mReqUrl))
                {
                    mReqUrl = GetReqUrl();
                }
                return mReqUrl;
            }
        }

        public bool mAllowLogs = true;

        protected HttpRequestData()
        {
        }

        public void StartQueueProcessing(IEnumerator process)
        {
            RequestProcess = process;
        }

        /// <summary>
        /// The GameObject is named after the request path. Parenting it under HttpManager.Instance
        /// creates the manager if it does not exist yet.
        /// </summary>
        public static T CreateRequest<T>(string reqMethod, HttpRequestType type)
            where T : HttpRequestData
        {
            T req = new GameObject(reqMethod).AddComponent<T>();
            req.Type = type;
            req.ReqPath = reqMethod;

            req.transform.parent = HttpManager.Instance.transform;
            return req;
        }

        /// <summary>
        /// GET attaches a JSON body only when JsonData is non-empty. POST always encodes JsonData,
        /// so JsonData must not be null, since Encoding.GetBytes throws on a null string.
        /// </summary>
        public virtual UnityWebRequest GetRequestProcessor()
        {
            UnityWebRequest req = null;
            UploadHandler uploadHandler = null;

            switch (Type)
            {
                case HttpRequestType.GET:
                    req = new UnityWebRequest(AbsoluteReqUrl, "GET");

                    //Only used if custom GET request is required
                    if (!string.IsNullOrEmpty(JsonData))
                    {
                        uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(JsonData));
                        uploadHandler.contentType = "application/json";
                        req.uploadHandler = uploadHandler;
                    }

                    req.downloadHandler = new DownloadHandlerBuffer();
                    break;
                case HttpRequestType.POST:
                    req = new UnityWebRequest(AbsoluteReqUrl, "POST");

                    uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(JsonData));
                    uploadHandler.contentType = "application/json";
                    req.uploadHandler = uploadHandler;

                    req.downloadHandler = new DownloadHandlerBuffer();
                    break;
                default:
                    break;
            }

            if (IsAuthenticationRequeired)
            {
                req.SetRequestHeader("authorization", "bearer " + GetSessionToken());
            }

            if (Headers != null)
            {
                foreach (var header in Headers)
                {
                    // Header entries with an empty key or value are skipped.
                    if (!string.IsNullOrEmpty(header.Key) && !string.IsNullOrEmpty(header.Value))
                    {
                        req.SetRequestHeader(header.Key, header.Value);
                    }
                }
            }

            return req;
        }

        public virtual IEnumerator ProcessRequest()
        {
            HttpManager.Instance.AddToRequestQueue(this);

            // Waits one frame at a time until HttpManager hands over the send coroutine; with a
            // long queue this takes several frames.
            while (RequestProcess == null)
            {
                yield return null;
            }

            RequestProcessHandler = this.StartCoroutine<HttpResponse>(RequestProcess);
            yield return RequestProcessHandler.mCoroutine;

            try
            {
                // Response keeps its previous value when the coroutine yields no HttpResponse.
                if (RequestProcessHandler.Value != null)
                {
                    Response = RequestProcessHandler.Value;
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                Response = new HttpResponse();
                Response.Status = HttpResponseStatus.InternalClientError;
                Response.Error = e.Message;
            }

            yield return Response;
        }

        /// <summary>
        /// Yields a ServiceResponse that is valid only when the body's "status" is Success.
        /// Otherwise it yields an invalid one carrying the HttpResponse error text, or "Invalid
        /// Response" when that text is empty. It yields nothing when no HttpResponse came back.
        /// </summary>
        public virtual IEnumerator ProcessServiceRequest()
        {
            Coroutine<HttpResponse> routine = this.StartCoroutine<HttpResponse>(ProcessRequest());
            yield return routine.mCoroutine;

            if (routine.Value != null)
            {
                ServiceResponse responseObj = new ServiceResponse(routine.Value);

                if (responseObj.isValid)
                {
                    yield return responseObj;
                }
                else
                {
                    yield return ServiceResponse.GetInValidResponse(routine.Value == null ? null : routine.Value.Error);
                    yield break;
                }
            }
        }

        private string GetReqUrl()
        {
            ServerUrl = HttpManager.Instance.Config.GetServerUrl(ServiceId);
            string req = ServerUrl.TrimEnd('/') + "/" + ReqPath.TrimStart('/').TrimEnd('/');

            if (QueryParams != null)
            {
                string queryParams = "";
                foreach (var query in QueryParams)
                {
                    if (string.IsNullOrEmpty(queryParams))
                    {
                        queryParams = "?";
                    }
                    else
                    {
                        queryParams += "&";
                    }
                    queryParams += System.Uri.EscapeDataString(query.Key) + "=" + System.Uri.EscapeDataString(query.Value ?? "");
                }

                req = req.TrimEnd('/') + queryParams;
            }

            return req;
        }
    }
}
