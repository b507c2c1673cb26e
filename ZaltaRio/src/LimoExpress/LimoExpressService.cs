/*
 * Each public method builds a relative query URL and hands it to Get. Get sends it with the shared
 * client's bearer key and JSON accept header, then deserialises the body into the page type. Empty
 * search or client values are sent as empty parameters.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using ZaltaRio.Properties;

namespace ZaltaRio.LimoExpress
{
    /// <summary>
    /// Client of the LimoExpress web API (bookings, clients, invoices), authorised by the account's API key.
    /// The service's base address is the LimoExpressUrl setting.
    /// </summary>
    public class LimoExpressService
    {
        private readonly HttpClient _http;

        public LimoExpressService(string apiKey)
        {
            // An empty or invalid setting makes the Uri constructor throw here. Relative paths
            // such as "api/..." keep the base's last path segment only when the base ends with
            // "/".
            _http = new HttpClient { BaseAddress = new Uri(Settings.Default.LimoExpressUrl) };
            _http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", apiKey);
            _http.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        public Task<Bookings> GetBookingsAsync(DateTime pickupDateFrom, DateTime pickupDateTo, string clientId, string search, int page, int perPage)
        {
            // Both times are sent as date and time text and escaped, so the space between them
            // becomes %20.
            return Get<Bookings>("api/integration/bookings?pickup_date_from=" + Uri.EscapeDataString(pickupDateFrom.ToString("yyyy-MM-dd HH:mm:ss"))
                + "&pickup_date_to=" + Uri.EscapeDataString(pickupDateTo.ToString("yyyy-MM-dd HH:mm:ss"))
                + "&client_id=" + Uri.EscapeDataString(clientId ?? "") + "&search_string=" + Uri.EscapeDataString(search ?? "")
                + "&page=" + page + "&per_page=" + perPage);
        }

        public Task<InvoiceResponse> GetInvoicesAsync(string searchString, int page, int perPage)
        {
            return Get<InvoiceResponse>("api/integration/invoices?search_string=" + Uri.EscapeDataString(searchString ?? "") + "&page=" + page + "&per_page=" + perPage);
        }

        public Task<ClientsResponse> GetClientsAsync(string searchString, int page, int perPage)
        {
            return Get<ClientsResponse>("api/integration/clients?search_string=" + Uri.EscapeDataString(searchString ?? "") + "&page=" + page + "&per_page=" + perPage);
        }

        private async Task<T> Get<T>(string uri)
        {
            // ConfigureAwait(false) keeps the rest of Get off the caller's synchronization
            // context, so a UI thread waiting on the task cannot deadlock it.
            using (var response = await _http.GetAsync(uri).ConfigureAwait(false))
            {
                // A status outside 2xx throws HttpRequestException, so callers get an exception,
                // never a half-read page.
                response.EnsureSuccessStatusCode();
                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
        }
    }
}
