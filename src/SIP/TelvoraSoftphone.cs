/*
 * Registers an extension with a SIP server over one UDP or TCP socket and refreshes the
 * registration until stopped. Start opens the socket, sends a REGISTER, answers a 401 or 407
 * challenge once with an MD5 digest header, and then starts a background loop that re-registers at
 * 90% of the expiry. All requests share one Call-ID and a rising CSeq. The digest header stays in
 * _authorization, so later refreshes and the final un-REGISTER reuse it. Stop cancels the loop,
 * sends Expires 0 and closes the socket; every request and answer is logged at Debug level.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Telvora.Softphone.CONFIGS;
using Telvora.Softphone.DAL;
using Telvora.Softphone.LOGGING;

namespace Telvora.Softphone.SIP
{
    /// <summary>
    /// Registers the extension with the server's SIP registrar (UDP or TCP, digest authentication)
    /// and keeps it registered until Stop.
    /// </summary>
    public class TelvoraSoftphone
    {
        /// <summary>
        /// Milliseconds allowed for each answer, and also the shortest time Start takes before it
        /// reports a failure.
        /// </summary>
        private const int AnswerTimeout = 5000;
        private readonly ServerConfig _serverConfig;
        /// <summary>
        /// Fixed for the object's lifetime, so every REGISTER belongs to the same registration.
        /// </summary>
        private readonly string _callId = Guid.NewGuid().ToString("N");
        /// <summary>
        /// Request increments this before use, so the first request carries CSeq 1.
        /// </summary>
        private int _cseq;
        /// <summary>
        /// Empty until the first challenge, then appended verbatim to every later request.
        /// </summary>
        private string _authorization = "";
        private UdpClient _udp;
        private TcpClient _tcp;
        private CancellationTokenSource _refresh;

        public TelvoraSoftphone(LiveConfig liveConfig, ServerConfig serverConfig, ClientConfig clientConfig, HttpClientHelper httpClientHelper, Logger logger)
        {
            this.LiveConfig = liveConfig;
            this._serverConfig = serverConfig;
            this.HttpClientHelper = httpClientHelper;
            this.Logger = logger;
        }

        public LiveConfig LiveConfig { get; }
        public HttpClientHelper HttpClientHelper { get; }
        public Logger Logger { get; }

        /// <summary>
        /// True when registered, false on a final refusal; throws when the server doesn't answer,
        /// never sooner than the answer timeout.
        /// </summary>
        public async Task<bool> Start()
        {
            // Started before any work so that the catch below waits out whatever remains of the 5
            // seconds.
            var minimum = Task.Delay(AnswerTimeout);
            try
            {
                // Only the exact string "TCP" selects TCP; any other value, including "tcp", uses
                // UDP.
                if (this._serverConfig.ChannelType == "TCP")
                {
                    this._tcp = new TcpClient();
                    await this._tcp.ConnectAsync(this._serverConfig.TelvoraServer, this._serverConfig.DefaultSipPort);
                }
                else
                {
                    this._udp = new UdpClient();
                    // On UDP, Connect only fixes the default peer, so Send and ReceiveAsync can
                    // work without an endpoint.
                    this._udp.Connect(this._serverConfig.TelvoraServer, this._serverConfig.DefaultSipPort);
                }

                // A non-numeric expiry throws here and is handled like any other failure in the
                // catch.
                var expires = int.Parse(this._serverConfig.RegisterationExpiry);
                // A final refusal returns false at once, with no minimum wait and no refresh loop.
                if (!await this.Register(expires)) return false;

                this._refresh = new CancellationTokenSource();
                // Not awaited; the loop runs until Stop cancels its token.
                _ = this.KeepRegistered(expires, this._refresh.Token);
                return true;
            }
            catch (Exception ex)
            {
                this.Logger.Log(this, Level.Error, "Registration failed: " + ex.Message);
                await minimum;
                throw;
            }
        }

        /// <summary>
        /// Sends the un-REGISTER without waiting for its answer and closes the transport.
        /// </summary>
        public Task Stop(bool waitForAnswer)
        {
            // Cancelling first stops the loop from registering again after the un-REGISTER.
            this._refresh?.Cancel();
            try
            {
                // Expires 0 asks the registrar to drop the binding; it is sent only while a socket
                // is open.
                if (this._udp != null || this._tcp != null) this.Send(this.Request(0));
            }
            catch (Exception ex)
            {
                this.Logger.Log(this, Level.Error, "Unregister failed: " + ex.Message);
            }

            this._udp?.Close();
            this._tcp?.Close();
            this._udp = null;
            this._tcp = null;
            this.Logger.Log(this, Level.Info, "Unregistered " + this.LiveConfig.ExtId);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Each pass waits 90% of the expiry in milliseconds (3600 s gives 3,240,000 ms, about 54
        /// minutes) and then registers again. Register only logs a refusal, and an exception is
        /// logged unless it came from cancellation, so the loop continues either way.
        /// </summary>
        private async Task KeepRegistered(int expires, CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    await Task.Delay(expires * 900, token);
                    await this.Register(expires);
                }
                catch (Exception ex)
                {
                    if (!token.IsCancellationRequested) this.Logger.Log(this, Level.Error, "Refresh failed: " + ex.Message);
                }
            }
        }

        private async Task<bool> Register(int expires)
        {
            this.Send(this.Request(expires));
            var answer = await this.Receive();
            // Matches a 401 or 407 status at the very start of the answer. Only one challenge is
            // answered, so a second 401 ends as a refusal.
            if (Regex.IsMatch(answer, "^SIP/2.0 40[17]"))
            {
                this._authorization = this.Authorize(answer);
                this.Send(this.Request(expires));
                answer = await this.Receive();
            }

            var registered = answer.StartsWith("SIP/2.0 200");
            // Logs only the status line, which is the text before the first carriage return.
            this.Logger.Log(this, registered ? Level.Info : Level.Error, $"REGISTER {this.LiveConfig.ExtId}: {answer.Split('\r')[0]}");
            return registered;
        }

        private string Request(int expires)
        {
            var server = this._serverConfig.TelvoraServer;
            var ext = this.LiveConfig.ExtId;
            var transport = this._tcp != null ? "TCP" : "UDP";
            // Requires an open socket; the local address and port go into Via and Contact so
            // replies come back to this socket.
            var local = (this._tcp?.Client ?? this._udp.Client).LocalEndPoint;
            // Each REGISTER gets a new branch, while the From tag and Call-ID stay the same across
            // requests.
            return $"REGISTER sip:{server} SIP/2.0\r\n" +
                $"Via: SIP/2.0/{transport} {local};branch=z9hG4bK{Guid.NewGuid():N};rport\r\n" +
                "Max-Forwards: 70\r\n" +
                $"From: <sip:{ext}@{server}>;tag={this._callId.Substring(0, 8)}\r\n" +
                $"To: <sip:{ext}@{server}>\r\n" +
                $"Call-ID: {this._callId}\r\n" +
                $"CSeq: {++this._cseq} REGISTER\r\n" +
                $"Contact: <sip:{ext}@{local};transport={transport.ToLower()}>\r\n" +
                $"Expires: {expires}\r\n" +
                this._authorization +
                "Content-Length: 0\r\n\r\n";
        }

        private string Authorize(string challenge)
        {
            // Returns the quoted value of the named parameter in the challenge, or an empty string
            // when it is absent.
            string Param(string name) => Regex.Match(challenge, name + "=\"([^\"]*)\"").Groups[1].Value;
            string Md5(string text)
            {
                using (var md5 = MD5.Create())
                {
                    return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLower();
                }
            }

            var ext = this.LiveConfig.ExtId;
            var uri = "sip:" + this._serverConfig.TelvoraServer;
            // A 407 is answered with Proxy-Authorization and a 401 with Authorization.
            var header = challenge.StartsWith("SIP/2.0 407") ? "Proxy-Authorization" : "Authorization";
            // Digest without qop: take the MD5 of ext:realm:password, then the MD5 of
            // REGISTER:uri, then the MD5 of the first hash, the nonce and the second hash joined
            // by colons.
            var response = Md5($"{Md5($"{ext}:{Param("realm")}:{this.LiveConfig.ExtPassword}")}:{Param("nonce")}:{Md5("REGISTER:" + uri)}");
            return $"{header}: Digest username=\"{ext}\", realm=\"{Param("realm")}\", nonce=\"{Param("nonce")}\", uri=\"{uri}\", response=\"{response}\", algorithm=MD5\r\n";
        }

        private void Send(string message)
        {
            this.Logger.Log(this, Level.Debug, message);
            var bytes = Encoding.UTF8.GetBytes(message);
            // TCP writes go synchronously onto the stream; UDP sends one datagram to the connected
            // peer.
            if (this._tcp != null) this._tcp.GetStream().Write(bytes, 0, bytes.Length);
            else this._udp.Send(bytes, bytes.Length);
        }

        private async Task<string> Receive()
        {
            var receive = this._tcp != null ? this.ReadTcp() : this.ReadUdp();
            // Whichever task finishes first wins; if the delay wins, a TimeoutException naming the
            // server is thrown.
            if (await Task.WhenAny(receive, Task.Delay(AnswerTimeout)) != receive) throw new TimeoutException("No answer from " + this._serverConfig.TelvoraServer);

            var answer = await receive;
            this.Logger.Log(this, Level.Debug, answer);
            return answer;
        }

        private async Task<string> ReadUdp()
        {
            // One datagram is taken as one whole answer.
            return Encoding.UTF8.GetString((await this._udp.ReceiveAsync()).Buffer);
        }

        private async Task<string> ReadTcp()
        {
            var buffer = new byte[4096];
            var text = "";
            // Reads until a blank line ends the headers; the result is everything read so far,
            // which may run past that point.
            while (!text.Contains("\r\n\r\n"))
            {
                var count = await this._tcp.GetStream().ReadAsync(buffer, 0, buffer.Length);
                // A read of zero bytes means the server closed the connection.
                if (count == 0) throw new IOException("Connection closed by " + this._serverConfig.TelvoraServer);
                text += Encoding.UTF8.GetString(buffer, 0, count);
            }

            return text;
        }
    }
}
