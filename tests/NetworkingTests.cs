using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using LorreVia.MonoExtentions;
using LorreVia.Networking;
using LorreVia.Platform.UI;
using LorreVia.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace LorreVia.Tests
{
    /// <summary>A server on 127.0.0.1 and a free port; Answer sets the status and headers and gives the body.</summary>
    public sealed class TestServer : IDisposable
    {
        private readonly HttpListener mListener = new HttpListener();
        public readonly int Port = FreePort();
        public string LastRequest;
        public int Answered;
        public Func<HttpListenerResponse, string> Answer = response => "{\"status\":\"Success\"}";
        public byte[] Bytes;

        public TestServer()
        {
            mListener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            mListener.Start();
            Task.Run(Serve);
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context = await mListener.GetContextAsync();
                HttpListenerRequest request = context.Request;
                string body = new StreamReader(request.InputStream).ReadToEnd();
                LastRequest = request.HttpMethod + " " + request.Url.PathAndQuery + " auth=" + request.Headers["authorization"] +
                              " app=" + request.Headers["x-app"] + " type=" + request.ContentType + " body=" + body;
                byte[] answer = Bytes ?? Encoding.UTF8.GetBytes(Answer(context.Response));
                context.Response.OutputStream.Write(answer);
                context.Response.Close();
                Answered++;
            }
        }

        public void Dispose()
        {
            mListener.Close();
        }
    }

    public class ShopRequest : HttpRequestData
    {
        public bool NeedsLogin;

        protected override bool IsAuthenticationRequeired => NeedsLogin;
        protected override int ServiceId => 7;

        public override string GetSessionToken() => "token-1";

        public ShopRequest With(Dictionary<string, string> query = null, Dictionary<string, string> headers = null, string json = null)
        {
            QueryParams = query;
            Headers = headers;
            JsonData = json;
            return this;
        }
    }

    public class NetworkingTests : EngineTest, IDisposable
    {
        private readonly TestServer mServer = new TestServer();

        public NetworkingTests()
        {
            Configure(mServer.Port);
        }

        public void Dispose()
        {
            mServer.Dispose();
        }

        private static HttpConfig Configure(int port, string dns = "127.0.0.1")
        {
            var config = new HttpConfig() { _ServerData = new List<ServiceInfo>() };
            config._ServerData.Add(new ServiceInfo() { ServiceId = 7, ServiceName = "shop", Dns = dns, Port = port, DefaultPath = "/api/" });
            EngineHost.RegisterResource("Networking/HTTPConfig", config);
            return config;
        }

        private static HttpResponse Send(ShopRequest request)
        {
            request.StartCoroutine<HttpResponse>(request.ProcessRequest());
            Assert.True(EngineHost.RunUntil(() => request.Response != null));
            return request.Response;
        }

        private static ServiceResponse SendService(ShopRequest request)
        {
            Coroutine<ServiceResponse> routine = request.StartCoroutine<ServiceResponse>(request.ProcessServiceRequest());
            Assert.True(EngineHost.RunUntil(() => routine.Value != null));
            return routine.Value;
        }

        [Fact]
        public void J13_ServerUrlIsBuiltFromTheServiceEntry()
        {
            HttpConfig config = Configure(8080, "/shop.test/");
            Assert.Equal("http://shop.test:8080/api", config.GetServerUrl(7));
            config._ServerData[0].Protocol = Protocol.HTTPS;
            config._ServerData[0].Port = 0;
            config._ServerData[0].DefaultPath = null;
            Assert.Equal("https://shop.test", config.GetServerUrl(7));
            config._ServerData[0].Dns = "http://shop.test";
            string log = Console(() => Assert.Null(config.GetServerUrl(7)));
            Assert.Contains("Invalid Config For : shop || DNS -> http://shop.test", log);
        }

        [Fact]
        public void J14_GetRequestWithQueryGoesThroughTheQueue()
        {
            var query = new Dictionary<string, string>() { { "page", "2" }, { "size", "5" } };
            HttpResponse response = Send(HttpRequestData.CreateRequest<ShopRequest>("/items/", HttpRequestType.GET).With(query));
            Assert.Equal("GET /api/items?page=2&size=5 auth= app= type= body=", mServer.LastRequest);
            Assert.Equal((HttpResponseStatus.Success, "{\"status\":\"Success\"}"), (response.Status, response.Data));
        }

        [Fact]
        public void J14_PostCarriesJsonTokenAndHeaders()
        {
            ShopRequest request = HttpRequestData.CreateRequest<ShopRequest>("orders", HttpRequestType.POST)
                .With(null, new Dictionary<string, string>() { { "x-app", "lv" }, { "x-empty", "" } }, "{\"id\":4}");
            request.NeedsLogin = true;
            Send(request);
            Assert.Equal("POST /api/orders auth=bearer token-1 app=lv type=application/json body={\"id\":4}", mServer.LastRequest);
        }

        [Fact]
        public void J14_HttpAndNetworkErrorsAreReported()
        {
            mServer.Answer = response =>
            {
                response.StatusCode = 400;
                return "{\"status\":\"Failed\",\"error\":\"out of stock\"}";
            };
            HttpResponse response = Send(HttpRequestData.CreateRequest<ShopRequest>("orders", HttpRequestType.POST).With(json: "{}"));
            Assert.Equal((HttpResponseStatus.BadRequest, "out of stock"), (response.Status, response.Error));

            Configure(TestServer.FreePort());
            response = Send(HttpRequestData.CreateRequest<ShopRequest>("orders", HttpRequestType.GET));
            Assert.NotEqual(HttpResponseStatus.Success, response.Status);
            Assert.False(string.IsNullOrEmpty(response.Error));
        }

        [Fact]
        public void J15_ServiceRequestIsValidOnlyForSuccess()
        {
            ServiceResponse response = SendService(HttpRequestData.CreateRequest<ShopRequest>("cart", HttpRequestType.GET));
            Assert.True(response.isValid);
            Assert.Equal("{\"status\":\"Success\",\"error\":null}", response.ToJsonString());

            mServer.Answer = answer =>
            {
                answer.StatusCode = 500;
                return "{\"status\":\"Failed\",\"error\":\"db down\"}";
            };
            response = SendService(HttpRequestData.CreateRequest<ShopRequest>("cart", HttpRequestType.GET));
            Assert.Equal((false, Status.Failed, "db down"), (response.isValid, response.status, response.error));

            mServer.Answer = answer => "<html>";
            response = SendService(HttpRequestData.CreateRequest<ShopRequest>("cart", HttpRequestType.GET));
            Assert.Equal((false, "Invalid Response"), (response.isValid, response.error));
            Assert.Equal("{\"status\":\"Failed\",\"error\":\"late\"}", ServiceResponse.GetInValidResponse("late").ToJsonString());
        }

        [Fact]
        public void J16_CloudImageLoaderShowsTheDownloadedImage()
        {
            mServer.Bytes = Png(64, 32);
            CloudImageLoader loader = Make<CloudImageLoader>();
            loader._ImageComponent = Make<RawImage>("Image", loader);
            loader._ImageComponent.gameObject.AddComponent<RectTransform>();
            var indicator = new GameObject("Loading");
            Set(loader, "_LoadingIndicator", indicator);
            loader._SetNativeSize = true;

            loader.LoadAsset("http://127.0.0.1:" + mServer.Port + "/logo.png");
            Assert.True(indicator.activeSelf);
            Assert.True(EngineHost.RunUntil(() => loader._ImageComponent.texture != null));
            Assert.False(indicator.activeSelf);
            Assert.Equal((64f, 32f), (((RectTransform)loader._ImageComponent.transform).sizeDelta.x, ((RectTransform)loader._ImageComponent.transform).sizeDelta.y));
            loader.SetActive(false);
            Assert.False(loader._ImageComponent.gameObject.activeSelf);
            loader.Reset();
            Assert.Null(loader._ImageComponent.texture);

            mServer.Bytes = Encoding.UTF8.GetBytes("not an image");
            loader.LoadAsset("http://127.0.0.1:" + mServer.Port + "/broken.png");
            Assert.True(EngineHost.RunUntil(() => mServer.Answered == 2));
            EngineHost.RunUntil(() => false, 200);
            Assert.Contains("broken", mServer.LastRequest);
            Assert.Null(loader._ImageComponent.texture);
            Assert.True(indicator.activeSelf);
        }

        [Fact]
        public void J10_SessionIdIsReadFromTheResponseHeaders()
        {
            mServer.Answer = response =>
            {
                response.AppendHeader("Set-Cookie", "JSESSIONID=abc123; Path=/");
                return "";
            };
            Assert.Equal(" JSESSIONID=abc123", new WWW("http://127.0.0.1:" + mServer.Port + "/login").GetJSESSIONID());
            mServer.Answer = response => "";
            Assert.Equal("", new WWW("http://127.0.0.1:" + mServer.Port + "/login").GetJSESSIONID());
        }
    }
}
