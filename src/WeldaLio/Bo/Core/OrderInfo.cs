/*
 * Holds the order date and the buyer's contact and postal details for an order tied to a license,
 * returned alongside a registration. All fields are free-form strings with no validation here.
 */
using System;

namespace WeldaLio.Bo.Core
{
    public class OrderInfo
    {
        public DateTime OrderDate { get; set; }

        public string CustomerName { get; set; }

        public string CustomerEmail { get; set; }

        public string Company { get; set; }

        public string Phone { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }
    }
}
