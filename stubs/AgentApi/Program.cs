// Stand-in for the agent booking API, which can't be had here: a small in-memory catalogue of
// hospitals, specialities, doctors and dated sessions, and the bookings placed with it, served in
// the shapes that DraleLorAPIService sends and reads. The one client it accepts is in appsettings.json.
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Nodes;
using DraleLor.Helpers.Requests;
using DraleLor.Helpers.Responses;

Build(args).Run();

public partial class Program
{
    record Hospital(string Id, string Name, string Town);
    record Doctor(string No, string Name, string SpecId);
    record Session(string HosId, string DocNo, string Date, string StartTime, int HosFee, int DocFee, int Interval, int MaxPatient);
    record Booking(Session Session, int PatientNo, JsonObject Appointment);
    record ChannelRequest(string? bookingChannel);
    record CompleteRequest(string? refNo, ECTempBookingRequest.Payment? payment);

    const int BookingCharge = 250, SmsCharge = 50;
    const double VatRate = 0.18;

    static readonly Dictionary<string, string> specialities = new() { ["S1"] = "Cardiology", ["S2"] = "Paediatrics" };
    static readonly Hospital[] hospitals = { new("H1", "City Hospital", "Colombo"), new("H2", "Hill Clinic", "Kandy") };
    static readonly Doctor[] doctors = { new("D1", "Anura Perera", "S1"), new("D2", "Nimali Silva", "S2") };
    static readonly Session[] sessions =
    {
        new("H1", "D1", "2027-01-10", "09:00", 500, 2000, 10, 20),
        new("H2", "D1", "2027-01-11", "17:30", 400, 2000, 15, 2),
        new("H1", "D2", "2027-01-10", "14:00", 500, 1800, 10, 20),
        new("H2", "D2", "2027-01-12", "08:00", 400, 1800, 12, 20)
    };

