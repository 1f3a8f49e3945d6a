/*
 * Maps string keys to SessionData records, each a flat set of session figures, and the map itself
 * is null when unset. The keys are whatever strings the filler supplies. Int and double fields
 * default to zero, while the VAT, foreign-fee and foreignAmount fields are strings, so any
 * arithmetic on them needs parsing first.
 */
using System.Collections.Generic;

namespace DraleLor.Helpers.Responses
{
    public class ECSuccessSessionData
    {
        public Dictionary<string, SessionData>? result { get; set; }

        public class SessionData
        {
            public int appTimeInterval { get; set; }
            public double hosFee { get; set; }
            public string? docName { get; set; }
            public string? docNo { get; set; }
            public string? docForeignFee { get; set; }
            public int nextNo { get; set; }
            public string? hosId { get; set; }
            public string? remarks { get; set; }
            public string? vatDocCharge { get; set; }
            public double docFee { get; set; }
            public string? hosName { get; set; }
            public string? startTime { get; set; }
            public string? vatHosCharge { get; set; }
            public double amount { get; set; }
            public string? hosForeignFee { get; set; }
            public string? vatDocForeignCharge { get; set; }
            public string? specID { get; set; }
            /// <summary>
            /// maxPatient is an int while activePatient is a string, so comparing the two needs a
            /// parse.
            /// </summary>
            public int maxPatient { get; set; }
            public string? activePatient { get; set; }
            public string? foreignAmount { get; set; }
            public string? appDate { get; set; }
            public string? vatHosForeignCharge { get; set; }
            public string? appDay { get; set; }
        }

    }
}
