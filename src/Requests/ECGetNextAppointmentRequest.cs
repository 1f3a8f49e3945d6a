/*
 * Holds five optional strings, hosID through bookingChannel, with date and time kept as unparsed
 * text.
 */
namespace DraleLor.Helpers.Requests
{
    public class ECGetNextAppointmentRequest
    {
        public string? hosID { get; set; }
        public string? docNo { get; set; }
        public string? date { get; set; }
        public string? time { get; set; }
        public string? bookingChannel { get; set; }
    }
}
