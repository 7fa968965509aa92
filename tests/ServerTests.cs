/*
 * Runs the client's network code against a local server: provisioning by UDP, the HTTP API and SIP
 * registration. Each test builds its own client objects and checks what comes back over the wire.
 */
using System.Net;
using Telvora.Provisioning;

namespace Telvora.Softphone.Tests
{
    /// <summary>
    /// Against the stand-in server, started by .ci/run.
    /// </summary>
    public class ServerTests
    {
        [Fact]
        public async Task ProvisioningAnswersWithParameters()
        {
            var answer = new TaskCompletionSource<string>();
            var udper = new Udper(null);
            // TrySetResult keeps the first reply and ignores any later one.
            udper.Received += (msg, remote) => answer.TrySetResult(msg);
            udper.Send("ZC", null);
            // Waits at most 3 seconds for the reply.
            await Task.WhenAny(answer.Task, Task.Delay(3000));

            // Splitting on the first bar only keeps any bar inside the JSON part.
            var parts = answer.Task.Result.Split(new[] { '|' }, 2);
            Assert.Equal("ZS", parts[0]);
            var parameters = PhoneProvisioningParameters.FromJson(parts[1]);
            Assert.Equal("127.0.0.1", parameters.Address);
            Assert.Equal(5060, parameters.Port);
            Assert.Equal("stub-key", parameters.ApiKey);
            // The provisioned key and connectivity URL alone must pass the connectivity check.
            Assert.True(await new DAL.HttpClientHelper(new CONFIGS.ApiConfig() { ApiKey = parameters.ApiKey, CheckConnectivityUrl = parameters.CheckConnectivityUrl }, "unused").CheckConnectivity());
        }

        [Fact]
        public async Task ApiChecksExtensionsAndServesDirectoryAndFiles()
        {
            var http = Helpers.Http();
            Assert.True(await http.CheckConnectivity());
            Assert.True(await http.CheckExtPassword("100", "1001"));
            // Both a wrong password and an unknown extension give false rather than throwing.
            Assert.False(await http.CheckExtPassword("100", "wrong"));
            Assert.False(await http.CheckExtPassword("999", "1001"));
            Assert.Equal("Bob", (await http.GetExtDirectory("100"))["101"]);

            var path = Path.GetTempFileName();
            await http.DownloadFile("http://127.0.0.1:8088/files/speed.txt", path);
            Assert.StartsWith("Telvora stub", File.ReadAllText(path));
        }

        [Fact]
        public async Task ApiFailureThrows()
        {
            // An ApiConfig with no settings and an address where nothing listens both make
            // CheckConnectivity throw rather than return false.
            await Assert.ThrowsAnyAsync<Exception>(() => new DAL.HttpClientHelper(new CONFIGS.ApiConfig(), Helpers.Server).CheckConnectivity());
            await Assert.ThrowsAnyAsync<Exception>(() => Helpers.Http("127.0.0.1:1").CheckConnectivity());
        }

        [Theory]
        [InlineData("UDP")]
        [InlineData("TCP")]
        public async Task RegistersRefreshesAndUnregisters(string channel)
        {
            var softphone = Helpers.Softphone("101", "1011", channel);
            var log = new List<string>();
            softphone.Logger.LogEntry += (sender, e) => log.Add(e.Message);
            Assert.True(await softphone.Start());
            // In 1.5 seconds the log must hold exactly two 200 OK answers to REGISTER, a 401
            // challenge, a Digest reply for 101 and an Expires: 0 request.
            await Task.Delay(1500);
            await softphone.Stop(false);
            Assert.Equal(2, log.Count(entry => entry == "REGISTER 101: SIP/2.0 200 OK"));
            Assert.Contains(log, entry => entry.StartsWith("SIP/2.0 401"));
            Assert.Contains(log, entry => entry.Contains("Authorization: Digest username=\"101\""));
            Assert.Contains(log, entry => entry.Contains("Expires: 0"));
            // A stopped softphone can start again.
            Assert.True(await softphone.Start());
            await softphone.Stop(false);
        }

        [Fact]
        public async Task WrongPasswordIsRefused()
        {
            // A refused password makes Start return false instead of throwing.
            Assert.False(await Helpers.Softphone("102", "wrong").Start());
        }

        [Fact]
        public async Task NoServerThrowsInTime()
        {
            var started = DateTime.Now;
            // With nothing on port 5999 Start must throw, after between 4 and 12 seconds.
            await Assert.ThrowsAnyAsync<Exception>(() => Helpers.Softphone("103", "1031", "UDP", 5999).Start());
            Assert.InRange((DateTime.Now - started).TotalSeconds, 4, 12);
        }
    }
}
