/*
 * Describes one appointment as a tree: the outer object holds an Appointment, which references
 * Patient, Price, Payment and SessionDetails objects declared beside it. These nested types belong
 * to this class alone and share only names with the request classes. Several fields differ in kind
 * between them; for example, Patient.member is a bool here but a string in the requests. Value
 * fields default to zero or false and object fields to null when unset.
 */
namespace DraleLor.Helpers.Responses
{
    public class ECSuccessTempBookingData
    {
        public Appointment? appointment { get; set; }
        public class Appointment
        {
            public string? refNo { get; set; }
            /// <summary>
            /// patientNo and allPatientNo are ints defaulting to zero, so a zero cannot be told
            /// apart from a number that was never set.
            /// </summary>
            public int patientNo { get; set; }
            public int allPatientNo { get; set; }
            public bool showPno { get; set; }
            public bool showTime { get; set; }
            public int chRoom { get; set; }
            public int timeInterval { get; set; }
            public bool afterPayment { get; set; }
            public string? referenceNumberWithTimeStamp { get; set; }
            public bool isTele { get; set; }
            public SessionDetails? sessionDetails { get; set; }
            public Patient? patient { get; set; }
            public Price? price { get; set; }
            public Payment? payment { get; set; }
            public string? status { get; set; }
            public bool isnew { get; set; }
        }

        /// <summary>
        /// This class is nested beside Appointment rather than inside it, so code names it
        /// ECSuccessTempBookingData.Patient. Its four flags are bools, unlike the string flags in
        /// the request classes.
        /// </summary>
        public class Patient
        {
            public bool member { get; set; }
            public bool needSMS { get; set; }
            public bool nsr { get; set; }
            public bool foreign { get; set; }
            public bool isHeavy { get; set; }
            public string? teleNo { get; set; }
            public string? title { get; set; }
            public string? patientName { get; set; }
            public string? nid { get; set; }
            public string? memberId { get; set; }
            public string? patientFullNameWithMobile { get; set; }
            public string? patientFullName { get; set; }
        }

        public class Payment
        {
            public string? paymentMode { get; set; }
            public string? branchCaode { get; set; }
            public string? paymentChannel { get; set; }
            public string? seqNo { get; set; }
        }

        public class Price
        {
            /// <summary>
            /// Every price figure is a double, so sums of them can carry binary rounding.
            /// totalAmount is stored as given and is not computed from the other fields.
            /// </summary>
            public double totalAmount { get; set; }
            public double nsrFee { get; set; }
            public double charge { get; set; }
            public double hosCharge { get; set; }
            public double hospital_commision { get; set; }
            public double hosChargeWithOutDiscount { get; set; }
            public double hosChargeWithoutVat { get; set; }
            public double docCharge { get; set; }
            public double echCharge { get; set; }
            public double echChargeWithOutDiscount { get; set; }
            public double smsCharge { get; set; }
            public double nbtCharge { get; set; }
            public double vatCharge { get; set; }
            public double agentCharge { get; set; }
            public double docVatPercentage { get; set; }
            public double hosVatPercentage { get; set; }
            public double vatPercentage { get; set; }
            public double doctorVatCharge { get; set; }
            public double hospitalVatCharge { get; set; }
            public double locationPrice { get; set; }
        }

        public class SessionDetails
        {
            public string? hosId { get; set; }
            public int appTimeInterval { get; set; }
            /// <summary>
            /// amount, hosAmount and docAmount are ints here, while Price holds charges as doubles,
            /// so assigning a Price value to them needs an explicit cast that drops any fraction.
            /// </summary>
            public int amount { get; set; }
            public int hosAmount { get; set; }
            public int docAmount { get; set; }
            public string? docId { get; set; }
            public string? theDate { get; set; }
            public string? theDay { get; set; }
            public string? startTime { get; set; }
            public string? hosLocation { get; set; }
            public string? arriveTime { get; set; }
            public bool newApp { get; set; }
            public bool sessionStarted { get; set; }
        }
    }
}