    public static WebApplication Build(string[] args)
    {
        var app = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory }).Build();
        var client = app.Configuration.GetSection("Client");
        var tokens = new ConcurrentDictionary<string, bool>();
        var bookings = new Dictionary<string, Booking>();
        int Count(Session s) => bookings.Values.Count(b => b.Session == s);

        app.MapGet("/oauth/token", (string? grant_type, string? client_id, string? client_secret) =>
        {
            if (grant_type != client["GrantType"] || client_id != client["Id"] || client_secret != client["Secret"])
                return Results.Unauthorized();
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = true;
            return Results.Ok(new { access_token = token, token_type = "bearer", expires_in = 3600, scope = "agent" });
        });

        app.Use(async (context, next) =>
        {
            string auth = context.Request.Headers.Authorization.ToString();
            if (context.Request.Path.StartsWithSegments("/agent") && !(auth.StartsWith("bearer ", StringComparison.OrdinalIgnoreCase) && tokens.ContainsKey(auth[7..])))
                context.Response.StatusCode = 401;
            else
                await next(context);
        });
        var agent = app.MapGroup("/agent");

        agent.MapPost("/specializations", (ChannelRequest req) =>
            string.IsNullOrEmpty(req.bookingChannel) ? NoChannel() : Ok(new { specialityMap = specialities }));

        agent.MapPost("/hospitals", (ChannelRequest req) =>
            string.IsNullOrEmpty(req.bookingChannel) ? NoChannel() : Ok(new { hosMap = hospitals.ToDictionary(h => h.Id, h => h.Name) }));

        // page is 1-based and offset is the number of doctors a page.
        agent.MapPost("/doctorAvailability", (ECGetDoctorListRequest req) =>
        {
            if (string.IsNullOrEmpty(req.bookingChannel)) return NoChannel();
            var found = sessions.Select(s => (s, hos: Hos(s), doc: Doc(s)))
                .Where(x => Given(req.hosID, x.s.HosId) && Given(req.specID, x.doc.SpecId) && Given(req.date, x.s.Date)
                    && (string.IsNullOrEmpty(req.name) || x.doc.Name.Contains(req.name, StringComparison.OrdinalIgnoreCase)))
                .DistinctBy(x => (x.s.HosId, x.s.DocNo, x.s.Date));
            if (int.TryParse(req.page, out int page) && int.TryParse(req.offset, out int size))
                found = found.Skip((page - 1) * size).Take(size);
            return Ok(new
            {
                resultMap = found.ToDictionary(x => $"{x.s.HosId}-{x.s.DocNo}-{x.s.Date}", x => new ECSucessDoctorListData.DocData
                {
                    AppDate = x.s.Date, AppDay = Day(x.s), HosName = x.hos.Name, HosCode = x.hos.Id, HosTown = x.hos.Town,
                    SpecializationId = x.doc.SpecId, SpecName = specialities[x.doc.SpecId], DocName = x.doc.Name, DoctorNo = x.doc.No
                })
            });
        });

        agent.MapPost("/doctorSessions", (ECGetSessionListRequest req) =>
        {
            if (string.IsNullOrEmpty(req.bookingChannel)) return NoChannel();
            var found = sessions.Where(s => s.HosId == req.hosID && s.DocNo == req.docNo && Given(req.date, s.Date)
                && Given(req.specID, Doc(s).SpecId));
            lock (bookings)
                return Ok(new
                {
                    result = found.ToDictionary(s => $"{s.HosId}-{s.DocNo}-{s.Date}-{s.StartTime}", s => new ECSuccessSessionData.SessionData
                    {
                        hosId = s.HosId, hosName = Hos(s).Name, docNo = s.DocNo,
                        docName = Doc(s).Name, specID = Doc(s).SpecId,
                        appDate = s.Date, appDay = Day(s), startTime = s.StartTime, appTimeInterval = s.Interval, maxPatient = s.MaxPatient,
                        hosFee = s.HosFee, docFee = s.DocFee, amount = s.HosFee + s.DocFee,
                        nextNo = Count(s) + 1, activePatient = Count(s).ToString()
                    })
                });
        });

        agent.MapPost("/nextAppointmentNo", (ECGetNextAppointmentRequest req) =>
        {
            if (string.IsNullOrEmpty(req.bookingChannel)) return NoChannel();
            var s = Find(req.hosID, req.docNo, req.date, req.time);
            if (s == null) return UnknownSession();
            lock (bookings)
                return Count(s) >= s.MaxPatient ? Full() : Ok(new { resultMap = new { number = Count(s) + 1, needSMS = true } });
        });

        agent.MapPost("/fee", (ECGetFeeRequest req) =>
        {
            var s = Find(req.sessionDetails?.hosId, req.sessionDetails?.docId, req.sessionDetails?.theDate, req.sessionDetails?.startTime);
            return s == null ? UnknownSession() : Ok(new { result = Price(s, req.patient?.needSMS == "true") });
        });

        agent.MapPost("/save", (ECTempBookingRequest req) =>
        {
            var p = req.patient;
            if (string.IsNullOrEmpty(p?.patientName) || string.IsNullOrEmpty(p.teleNo))
                return Reject("400", "patientName and teleNo are required");
            var s = Find(req.sessionDetails?.hosId, req.sessionDetails?.docId, req.sessionDetails?.theDate, req.sessionDetails?.startTime);
            if (s == null) return UnknownSession();
            lock (bookings)
            {
                int patientNo = Count(s) + 1;
                if (patientNo > s.MaxPatient) return Full();
                string refNo = $"EC{bookings.Count + 1:D6}";
                var appointment = JsonSerializer.SerializeToNode(new
                {
                    refNo, patientNo, allPatientNo = patientNo, timeInterval = s.Interval, showPno = true, showTime = true,
                    sessionDetails = new
                    {
                        hosId = s.HosId, hosName = Hos(s).Name, hosLocation = Hos(s).Town,
                        docId = s.DocNo, theDate = s.Date, theDay = Day(s), startTime = s.StartTime, appTimeInterval = s.Interval,
                        amount = s.HosFee + s.DocFee, hosAmount = s.HosFee, docAmount = s.DocFee
                    },
                    patient = new
                    {
                        member = p.member == "true", p.needSMS, nsr = p.nsr == "true", foreign = p.foreign == "true",
                        p.teleNo, p.title, p.patientName, p.nid
                    },
                    price = Price(s, p.needSMS),
                    req.payment,
                    status = "PENDING"
                })!.AsObject();
                bookings[refNo] = new Booking(s, patientNo, appointment);
                return Ok(new { appointment });
            }
        });

        agent.MapPost("/complete", (CompleteRequest req) =>
        {
            lock (bookings)
            {
                if (req.refNo == null || !bookings.TryGetValue(req.refNo, out var booking))
                    return Reject("404", $"No booking with refNo {req.refNo}");
                if ((string?)booking.Appointment["status"] == "BOOKED")
                    return Reject("400", $"Booking {req.refNo} is already completed");
                booking.Appointment["status"] = "BOOKED";
                booking.Appointment["givenTime"] = TimeOnly.Parse(booking.Session.StartTime).AddMinutes((booking.PatientNo - 1) * booking.Session.Interval).ToString("HH:mm");
                booking.Appointment["payment"] = JsonSerializer.SerializeToNode(req.payment);
                return Ok(new { appointment = booking.Appointment });
            }
        });

        return app;
    }

    static Session? Find(string? hosId, string? docNo, string? date, string? time) =>
        sessions.FirstOrDefault(s => s.HosId == hosId && s.DocNo == docNo && s.Date == date && Given(time, s.StartTime));

    static Hospital Hos(Session s) => hospitals.First(h => h.Id == s.HosId);

    static Doctor Doc(Session s) => doctors.First(d => d.No == s.DocNo);

    static bool Given(string? wanted, string value) => string.IsNullOrEmpty(wanted) || wanted == value;

    static string Day(Session s) => DateOnly.Parse(s.Date).DayOfWeek.ToString();

    static object Price(Session s, bool needSMS)
    {
        int sms = needSMS ? SmsCharge : 0;
        double vat = BookingCharge * VatRate;
        return new { docCharge = s.DocFee, hosCharge = s.HosFee, echCharge = BookingCharge, smsCharge = sms, vatCharge = vat, totalAmount = s.DocFee + s.HosFee + BookingCharge + sms + vat };
    }

    static IResult Ok(object data) => Results.Ok(new { code = "202", data });

    static IResult Reject(string code, string message) => Results.Ok(new { code, message });

    static IResult NoChannel() => Reject("400", "bookingChannel is required");

    static IResult UnknownSession() => Reject("404", "No such session");

    static IResult Full() => Reject("400", "The session is full");
}
