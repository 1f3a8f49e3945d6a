/*
 * Holds two optional strings, type and bookingChannel, visible only inside this assembly.
 */
namespace DraleLor.Helpers.Requests
{
    internal class ECGetSpecializationRequest
    {
        public string? type { get; set; }
        public string? bookingChannel { get; set; }
    }
}
