/*
 * Builds base URLs for backend services from a list of per-service entries kept in a
 * ScriptableObject asset. GetServerUrl finds the entry for a ServiceId and joins its protocol
 * prefix, host, optional port and optional default path. HttpRequestData reaches it through
 * HttpManager.Config when it first resolves a request URL.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LorreVia.Networking
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "HttpConfig", menuName = "Config/Networking", order = 1)]
    public class HttpConfig : ScriptableObject
    {
        public string ConfigName;

        public List<ServiceInfo> _ServerData;


        public string GetServerUrl(int serviceId)
        {
            if (_ServerData != null)
            {
                var item = _ServerData.Find(x => x.ServiceId == serviceId);

                string dns = item.Dns.ToLower();

                // An empty Dns, or one that already holds a scheme, is only logged. The lowercased
                // copy serves this check alone, and the appended host keeps its original case.
                if (!string.IsNullOrEmpty(dns) && !dns.Contains("://"))
                {
                    string url = "";
                    switch (item.Protocol)
                    {
                        case Protocol.HTTP:
                            url = "http://";
                            break;
                        case Protocol.HTTPS:
                            url = "https://";
                            break;
                        default:
                            break;
                    }

                    url += item.Dns.TrimStart('/').TrimEnd('/');

                    // A port of zero or below is left out of the URL.
                    if (item.Port > 0)
                    {
                        url += ":" + item.Port;
                    }


                    url += string.IsNullOrEmpty(item.DefaultPath) ? "" : "/" + item.DefaultPath.TrimStart('/').TrimEnd('/');

                    return url;
                }
                else
                {
                    Debug.LogError("Invalid Config For : " + item.ServiceName + " || DNS -> " + dns);
                }
            }
            return null;
        }
    }
}
