/*
 * Groups patient, session and payment parts into one object, and each part is a nested class that
 * stays null until assigned. Every leaf value is a nullable string, so flags, dates and times are
 * carried as text rather than as typed values.
 */
namespace DraleLor.Helpers.Requests
{
    public class ECGetFeeRequest
    {
        public Patient? patient { get; set; }
        public SessionDetails? sessionDetails { get; set; }
        public Payment? payment { get; set; }

        public class Patient
        {
            public string? member { get; set; }
            /// <summary>
            /// This needSMS is a string, while ECTempBookingRequest.Patient.needSMS is a bool, so
            /// copying between the two needs a conversion.
            /// </summary>
            public string? needSMS { get; set; }
            public string? nsr { get; set; }
            public string? foreign { get; set; }
            public string? teleNo { get; set; }
            public string? title { get; set; }
            public string? patientName { get; set; }
            public string? nid { get; set; }
        }

        public class Payment
        {
            public string? paymentChannel { get; set; }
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
