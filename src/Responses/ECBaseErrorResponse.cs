/*
 * Holds a code, a message and an untyped data payload.
 */
namespace DraleLor.Helpers.Responses
{
    public class ECBaseErrorResponse
    {
        public string code { get; set; }
        public string message { get; set; }
        public object data { get; set; }
    }
}
