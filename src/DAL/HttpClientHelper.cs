/*
 * Wraps one HttpClient for the server's REST API. Every request carries the key header named in
 * ApiConfig and resolves against the server base address. Each method builds a relative path from
 * ApiConfig, with URL-encoded query parameters where needed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Telvora.Softphone.CONFIGS;

namespace Telvora.Softphone.DAL
{
    public class HttpClientHelper
    {
        private readonly HttpClient _client;
        private readonly ApiConfig _apiConfig;

        public HttpClientHelper(ApiConfig apiConfig, string server)
        {
            // The base address is always plain http with a trailing slash, so relative paths such
            // as api/ext/check resolve under the server root; a request is cancelled after 10
            // seconds.
            this._client = new HttpClient() { BaseAddress = new Uri($"http://{server}/"), Timeout = TimeSpan.FromSeconds(10) };
            // A null key is sent as an empty header value; the header is still added.
            this._client.DefaultRequestHeaders.Add(apiConfig.ApiKeyName, apiConfig.ApiKey ?? "");
            this._apiConfig = apiConfig;
        }

        /// <summary>
        /// Never returns false, because a non-success status throws HttpRequestException instead.
        /// </summary>
        public async Task<bool> CheckConnectivity()
        {
            (await this._client.GetAsync(this._apiConfig.CheckConnectivityUrl)).EnsureSuccessStatusCode();
            return true;
        }

        public async Task<bool> CheckExtPassword(string ext, string password)
        {
            var response = await this._client.GetAsync($"{this._apiConfig.CheckExtUrl}?ext={HttpUtility.UrlEncode(ext)}&password={HttpUtility.UrlEncode(password)}");
            // A refusal status gives false, but a network failure or a timeout still throws.
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// The extension directory: number and name of each extension.
        /// </summary>
        public async Task<Dictionary<string, string>> GetExtDirectory(string ext)
        {
            // GetStringAsync throws on a non-success status, and the body must be a single JSON
            // object whose values are strings.
            var json = await this._client.GetStringAsync($"{this._apiConfig.GetNumberingPlanUrl}?ext={HttpUtility.UrlEncode(ext)}");
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
        }

        public async Task DownloadFile(string url, string path)
        {
            var bytes = await this._client.GetByteArrayAsync(url);
            // Overwrites any existing file at path.
            File.WriteAllBytes(path, bytes);
        }
    }
}
