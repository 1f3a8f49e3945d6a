/*
 * Envelope parsed from each agent reply; code is checked, then data reparsed.
 */
namespace DraleLor.Helpers.Responses
{
    public class ECAPIBaseResponse
    {
        public string code { get; set; }
        public string message { get; set; }
        public object data { get; set; }
        public string detailMessage { get; set; }
    }
}
