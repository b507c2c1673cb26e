/*
 * Shapes that Newtonsoft.Json fills from the LimoExpress client and invoice pages. Each page holds
 * its items in Data, and an invoice names its client only by a ClientRef id.
 */
using Newtonsoft.Json;

namespace ZaltaRio.LimoExpress
{
    /// <summary>One page of the LimoExpress account's clients.</summary>
    public class ClientsResponse
    {
        public Klijent[] Data { get; set; }
    }

    public class Klijent
    {
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Newtonsoft matches names without regard to case but not across an underscore, so this
        /// property is mapped by name.
        /// </summary>
        [JsonProperty("company_id")]
        public string CompanyId { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
    }

    /// <summary>One page of the account's invoices.</summary>
    public class InvoiceResponse
    {
        public Invoice[] Data { get; set; }
    }

    public class Invoice
    {
        public string id { get; set; }
        public string number { get; set; }
        public string date { get; set; }
        public decimal total { get; set; }
        public ClientRef client { get; set; }
    }
}
