/*
 * Typed shape of the fee reply's data field, reparsed by GetAppointmentFee when the body code is
 * "202".
 */
namespace DraleLor.Helpers.Responses
{
    public class ECSuccessFeeData
    {
        public Result result { get; set; }

        /// <summary>
        /// Every charge is a double, and a key missing from the reply reads as 0, which cannot be
        /// told apart from a real zero charge. The fields match ECSuccessCompleteBookingData.Price
        /// one for one.
        /// </summary>
        public class Result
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
    }
}
