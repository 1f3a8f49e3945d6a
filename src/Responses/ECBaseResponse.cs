/*
 * Result of each service call: StatusCode 200, 422 or 500, plus Data.
 */
namespace DraleLor.Helpers.Responses
{
    public class ECBaseResponse
    {
        public int StatusCode { get; set; }
        public object Data { get; set; }
    }
}
