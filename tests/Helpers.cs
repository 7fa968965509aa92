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
        /// Holds what async handlers post, for PumpUntil to run on the test's own thread: Mono's
        /// WinForms context posts to the thread that first made one, which a later test may not be,
        /// so new controls must not install it either.
        /// </summary>
        private class PumpContext : SynchronizationContext
        {
            public readonly System.Collections.Concurrent.ConcurrentQueue<Action> Posted = new System.Collections.Concurrent.ConcurrentQueue<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                this.Posted.Enqueue(() => d(state));
            }
        }

        private static readonly PumpContext Context = new PumpContext();

        public static T Show<T>(T form) where T : Form
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(Context);
            form.Show();
            return form;
        }

        public static void PumpUntil(Func<bool> done)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                while (Context.Posted.TryDequeue(out var posted)) posted();
                Application.DoEvents();
                Thread.Sleep(20);
            }

            Assert.True(done());
        }

        /// <summary>
        /// Reads a file that the program may be writing, without getting in its way.
        /// </summary>
        public static string ReadShared(string path)
        {
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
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
