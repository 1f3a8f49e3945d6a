/*
 * Exercises DraleLorAPIService over HTTP against the in-memory agent API of stubs/AgentApi, which
 * the AgentApi fixture starts once and every test in the class shares. Each test makes its own
 * service and token, then checks what comes back: 200 with a typed Data on success, 422 with a
 * message when the stub rejects a request, and 500 when no server answers. Bookings persist in the
 * shared stub and the test order is not fixed, so the tests that count or place bookings each use
 * a different session.
 */
using System.Net;
using System.Net.Sockets;
using DraleLor.Helpers.Requests;
using DraleLor.Helpers.Responses;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DraleLor.Tests
{
    /// <summary>The booking API stand-in of stubs/AgentApi, started once on a free port of 127.0.0.1.</summary>
    public sealed class AgentApi : IDisposable
    {
        /// <summary>
        /// Port 0 has the OS pick a free port, and Service reads the address actually bound from
        /// App.Urls, which holds it once StartAsync has run.
        /// </summary>
        public readonly WebApplication App = Program.Build(new[] { "--urls", "http://127.0.0.1:0" });

        public AgentApi() => App.StartAsync().Wait();

        public void Dispose() => App.StopAsync().Wait();
    }

    public class DraleLorAPIServiceTests : IClassFixture<AgentApi>
    {
        private readonly AgentApi api;

        public DraleLorAPIServiceTests(AgentApi api) => this.api = api;

        /// <summary>
        /// The defaults are the client the stub accepts. Any other secret makes GetToken fail, and
        /// an empty channel makes the catalogue endpoints reject the request.
        /// </summary>
        private DraleLorAPIService Service(string secret = "agent-secret", string channel = "WEB") => new(new DraleLorConfiguration
        {
            DralelorAPI = api.App.Urls.First(), GrantType = "client_credentials", ClientID = "agent", ClientSecret = secret, Type = "AGENT", BookingChannel = channel
        });

        /// <summary>
        /// Reads Data as JSON so that any response type works, and gives null when Data has no
        /// message.
        /// </summary>
        private static string? Message(ECBaseResponse response) => (string?)JObject.FromObject(response.Data)["message"];

        /// <summary>
        /// Checks the exact runtime type of Data as well as the status.
        /// </summary>
        private static T Success<T>(ECBaseResponse response)
        {
            Assert.Equal(200, response.StatusCode);
            return Assert.IsType<T>(response.Data);
        }

        [Fact]
        public void GetTokenGivesATokenToTheConfiguredClientOnly()
        {
            Assert.NotEqual("", Service().GetToken());
            // A refused client comes back as an empty token, not as an exception.
            Assert.Equal("", Service("wrong").GetToken());
        }

        [Fact]
        public void GetSpecializationsAndGetHospitalsGiveTheirMaps()
        {
            var service = Service();
            string token = service.GetToken();
            Assert.Equal("Cardiology", Success<ECSuccessGetSpecializationData>(service.GetSpecializations(token)).specialityMap["S1"]);
            Assert.Equal("Hill Clinic", Success<ECSuccessGetHospitalData>(service.GetHospitals(token)).hosMap["H2"]);
        }

        [Fact]
        public void GetDoctorListFiltersByName()
        {
            var service = Service();
            // Name matching is partial and case-insensitive. Adding H2 narrows D2's two dates down
            // to the single Kandy one.
            var doctors = Success<ECSucessDoctorListData>(service.GetDoctorList(service.GetToken(), new ECGetDoctorListRequest { name = "nimali", hosID = "H2" })).resultMap!;
            var doctor = Assert.Single(doctors.Values);
            Assert.Equal(("D2", "2027-01-12", "Kandy"), (doctor.DoctorNo, doctor.AppDate, doctor.HosTown));
        }

        [Fact]
        public void GetSessionsListGivesTheDoctorsSessionsAtTheHospital()
        {
            var service = Service();
            var session = Assert.Single(Success<ECSuccessSessionData>(service.GetSessionsList(service.GetToken(), new ECGetSessionListRequest { hosID = "H1", docNo = "D1" })).result!.Values);
            Assert.Equal(("2027-01-10", "09:00", 2500.0), (session.appDate, session.startTime, session.amount));
        }

        [Fact]
        public void NextAppointmnetNumberAndGetAppointmentFeeDescribeTheSession()
        {
            var service = Service();
            string token = service.GetToken();
            // No time is sent, so any start time matches. No test books this session, so the next
            // number is 1 whatever order the tests run in.
            var next = Success<ECSuccessAppointmentData>(service.NextAppointmnetNumber(token, new ECGetNextAppointmentRequest { hosID = "H2", docNo = "D2", date = "2027-01-12" }));
            Assert.Equal(1, next.resultMap.number);

            var fee = Success<ECSuccessFeeData>(service.GetAppointmentFee(token, new ECGetFeeRequest
            {
                patient = new ECGetFeeRequest.Patient { needSMS = "true" },
                sessionDetails = new ECGetFeeRequest.SessionDetails { hosId = "H2", docId = "D2", theDate = "2027-01-12" }
            })).result;
            // The stub adds a booking charge of 250, an SMS charge of 50 and 18% VAT on the
            // booking charge only: 1800 + 400 + 250 + 50 + 45 = 2545.
            Assert.Equal((1800, 400, 50, 2545.0), (fee.docCharge, fee.hosCharge, fee.smsCharge, fee.totalAmount));
        }

        [Fact]
        public void TempBookingHoldsASeatThatCompleteBookingBooksOnce()
        {
            var service = Service();
            string token = service.GetToken();
            var held = Success<ECSuccessTempBookingData>(service.TempBooking(token, new ECTempBookingRequest
            {
                patient = new ECTempBookingRequest.Patient { patientName = "Kamal Fernando", teleNo = "0771234567" },
                sessionDetails = new ECTempBookingRequest.SessionDetails { hosId = "H1", docId = "D2", theDate = "2027-01-10", startTime = "14:00" }
            })).appointment!;
            Assert.Equal(("PENDING", "Kamal Fernando"), (held.status, held.patient!.patientName));

            var booked = Success<ECSuccessCompleteBookingData>(service.CompleteBooking(token, held.refNo!)).appointment;
            // givenTime is the start time plus (patientNo - 1) intervals. As the only booking on
            // this session the patient is number 1, so it stays 14:00. REMAPP is the payment mode
            // the service sends, and the stub stores it as given.
            Assert.Equal((held.refNo, "BOOKED", "14:00", "REMAPP"), (booked.refNo, booked.status, booked.givenTime, booked.payment.paymentMode));

            var again = service.CompleteBooking(token, held.refNo!);
            // The stub refuses a second completion, and the service reports 422 with the stub's
            // own message.
            Assert.Equal(422, again.StatusCode);
            Assert.Contains(held.refNo!, Message(again));
        }

        [Fact]
        public void FailuresComeBackAsStatusCodesWithAMessage()
        {
            // The empty channel makes the catalogue calls fail. /fee and /save don't check the
            // channel, so they get a 2030 date that matches no session, and the refNo matches no
            // booking.
            var noChannel = Service(channel: "");
            string token = noChannel.GetToken();
            var rejected = new[]
            {
                (noChannel.GetSpecializations(token), "Failed to get specializations list"),
                (noChannel.GetHospitals(token), "Failed to get hospital list"),
                (noChannel.GetDoctorList(token, new ECGetDoctorListRequest()), "Failed to get doctor list"),
                (noChannel.GetSessionsList(token, new ECGetSessionListRequest { hosID = "H1", docNo = "D1" }), "Failed to get sessions list"),
                (noChannel.NextAppointmnetNumber(token, new ECGetNextAppointmentRequest { hosID = "H1", docNo = "D1", date = "2027-01-10" }), "Failed to get appointment data"),
                (noChannel.GetAppointmentFee(token, new ECGetFeeRequest { sessionDetails = new ECGetFeeRequest.SessionDetails { hosId = "H1", docId = "D1", theDate = "2030-01-01" } }), "Failed to get appointment fee"),
                (noChannel.TempBooking(token, new ECTempBookingRequest { patient = new ECTempBookingRequest.Patient { patientName = "A", teleNo = "1" }, sessionDetails = new ECTempBookingRequest.SessionDetails { hosId = "H1", docId = "D1", theDate = "2030-01-01" } }), "Failed to place temp appointmnet"),
                (noChannel.CompleteBooking(token, "EC999999"), "No booking with refNo EC999999"),
                (noChannel.GetHospitals("never-issued"), "Request error")
            };
            // Most calls replace the stub's message with their own fixed text. CompleteBooking
            // passes the stub's message through, and the never-issued token, refused with 401
            // before any endpoint runs, gives Request error.
            foreach (var (response, message) in rejected)
                Assert.Equal((422, message), (response.StatusCode, Message(response)));

            // Takes a free port and releases it at once, so nothing listens there and connections
            // are refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var closed = new DraleLorAPIService(new DraleLorConfiguration { DralelorAPI = $"http://127.0.0.1:{port}" });
            // A connection failure gives an empty token here, and 500 with Request exception for
            // the other calls.
            Assert.Equal("", closed.GetToken());
            var failed = closed.GetSpecializations("token");
            Assert.Equal((500, "Request exception"), (failed.StatusCode, Message(failed)));
        }
    }
}
