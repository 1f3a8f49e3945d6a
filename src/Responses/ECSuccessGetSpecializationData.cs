/*
 * Specializations reply: specialityMap is a string-to-string dictionary read from JSON.
 */
using System.Collections.Generic;

namespace DraleLor.Helpers.Responses
{
    public class ECSuccessGetSpecializationData
    {
        public Dictionary<string,string> specialityMap { get; set; }
    }
}
