// Runs one booking end to end: dotnet run --project examples/Booking -- <api url> <client id> <client secret> <patient name> <phone>
using DraleLor;
using DraleLor.Helpers.Requests;
using DraleLor.Helpers.Responses;
using Newtonsoft.Json;

var service = new DraleLorAPIService(new DraleLorConfiguration
{
    DralelorAPI = args[0], ClientID = args[1], ClientSecret = args[2],
    GrantType = "client_credentials", Type = "AGENT", BookingChannel = "WEB"
});

string token = service.GetToken();
// GetToken reports failure as an empty string rather than an exception, so the run stops here
// before any call goes out without a token.
if (token == "")
{
    Console.WriteLine("GetToken failed");
    return 1;
}

Show<object>("GetSpecializations", service.GetSpecializations(token));
Show<object>("GetHospitals", service.GetHospitals(token));
// The empty request sets no filter, so the first doctor-and-date entry of the whole list is taken.
// First throws if the map is empty.
var doctor = Show<ECSucessDoctorListData>("GetDoctorList", service.GetDoctorList(token, new ECGetDoctorListRequest())).resultMap!.Values.First();
// The session's hospital, doctor, date and start time key the next three calls, so all of them
// refer to this one session.
var session = Show<ECSuccessSessionData>("GetSessionsList", service.GetSessionsList(token, new ECGetSessionListRequest { hosID = doctor.HosCode, docNo = doctor.DoctorNo })).result!.Values.First();
Show<object>("NextAppointmnetNumber", service.NextAppointmnetNumber(token, new ECGetNextAppointmentRequest { hosID = session.hosId, docNo = session.docNo, date = session.appDate, time = session.startTime }));
Show<object>("GetAppointmentFee", service.GetAppointmentFee(token, new ECGetFeeRequest
{
    patient = new ECGetFeeRequest.Patient { patientName = args[3], teleNo = args[4], needSMS = "true" },
    sessionDetails = new ECGetFeeRequest.SessionDetails { hosId = session.hosId, docId = session.docNo, theDay = session.appDay, startTime = session.startTime, theDate = session.appDate }
}));
var held = Show<ECSuccessTempBookingData>("TempBooking", service.TempBooking(token, new ECTempBookingRequest
{
    patient = new ECTempBookingRequest.Patient { patientName = args[3], teleNo = args[4], needSMS = true },
    sessionDetails = new ECTempBookingRequest.SessionDetails { hosId = session.hosId, docId = session.docNo, theDay = session.appDay, startTime = session.startTime, theDate = session.appDate }
}));
// CompleteBooking confirms the refNo of the seat held above. Without the TempBooking step there is
// nothing to complete.
Show<object>("CompleteBooking", service.CompleteBooking(token, held.appointment!.refNo!));
return 0;

// Prints the reply and ends the process with exit code 1 on any status but 200, so callers can
// cast Data without checking it. T must match the runtime type of Data, or the cast throws.
static T Show<T>(string call, ECBaseResponse response)
{
    Console.WriteLine($"{call}: {response.StatusCode} {JsonConvert.SerializeObject(response.Data, Formatting.Indented)}");
    if (response.StatusCode != 200)
        Environment.Exit(1);
    return (T)response.Data;
}
