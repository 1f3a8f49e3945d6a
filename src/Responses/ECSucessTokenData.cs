/*
 * Holds a token with its type, lifetime and scope, and expires_in defaults to zero when unset.
 */
namespace DraleLor.Helpers.Responses
{
    internal class ECSucessTokenData
    {
        public string? access_token { get; set; }
        public string? token_type { get; set; }
        public int expires_in { get; set; }
        public string? scope { get; set; }
    }
}
