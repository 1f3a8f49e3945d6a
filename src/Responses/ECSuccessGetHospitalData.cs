/*
 * Hospitals reply: hosMap is a string-to-string dictionary read from JSON.
 */
using System.Collections.Generic;

namespace DraleLor.Helpers.Responses
{
    public class ECSuccessGetHospitalData
    {
        public Dictionary<string,string> hosMap { get; set; }
    }
}
