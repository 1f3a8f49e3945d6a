/*
 * Maps string keys to DocData records of nine strings each, and the map is null when unset. Unlike
 * the other response classes, DocData uses PascalCase property names, so any case-sensitive name
 * matching sees AppDate, not appDate.
 */
using System.Collections.Generic;

namespace DraleLor.Helpers.Responses
{
    public class ECSucessDoctorListData
    {
        public Dictionary<string, DocData>? resultMap { get; set; }

        public class DocData
        {
            public string? AppDate { get; set; }
            public string? AppDay { get; set; }
            public string? HosName { get; set; }
            public string? HosCode { get; set; }
            public string? SpecializationId { get; set; }
            public string? HosTown { get; set; }
            public string? DocName { get; set; }
            public string? DoctorNo { get; set; }
            public string? SpecName { get; set; }
        }
    }
}
