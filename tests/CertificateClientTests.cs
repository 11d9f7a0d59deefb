/*
 * Checks CertificateClient.PostNotify against a real HttpListener on a loopback port chosen by
 * FreePort, with Client pointing the client at that port. The first test serves one request on a
 * background task, records what arrived and answers 202, so both the sent request and the returned
 * response can be checked. The other tests check that a blank token and an unreachable server each
 * come back as an error inside the response rather than as a thrown exception.
 */
namespace Clients.FennoFen.Tests
{
    using Clients;
    using Enums;
    using Models;
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading.Tasks;
    using Xunit;

    public class CertificateClientTests
    {
        private static readonly CertificateNotification Notification = new CertificateNotification
        {
            PartnerId = "P-1",
            Promocode = "SPRING25",
            PromocodeStatus = PromocodeStatus.Used,
            Time = new DateTime(2026, 12, 13, 10, 0, 0)
        };

        private static int FreePort()
        {
            // Port 0 lets the operating system pick a free port, which is read back from the
            // endpoint before the listener is stopped so the port can be used again.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static HttpListener Listen(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            return listener;
        }

        private static CertificateClient Client(int port, string token) =>
            new CertificateClient(new FennoFenConfig { Server = $"http://127.0.0.1:{port}", AuthorizationToken = token });

        [Fact]
        public async Task PostNotify_SendsTheNotificationWithTheTokenAndReturnsTheServersAnswer()
        {
            var port = FreePort();
            using var listener = Listen(port);
            // PostNotify blocks until it has an answer, so the server side must already be waiting
            // on another task; it hands back the method, path, Authorization header and body as a
            // tuple.
            var served = Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                var body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
                var seen = (context.Request.HttpMethod, context.Request.Url.AbsolutePath, context.Request.Headers["Authorization"], body);
                context.Response.StatusCode = 202;
                var answer = Encoding.UTF8.GetBytes("{\"recorded\":true}");
                await context.Response.OutputStream.WriteAsync(answer);
                // Closing the response sends it, which lets the blocking PostNotify call return.
                context.Response.Close();
                return seen;
            });

            var response = Client(port, "secret").PostNotify(Notification);
            var (method, path, authorization, sent) = await served;

            Assert.Equal("POST", method);
            Assert.Equal("/api/v1/certificate/notify", path);
            Assert.Equal("Bearer secret", authorization);
            Assert.Contains("\"partnerId\":\"P-1\"", sent);
            Assert.Contains("\"promocode\":\"SPRING25\"", sent);
            // The enum value PromocodeStatus.Used must be sent as the lowercase string used.
            Assert.Contains("\"promocodeStatus\":\"used\"", sent);
            // Only the presence of the time field is checked, not its format.
            Assert.Contains("\"time\":", sent);
            Assert.Null(response.ErrorException);
            Assert.Equal(HttpStatusCode.Accepted, response.StatusCode);
            Assert.Equal("{\"recorded\":true}", response.Content);
        }

        [Fact]
        public void PostNotify_WithABlankToken_SendsNothingAndReturnsTheError()
        {
            var port = FreePort();
            using var listener = Listen(port);
            var arrived = listener.GetContextAsync();

            // A token of three spaces counts as blank.
            var response = Client(port, "   ").PostNotify(Notification);

            Assert.IsType<UnauthorizedAccessException>(response.ErrorException);
            // No request has reached the listener by the time PostNotify has returned.
            Assert.False(arrived.IsCompleted);
        }

        [Fact]
        public void PostNotify_WhenNothingListens_ReturnsTheErrorInTheResponse()
        {
            // FreePort has already released its port, so the connection fails, and PostNotify must
            // report this in the response instead of throwing.
            var response = Client(FreePort(), "secret").PostNotify(Notification);

            Assert.NotNull(response.ErrorException);
            Assert.False(string.IsNullOrEmpty(response.ErrorMessage));
        }
    }
}
