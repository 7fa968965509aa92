/*
 * One UDP socket, with broadcast enabled, both sends text datagrams and raises Received for each
 * datagram that arrives, decoded as UTF-8 together with its sender. Receiving starts in the
 * constructor and re-arms itself after every datagram.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Telvora.Provisioning
{
    /// <summary>
    /// Sends and receives provisioning datagrams; a message sent to no endpoint goes to the
    /// ProvisioningAddress and ProvisioningPort of appSettings.
    /// </summary>
    public class Udper
    {
        private readonly UdpClient _client;

        public event Action<string, IPEndPoint> Received;

        public Udper(IPEndPoint localEndPoint)
        {
            // With no endpoint given, the socket binds to any address on a port the system picks.
            this._client = new UdpClient(localEndPoint ?? new IPEndPoint(IPAddress.Any, 0)) { EnableBroadcast = true };
            this._client.BeginReceive(this.OnReceive, null);
        }

        public void Send(string msg, IPEndPoint remoteEndPoint)
        {
            var settings = ConfigurationManager.AppSettings;
            // The settings are read on every send; a missing or malformed value makes Parse throw.
            remoteEndPoint = remoteEndPoint ?? new IPEndPoint(IPAddress.Parse(settings["ProvisioningAddress"]), int.Parse(settings["ProvisioningPort"]));
            var bytes = Encoding.UTF8.GetBytes(msg);
            this._client.Send(bytes, bytes.Length, remoteEndPoint);
        }

        private void OnReceive(IAsyncResult ar)
        {
            IPEndPoint remote = null;
            var bytes = this._client.EndReceive(ar, ref remote);
            // Re-arming before raising the event keeps a receive pending while the handler runs on
            // the callback thread.
            this._client.BeginReceive(this.OnReceive, null);
            this.Received?.Invoke(Encoding.UTF8.GetString(bytes), remote);
        }
    }
}
