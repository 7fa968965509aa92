/*
 * Loads and saves each settings class as an indented JSON file in a per-user folder, named after
 * the class's own type. Each subclass passes itself as T, so the static Get returns the right type
 * and reads the right file. ServerConfig, ClientConfig and ApiConfig use the defaults from their
 * property initializers when no file exists yet. LiveConfig is not stored this way: it holds the
 * extension's credentials and builds paths under that extension's own subfolder of Folder.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Telvora.Softphone.CONFIGS
{
    /// <summary>
    /// A settings file: the JSON of T, named after T, in the program's folder under ApplicationData.
    /// </summary>
    public abstract class Config<T> where T : Config<T>, new()
    {
        /// <summary>
        /// CreateDirectory does nothing when the folder already exists, so every read of Folder
        /// makes sure the folder exists before returning its full path.
        /// </summary>
        public static string Folder => Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Telvora Softphone")).FullName;

        /// <summary>
        /// For ServerConfig this gives ServerConfig.json inside Folder.
        /// </summary>
        private static string FilePath => Path.Combine(Folder, typeof(T).Name + ".json");

        public static async Task<T> Get()
        {
            // With no file, a new T carries the initializer defaults, for example DefaultSipPort
            // 5060.
            if (!File.Exists(FilePath)) return new T();

            using (var reader = File.OpenText(FilePath))
            {
                // Json.NET constructs T and then sets only the properties present in the file, so
                // any property missing from the file keeps its initializer default.
                return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
            }
        }

        public async Task Save()
        {
            // CreateText truncates an existing file, so the whole object is rewritten each time.
            using (var writer = File.CreateText(FilePath))
            {
                await writer.WriteAsync(JsonConvert.SerializeObject(this, Formatting.Indented));
            }
        }
    }

    public class ServerConfig : Config<ServerConfig>
    {
        public string TelvoraServer { get; set; } = "";
        public int DefaultSipPort { get; set; } = 5060;
        public string SnifferAddr { get; set; }
        public string ChannelType { get; set; } = "UDP";
        public string ServerProtocol { get; set; } = "http";
        public string RegisterationExpiry { get; set; } = "3600";
        public string StunServer { get; set; }
        public byte StunFlag { get; set; }
    }

    public class ClientConfig : Config<ClientConfig>
    {
        public string LoggLevel { get; set; } = "Info";
    }

    public class ApiConfig : Config<ApiConfig>
    {
        public string ApiKey { get; set; }
        public string ApiKeyName { get; set; } = "X-Api-Key";
        public string CheckConnectivityUrl { get; set; } = "api/connectivity";
        public string CheckExtStateUrl { get; set; }
        public string CheckExtUrl { get; set; } = "api/ext/check";
        public string GetFreeEpUrl { get; set; }
        public string GetNumberingPlanUrl { get; set; } = "api/ext/directory";
    }

    public class LiveConfig
    {
        public string ExtId { get; set; }
        public string ExtPassword { get; set; }

        public string ExtPath(string name)
        {
            // Builds Folder\<ExtId>\<name> and creates the extension's subfolder first; a null
            // ExtId makes Path.Combine throw.
            return Path.Combine(Directory.CreateDirectory(Path.Combine(ServerConfig.Folder, this.ExtId)).FullName, name);
        }

        public string ExtFile(string name)
        {
            return this.ExtPath(name);
        }
    }
}
