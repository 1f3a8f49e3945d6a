/*
 * Settings the service reads: the base URL, the token query values, and the type and booking
 * channel stamped onto requests.
 */
namespace DraleLor
{
    public class DraleLorConfiguration
    {
        public string DralelorAPI { get; set; }
        public string GrantType { get; set; }
        public string ClientID { get; set; }
        public string ClientSecret { get; set; }
        public string Type { get; set; }
        public string BookingChannel { get; set; }
    }
}
