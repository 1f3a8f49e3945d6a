using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DraleLor.Tests
{
    public class NoServerTests
    {
        [Fact]
        public void CallsToAClosedPortFailWithoutThrowing()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var service = new DraleLorAPIService(new DraleLorConfiguration { DralelorAPI = $"http://127.0.0.1:{port}" });

            Assert.Equal("", service.GetToken());
            var result = service.GetSpecializations("token");
            Assert.Equal(500, result.StatusCode);
            Assert.Equal("Request exception", (string?)JObject.FromObject(result.Data)["message"]);
        }
    }
}
