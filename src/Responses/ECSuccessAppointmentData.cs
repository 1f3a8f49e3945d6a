/*
 * Shape of the next-appointment reply: resultMap carries the number and a needSMS flag.
 */
namespace DraleLor.Helpers.Responses
{
    public class ECSuccessAppointmentData
    {
        public ResultMap resultMap { get; set; }

        public class ResultMap
        {
            public int number { get; set; }
            public bool needSMS { get; set; }
        }
    }
}
