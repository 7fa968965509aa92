/*
 * A provisioning payload read from JSON, holding the server address, port, transport, expiry and
 * STUN settings along with the API key and REST paths. FromJson uses Json.NET's default
 * case-insensitive name matching: unknown names are ignored, and absent properties stay null or 0.
 */
using Newtonsoft.Json;

namespace Telvora.Provisioning
{
    public class PhoneProvisioningParameters
    {
        public string Address { get; set; }
        public int Port { get; set; }
        public string Transport { get; set; }
        public string RegistrtionExpir { get; set; }
        public string STUNServer { get; set; }
        public string ApiKey { get; set; }
        public string ApiKeyName { get; set; }
        public string CheckConnectivityUrl { get; set; }
        public string CheckExtStateUrl { get; set; }
        public string CheckExtUrl { get; set; }
        public string GetFreeEpUrl { get; set; }
        public string GetNumberingPlanUrl { get; set; }

        public static PhoneProvisioningParameters FromJson(string json)
        {
            return JsonConvert.DeserializeObject<PhoneProvisioningParameters>(json);
        }
    }
}
