/*
 * Pairs a reference string with a nested Payment of three strings, and is internal, so only code
 * in this assembly can create it.
 */
namespace DraleLor.Helpers.Requests
{
    internal class ECCompleteBookingRequest
    {
        public string? refNo { get; set; }
        public Payment? payment { get; set; }

        public class Payment
        {
            public string? paymentMode { get; set; }
            public string? paymentChannel { get; set; }
            public string? channelFrom { get; set; }
        }
    }
}
