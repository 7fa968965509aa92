using System.Reflection;
using Telvora.Softphone.CONFIGS;
using Telvora.Softphone.DAL;
using Telvora.Softphone.LOGGING;
using Telvora.Softphone.SIP;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telvora.Softphone.Tests
{
    /// <summary>
    /// Reaches the forms' private parts, keeps settings in a fresh folder, and points at the
    /// stand-in server (stubs/telvora.json) that .ci/run starts.
    /// </summary>
    static class Helpers
    {
        public const string Server = "127.0.0.1:8088";

        public static void UseFreshSettings()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName);
        }

        public static T Get<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(obj);
        }

        public static object Call(object obj, string name, params object[] args)
        {
            return obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);
        }

        /// <summary>
        /// Shows the form with the WinForms context on this thread, so that its async handlers go on
        /// here while PumpUntil pumps.
        /// </summary>
        public static T Show<T>(T form) where T : Form
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            form.Show();
            return form;
        }

        public static void PumpUntil(Func<bool> done)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }

            Assert.True(done());
        }

        public static HttpClientHelper Http(string server = Server)
        {
            return new HttpClientHelper(new ApiConfig() { ApiKey = "stub-key" }, server);
        }

        public static TelvoraSoftphone Softphone(string ext, string password = null, string channel = "UDP", int sipPort = 5060)
        {
            // Expiry 1 s, so that a test sees the refresh.
            var serverConfig = new ServerConfig() { TelvoraServer = "127.0.0.1", DefaultSipPort = sipPort, ChannelType = channel, RegisterationExpiry = "1" };
            return new TelvoraSoftphone(new LiveConfig() { ExtId = ext, ExtPassword = password }, serverConfig, new ClientConfig(), Http(), new Logger() { Level = Level.Debug });
        }
    }
}
