/*
 * Starts the real server through ServerProcess and checks it from outside. One test polls a free
 * loopback port until the Swagger JSON answers; the other two make startup fail and expect the
 * process to exit within the timeout and print an "ERROR: " line. Each assertion passes
 * server.Output as its message, so a failure shows what the server printed. The data-folder case
 * points the folder beneath an existing file so it cannot be created, and the port case holds the
 * port with a listener so binding fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Eldeza.Collaboration.Server.Tests
{
    /// <summary>
    /// The server started as Program starts it: its OpenAPI document on a loopback port, and the
    /// ERROR line Program prints for a setting it cannot work with.
    /// </summary>
    public sealed class ServerStartTests
    {
        /// <summary>
        /// Limit used both for polling a starting server and for waiting on its exit.
        /// </summary>
        private static readonly TimeSpan StartTimeout = TimeSpan.FromSeconds(60);

        [Fact]
        public void StartedServerAnswersItsOpenApiDocument()
        {
            var port = ServerProcess.GetFreeLoopbackPort();
            using var server = ServerProcess.Start("--urls", $"http://127.0.0.1:{port}");
            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

            var deadline = DateTime.UtcNow + StartTimeout;
            HttpResponseMessage? response = null;
            // Polls until a response of any status arrives. Connection refusals, and the 5-second
            // client timeout while the server is still starting, are caught and retried every 200
            // ms.
            while (response is null && DateTime.UtcNow < deadline)
            {
                try
                {
                    // .Result wraps failures in AggregateException, which is why the filter looks
                    // at InnerException.
                    response = client.GetAsync($"http://127.0.0.1:{port}/swagger/v1/swagger.json").Result;
                }
                catch (AggregateException ex) when (ex.InnerException is HttpRequestException or System.Threading.Tasks.TaskCanceledException)
                {
                    Thread.Sleep(200);
                }
            }

            Assert.True(response is not null, server.Output);
            Assert.Equal(HttpStatusCode.OK, response!.StatusCode);
            var document = response.Content.ReadAsStringAsync().Result;
            // The match expects Swagger 2.0 JSON formatted with a space after the colon.
            Assert.Contains("\"swagger\": \"2.0\"", document);
        }

        [Fact]
        public void DataFolderThatCannotBeMadePrintsTheErrorLine()
        {
            // GetTempFileName creates an actual empty file, so a folder path beneath it cannot be
            // created.
            var file = Path.GetTempFileName();
            try
            {
                var port = ServerProcess.GetFreeLoopbackPort();
                using var server = ServerProcess.Start(
                    "--urls", $"http://127.0.0.1:{port}",
                    $"--DataFolder={Path.Combine(file, "Data")}");

                Assert.True(server.WaitForExit(StartTimeout), server.Output);
                // Splitting on \n and trimming \r handles both Unix and Windows line endings in
                // the collected output.
                var lines = server.Output.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
                Assert.Contains(lines, l => l.StartsWith("ERROR: The data folder '", StringComparison.Ordinal));
                Assert.Contains("Please check the appsettings.json file.", lines);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void PortInUsePrintsTheErrorLine()
        {
            // Port 0 gives a free port, and this listener keeps it bound for the whole test so the
            // server's bind on it fails.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                using var server = ServerProcess.Start("--urls", $"http://127.0.0.1:{port}");

                Assert.True(server.WaitForExit(StartTimeout), server.Output);
                var lines = server.Output.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
                // The test expects the bind failure's text to include "address already in use",
                // matched without regard to case.
                Assert.Contains(lines, l => l.StartsWith("ERROR: ", StringComparison.Ordinal)
                                            && l.Contains("address already in use", StringComparison.OrdinalIgnoreCase));
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
