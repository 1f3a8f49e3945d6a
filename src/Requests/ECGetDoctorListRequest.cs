/*
 * Carries eight optional strings that stay null until set, and page and offset are text too, so
 * callers must format any numbers themselves.
 */
namespace DraleLor.Helpers.Requests
{
    public class ECGetDoctorListRequest
    {
        public string? type { get; set; }
        public string? bookingChannel { get; set; }
        public string? hosID { get; set; }
        public string? specID { get; set; }
        public string? date { get; set; }
        public string? name { get; set; }
        public string? page { get; set; }
        public string? offset { get; set; }
    }
}
