/*
 * Holds seven optional strings, and page and offset are text as well, so callers format any
 * numbers before setting them.
 */
namespace DraleLor.Helpers.Requests
{
    public class ECGetSessionListRequest
    {
        public string? hosID { get; set; }
        public string? docNo { get; set; }
        public string? bookingChannel { get; set; }
        public string? specID { get; set; }
        public string? page { get; set; }
        public string? offset { get; set; }
        public string? date { get; set; }
    }
}
