/*
 * Typed shape of the complete-booking reply's data field, which the service reparses from JSON
 * when the body code is "202". Appointment is the root and nests SessionDetails, Patient, Price
 * and Payment. Json.NET matches these property names to JSON keys without regard to case, and keys
 * missing from the reply leave defaults such as 0, false or null.
 */
namespace DraleLor.Helpers.Responses
{
    public class ECSuccessCompleteBookingData
    {
        public Appointment appointment { get; set; }

        /// <summary>
        /// Root object. sessionDetails, patient, price and payment are null when the reply omits
        /// them, so readers must check them before dereferencing.
        /// </summary>
        public class Appointment
        {
            public string refNo { get; set; }
            public int patientNo { get; set; }
            public int allPatientNo { get; set; }
            public string givenTime { get; set; }
            public bool showPno { get; set; }
            public bool showTime { get; set; }
            public int chRoom { get; set; }
            public int timeInterval { get; set; }
            public bool afterPayment { get; set; }
            public string referenceNumberWithTimeStamp { get; set; }
            public bool isTele { get; set; }
            public SessionDetails sessionDetails { get; set; }
            public Patient patient { get; set; }
            public Price price { get; set; }
            public Payment payment { get; set; }
            public string status { get; set; }
            public bool isnew { get; set; }
        }

        /// <summary>
        /// Patient details as returned in the reply; the text fields are plain strings with no
        /// format checks on this side.
        /// </summary>
        public class Patient
        {
            public bool member { get; set; }
            public bool needSMS { get; set; }
            public bool nsr { get; set; }
            public bool foreign { get; set; }
            public bool isHeavy { get; set; }
            public string teleNo { get; set; }
            public string patientName { get; set; }
            public string nid { get; set; }
            public string email { get; set; }
            public string patientFullNameWithMobile { get; set; }
            public string patientFullName { get; set; }
        }

        /// <summary>
        /// seqNo is a string, not a number, so any leading zeros or letters in it are kept.
        /// </summary>
        public class Payment
        {
            public string paymentMode { get; set; }
            public string paymentChannel { get; set; }
            public string seqNo { get; set; }
        }

        /// <summary>
        /// Same charge fields, names and double types as ECSuccessFeeData.Result, so a fee quote
        /// and the confirmed booking's price can be compared field by field.
        /// </summary>
        public class Price
        {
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

        /// <summary>
        /// The amounts here are int while Price uses double. theDate, theDay and startTime arrive
        /// as strings and are not parsed into dates.
        /// </summary>
        public class SessionDetails
        {
            public string hosId { get; set; }
            public int appTimeInterval { get; set; }
            public int amount { get; set; }
            public int hosAmount { get; set; }
            public int docAmount { get; set; }
            public string docId { get; set; }
            public string specialization { get; set; }
            public string theDate { get; set; }
            public string theDay { get; set; }
            public string startTime { get; set; }
            public string hosLocation { get; set; }
            public string hosName { get; set; }
            public string status { get; set; }
            public bool newApp { get; set; }
            public bool sessionStarted { get; set; }
        }
    }
}
