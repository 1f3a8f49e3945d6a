/*
 * Groups patient, session and payment parts into one object, and each part is a nested class left
 * null until assigned. Its shape follows ECGetFeeRequest, but these nested types are its own, so
 * those objects must be copied field by field rather than reused.
 */
namespace DraleLor.Helpers.Requests
{
    public class ECTempBookingRequest
    {
        public Patient? patient { get; set; }
        public SessionDetails? sessionDetails { get; set; }
        public Payment? payment { get; set; }

        public class Patient
        {
            public string? member { get; set; }
            /// <summary>
            /// This is the only non-string field here: a bool, so an unset value reads as false
            /// rather than null.
            /// </summary>
            public bool needSMS { get; set; }
            public string? nsr { get; set; }
            public string? foreign { get; set; }
            public string? teleNo { get; set; }
            public string? title { get; set; }
            public string? patientName { get; set; }
            public string? nid { get; set; }
        }

        public class Payment
        {
            /// <summary>
            /// This Payment has three strings where ECGetFeeRequest.Payment has only
            /// paymentChannel.
            /// </summary>
            public string? paymentChannel { get; set; }
            public string? paymentMode { get; set; }
            public string? channelFrom { get; set; }
        }

        public class SessionDetails
        {
            public string? hosId { get; set; }
            public string? docId { get; set; }
            public string? theDay { get; set; }
            public string? startTime { get; set; }
            public string? theDate { get; set; }
        }
    }
}
