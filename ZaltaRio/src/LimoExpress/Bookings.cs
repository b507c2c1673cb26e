using System.Collections.Generic;

namespace ZaltaRio.LimoExpress
{
    /// <summary>One page of bookings as the LimoExpress API returns it.</summary>
    public class Bookings
    {
        public List<Booking> Data { get; set; }
    }

    /// <summary>A booking; the locations come as JSON text (see FromLocation).</summary>
    public class Booking
    {
        public string id { get; set; }
        public string number { get; set; }
        public string internal_number { get; set; }
        public string pickup_time { get; set; }
        public double price { get; set; }
        public double vat_percentage { get; set; }
        public string from_location { get; set; }
        public string to_location { get; set; }
        public NamedItem booking_type { get; set; }
        public NamedItem payment_method { get; set; }
        public NamedItem booking_status { get; set; }
        public Vehicle vehicle { get; set; }
        public ClientRef client { get; set; }
    }

    /// <summary>A booking type, payment method or status: its id and name.</summary>
    public class NamedItem
    {
        public string id { get; set; }
        public string name { get; set; }
    }

    public class Vehicle
    {
        public string brand { get; set; }
        public string plate_number { get; set; }
    }

    public class ClientRef
    {
        public string id { get; set; }
    }

    public class FromLocation
    {
        public string name { get; set; }
    }
}
