/*
 * Wraps a remote booking REST API behind synchronous calls. GetToken trades the client credentials
 * in DraleLorConfiguration for an access token. Every other public method takes that token, sends
 * a JSON POST to one /agent/ endpoint under the configured base URL, and folds the outcome into an
 * ECBaseResponse: StatusCode is 200, 422 or 500, and Data is either a typed reply class or an
 * object with a single message. Only the token has to come first; the code imposes no order among
 * the other calls. All methods share the configuration and one Log, and each builds and disposes
 * its own HttpClient.
 */
using DraleLor.Helpers.Requests;
using DraleLor.Helpers.Responses;
using Logger_.NET_;
using Newtonsoft.Json;
using System.Net.Http.Headers;

namespace DraleLor
{
    public class DraleLorAPIService
    {
        private readonly DraleLorConfiguration configuration;
        /// <summary>
        /// Single logger shared by every method and set up once in the constructor, so all calls on
        /// one instance write their start and end markers, requests and errors to the same folder.
        /// </summary>
        Log log = new Log();

        /// <summary>
        /// The configuration object is kept by reference, not copied, so later changes to its
        /// properties affect the calls made after them.
        /// </summary>
        public DraleLorAPIService(DraleLorConfiguration configuration)
        {
            this.configuration = configuration;
            log.Product = "E-Channelling Service";
            log.AppVersion = "1.0.0";
            log.Vendor = "E-Channelling";
            // Environment.CurrentDirectory is the process working directory at construction time,
            // so logs land under a Logs folder relative to where the process was started, not
            // necessarily beside the executable.
            log.LogPath = $"{Environment.CurrentDirectory}/Logs/EChanneling/";
        }

        /// <summary>
        /// Fetches an access token with a GET whose query carries the grant type, client id and
        /// client secret from configuration. Returns the token string on success, and an empty
        /// string on a non-success status or on any exception, so callers must test for empty
        /// rather than null.
        /// </summary>
        public string GetToken()
        {
            string startMessage = "==== Get Token - START ====";
            string endMessage = "==== Get Token - END ====";
            // ToString() here is the inherited object method, which returns the class's full type
            // name, so every log entry from this service is tagged with that name.
            log.Info(ToString(), startMessage);

            try
            {
                // Configuration values are inserted as-is without URL escaping, so each must
                // already be valid inside a query string; a value containing & or # would split or
                // cut the query.
                string generateTokenURL = $"{configuration.DralelorAPI}/oauth/token?grant_type={configuration.GrantType}&client_id={configuration.ClientID}&client_secret={configuration.ClientSecret}";

                HttpResponseMessage apiResponse;
                // The client is disposed right after Send. Send reads the whole body into memory
                // by default, which is why apiResponse.Content can still be read after the using
                // blocks close.
                using (HttpClient apiClient = new HttpClient())
                {
                    using (var httpRequestMessage = new HttpRequestMessage(new HttpMethod("GET"), generateTokenURL))
                    {
                        apiResponse = apiClient.Send(httpRequestMessage);
                    }
                }

                string contentString = apiResponse.Content.ReadAsStringAsync().Result;
                log.Info("Response", "Token response received with status code: " + apiResponse.StatusCode);
                if (apiResponse.IsSuccessStatusCode)
                {
                    var data = JsonConvert.DeserializeObject<ECSucessTokenData>(contentString);
                    log.Info(ToString(), endMessage);
                    return data.access_token;
                }
                else
                {
                    // On failure only the status code is logged; the body read above is not logged
                    // and is dropped.
                    log.Error("API Error", "Recieved status code: " + apiResponse.StatusCode);
                    log.Info(ToString(), endMessage);
                    return "";
                }

            }
            catch (Exception ex)
            {
                // Every failure ends up here and is reported only through the log: a network
                // error, an unreadable body, or a null parse result when access_token is read.
                log.Error("Exception", ex);
                log.Info(ToString(), endMessage);
                return "";         
            }
        }

        /// <summary>
        /// Posts the configured type and booking channel to /agent/specializations and returns the
        /// specialization map. The result is decided in tiers. An HTTP failure gives 422 with
        /// "Request error". An HTTP success whose body code is not "202" gives 422 with a
        /// method-specific message. Any exception gives 500. Only code "202" yields 200 with the
        /// typed data. Example: an HTTP 200 reply with code "202" and data holding a specialityMap
        /// returns StatusCode 200 with an ECSuccessGetSpecializationData.
        /// </summary>
        public ECBaseResponse GetSpecializations(string token)
        {
            string startMessage = "==== Get Specializations - START ====";
            string endMessage = "==== Get Specializations - END ====";
            log.Info(ToString(), startMessage);

            try
            {
                // The body holds only configuration values, so the result depends on nothing but
                // the token and the settings.
                var requestData = new ECGetSpecializationRequest
                {
                    type = configuration.Type,
                    bookingChannel = configuration.BookingChannel
                };

                log.Info("Request", requestData);

                string GetSpecializationsURL = $"{configuration.DralelorAPI}/agent/specializations";
                HttpResponseMessage apiResponse;
                using (HttpClient apiClient = new HttpClient())
                {
                    using (var httpRequestMessage = new HttpRequestMessage(new HttpMethod("POST"), GetSpecializationsURL))
                    {
                        // TryAddWithoutValidation skips format checks, so an empty token from a
                        // failed GetToken is still sent, and the failure shows up only through the
                        // server's reply.
                        httpRequestMessage.Headers.TryAddWithoutValidation("Authorization", "bearer " + token);

                        httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(requestData));
                        // StringContent defaults to text/plain; the content type is replaced with
                        // application/json so the server reads the body as JSON.
                        httpRequestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");

                        apiResponse = apiClient.Send(httpRequestMessage);
                    }
                }
                var contentString = apiResponse.Content.ReadAsStringAsync().Result;

                if (apiResponse.IsSuccessStatusCode)
                {
                    // ECAPIBaseResponse.data is typed object, so Json.NET keeps it as a JToken.
                    // ToString below renders it back to JSON text, which is then parsed a second
                    // time into the typed reply class. If the body or its data is null, the
                    // NullReferenceException this causes is caught below and reported as 500.
                    var data = JsonConvert.DeserializeObject<ECAPIBaseResponse>(contentString);

                    // A success status alone is not enough: the body's own code must equal the
                    // string "202". For example, HTTP 200 with code "400" still returns 422.
                    if (data.code == "202")
                    {
                        var successData = JsonConvert.DeserializeObject<ECSuccessGetSpecializationData>(data.data.ToString());
                        log.Info(ToString(), endMessage);

                        // StatusCode 200 is set by this code and is not copied from the HTTP
                        // reply; Data holds the typed object itself.
                        return new ECBaseResponse()
                        {
                            StatusCode = 200,
                            Data = successData
                        };
                    }
                    else
                    {
                        log.Info(ToString(), endMessage);
                        // The server's message and detailMessage are dropped here, and the caller
                        // gets only this fixed text.
                        return new ECBaseResponse()
                        {
                            StatusCode = 422,
                            Data = new {
                                message = "Failed to get specializations list"
                            }
                        };
                    }
                }
                else
                {
                    log.Error("API Error", "Recieved status code: " + apiResponse.StatusCode);
                    log.Info(ToString(), endMessage);

                    return new ECBaseResponse()
                    {
                        StatusCode = 422,
                        Data = new
                        {
                            message = "Request error"
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);
                log.Info(ToString(), endMessage);

                // 500 is used only for exceptions, which keeps local failures apart from upstream
                // rejections, which get 422.
                return new ECBaseResponse()
                {
                    StatusCode = 500,
                    Data = new {
                        message = "Request exception"
                    }
                };
            }
        }

        /// <summary>
        /// Same flow as GetSpecializations, including the same request class filled with the
        /// configured type and booking channel. Only the endpoint (/agent/hospitals), the reply
        /// class (ECSuccessGetHospitalData) and the failure message differ.
        /// </summary>
        public ECBaseResponse GetHospitals(string token)
        {
            string startMessage = "==== Get Hospitals - START ====";
            string endMessage = "==== Get Hospitals - END ====";
            log.Info(ToString(), startMessage);

            try
            {
                var requestData = new ECGetSpecializationRequest
                {
                    type = configuration.Type,
                    bookingChannel = configuration.BookingChannel
                };

                log.Info("Request", requestData);


                string GetHospitalsURL = $"{configuration.DralelorAPI}/agent/hospitals";
                HttpResponseMessage apiResponse;
                using (HttpClient apiClient = new HttpClient())
                {
                    using (var httpRequestMessage = new HttpRequestMessage(new HttpMethod("POST"), GetHospitalsURL))
                    {
                        httpRequestMessage.Headers.TryAddWithoutValidation("Authorization", "bearer " + token);

                        httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(requestData));
                        httpRequestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");

                        apiResponse = apiClient.Send(httpRequestMessage);
                    }
                }
                var contentString = apiResponse.Content.ReadAsStringAsync().Result;

                if (apiResponse.IsSuccessStatusCode)
                {
                    var data = JsonConvert.DeserializeObject<ECAPIBaseResponse>(contentString);

                    if (data.code == "202")
                    {
                        var successData = JsonConvert.DeserializeObject<ECSuccessGetHospitalData>(data.data.ToString());
                        log.Info(ToString(), endMessage);

                        return new ECBaseResponse()
                        {
                            StatusCode = 200,
                            Data = successData
                        };
                    }
                    else
                    {
                        log.Info(ToString(), endMessage);

                        return new ECBaseResponse()
                        {
                            StatusCode = 422,
                            Data = new {
                                message = "Failed to get hospital list"
                            }
                        };
                    }
                }
                else
                {
                    log.Error("API Error", "Recieved status code: " + apiResponse.StatusCode);
                    log.Info(ToString(), endMessage);

                    return new ECBaseResponse()
                    {
                        StatusCode = 422,
                        Data = new
                        {
                            message = "Request error"
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);
                log.Info(ToString(), endMessage);

                return new ECBaseResponse()
                {
                    StatusCode = 500,
                    Data = new
                    {
                        message = "Request exception"
                    }
                };
            }
        }

        /// <summary>
        /// Sends the caller's doctor search to /agent/doctorAvailability after overwriting its type
        /// and bookingChannel with configuration values. The caller's object is changed in place,
        /// and any values it held in those two fields are lost.
        /// </summary>
        public ECBaseResponse GetDoctorList(string token, ECGetDoctorListRequest request)
        {
            string startMessage = "==== Get Doctor List - START ====";
            string endMessage = "==== Get Doctor List - END ====";
            log.Info(ToString(), startMessage);

            try
            {
                request.type = configuration.Type;
                request.bookingChannel = configuration.BookingChannel;

                log.Info("Request", request);

                string GetDoctorListURL = $"{configuration.DralelorAPI}/agent/doctorAvailability";
                HttpResponseMessage apiResponse;
                using (HttpClient apiClient = new HttpClient())
                {
                    using (var httpRequestMessage = new HttpRequestMessage(new HttpMethod("POST"), GetDoctorListURL))
                    {
                        httpRequestMessage.Headers.TryAddWithoutValidation("Authorization", "bearer " + token);

                        // The modified caller object is what gets serialized, so the logged
                        // request and the sent body match.
                        httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(request));
                        httpRequestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");

                        apiResponse = apiClient.Send(httpRequestMessage);
                    }
                }
                var contentString = apiResponse.Content.ReadAsStringAsync().Result;

                if (apiResponse.IsSuccessStatusCode)
                {
                    var data = JsonConvert.DeserializeObject<ECAPIBaseResponse>(contentString);

                    if(data.code == "202")
                    {
                        var successData = JsonConvert.DeserializeObject<ECSucessDoctorListData>(data.data.ToString());
                        log.Info(ToString(), endMessage);

                        return new ECBaseResponse()
                        {
                            StatusCode = 200,
                            Data = successData
                        };
                    }
                    else
                    {
                        log.Info(ToString(), endMessage);

                        return new ECBaseResponse()
                        {
                            StatusCode = 422,
                            Data = new {
                                message= "Failed to get doctor list"
                            }
                        };
                    }    
                }
                else
                {
                    log.Error("API Error", "Recieved status code: " + apiResponse.StatusCode);
                    log.Info(ToString(), endMessage);

                    return new ECBaseResponse()
                    {
                        StatusCode = 422,
                        Data = new { 
                            message = "Request error",
                        }
                    };
                }
            }
            catch(Exception ex)
            {
                log.Error("Exception", ex);
                log.Info(ToString(), endMessage);

                return new ECBaseResponse()
                {
                    StatusCode = 500,
                    Data =  new {
                        message = "Request exception"
                    }
                };
            }
        }

        /// <summary>
        /// Posts the caller's request to /agent/doctorSessions. Only bookingChannel is stamped from
        /// configuration, directly on the caller's object; every other field is sent as the caller
        /// set it.
        /// </summary>
        public ECBaseResponse GetSessionsList(string token, ECGetSessionListRequest request)
        {
            string startMessage = "==== Get Sessions List - START ====";
            string endMessage = "==== Get Sessions List - END ====";
            log.Info(ToString(), startMessage);
            try
            {
                request.bookingChannel = configuration.BookingChannel;

                log.Info("Request", request);

                string GetSessionsListURL = $"{configuration.DralelorAPI}/agent/doctorSessions";
                HttpResponseMessage apiResponse;
                using (HttpClient apiClient = new HttpClient())
                {
                    using (var httpRequestMessage = new HttpRequestMessage(new HttpMethod("POST"), GetSessionsListURL))
                    {
                        httpRequestMessage.Headers.TryAddWithoutValidation("Authorization", "bearer " + token);

                        httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(request));
                        httpRequestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");

                        apiResponse = apiClient.Send(httpRequestMessage);
                    }
                }
                var contentString = apiResponse.Content.ReadAsStringAsync().Result;

                if (apiResponse.IsSuccessStatusCode)
                {
                    var data = JsonConvert.DeserializeObject<ECAPIBaseResponse>(contentString);

                    if (data.code == "202")
                    {
                        var successData = JsonConvert.DeserializeObject<ECSuccessSessionData>(data.data.ToString());
                        log.Info(ToString(), endMessage);

                        return new ECBaseResponse()
                        {
                            StatusCode = 200,
                            Data = successData
                        };
                    }
                    else
                    {
                        log.Info(ToString(), endMessage);

                        return new ECBaseResponse()
                        {
                            StatusCode = 422,
                            Data = new {
                                message = "Failed to get sessions list"
                            }
                        };
                    }
                }
                else
                {
                    log.Error("API Error", "Recieved status code: " + apiResponse.StatusCode);
                    log.Info(ToString(), endMessage);

                    return new ECBaseResponse()
                    {
                        StatusCode = 422,
                        Data = new {
                            message = "Request error"
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);
                log.Info(ToString(), endMessage);

                return new ECBaseResponse()
                {
                    StatusCode = 500,
                    Data = new
                    {
                        message = "Request exception"
                    }
                };
            }
        }

        /// <summary>
        /// Asks /agent/nextAppointmentNo for the next appointment number, after stamping
        /// bookingChannel from configuration onto the caller's request. On code "202", Data is an
        /// ECSuccessAppointmentData whose resultMap holds the number.
        /// </summary>
        public ECBaseResponse NextAppointmnetNumber(string token, ECGetNextAppointmentRequest request)
        {
            string startMessage = "==== Get Next Appointment - START ====";
            string endMessage = "==== Get Next Appointment - END ====";
            log.Info(ToString(), startMessage);
            try
            {
                request.bookingChannel = configuration.BookingChannel;
                log.Info("Request", request);

                string NextAppointmentNoURL = $"{configuration.DralelorAPI}/agent/nextAppointmentNo";
                HttpResponseMessage apiResponse;
                using (HttpClient apiClient = new HttpClient())
                {
                    using (var httpRequestMessage = new HttpRequestMessage(new HttpMethod("POST"), NextAppointmentNoURL))
                    {
                        httpRequestMessage.Headers.TryAddWithoutValidation("Authorization", "bearer " + token);

                        httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(request));
                        httpRequestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");

                        apiResponse = apiClient.Send(httpRequestMessage);
                    }
                }
                var contentString = apiResponse.Content.ReadAsStringAsync().Result;
                // This method and the booking methods below log the raw body before the status
                // check. Rejected replies therefore stay visible in the log even though the caller
                // gets only a fixed message.
                log.Info("Response", contentString);

                if (apiResponse.IsSuccessStatusCode)
                {
                    var data = JsonConvert.DeserializeObject<ECAPIBaseResponse>(contentString);

                    if (data.code == "202")
                    {
                        var successData = JsonConvert.DeserializeObject<ECSuccessAppointmentData>(data.data.ToString());
                        log.Info(ToString(), endMessage);

                        return new ECBaseResponse()
                        {
                            StatusCode = 200,
                            Data = successData
                        };
                    }
                    else
                    {
                        log.Info(ToString(), endMessage);

                        return new ECBaseResponse()
                        {
                            StatusCode = 422,
                            Data = new
                            {
                                message = "Failed to get appointment data"
                            }
                        };
                    }
                }
                else
                {
                    log.Error("API Error", "Recieved status code: " + apiResponse.StatusCode);
                    log.Info(ToString(), endMessage);

                    return new ECBaseResponse()
                    {
                        StatusCode = 422,
                        Data = new
                        {
                            message = "Request error"
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);
                log.Info(ToString(), endMessage);

                return new ECBaseResponse()
                {
                    StatusCode = 500,
                    Data = new
                    {
                        message = "Request exception"
                    }
                };
            }
        }

        /// <summary>
        /// Gets the fee from /agent/fee. The caller's payment is replaced by one that holds only
        /// the fixed payment channel, so any payment details the caller set are discarded; the
        /// other fields are sent unchanged.
        /// </summary>
        public ECBaseResponse GetAppointmentFee(string token, ECGetFeeRequest request)
        {
            string startMessage = "==== Get Appointment Fee - START ====";
            string endMessage = "==== Get Appointment Fee - END ====";
            log.Info(ToString(), startMessage);
            try
            {
                request.payment = new ECGetFeeRequest.Payment { paymentChannel = "WEB_REMAPP" };
                log.Info("Request", request);

                string GetAppointmentFeeURL = $"{configuration.DralelorAPI}/agent/fee";
                HttpResponseMessage apiResponse;
                using (HttpClient apiClient = new HttpClient())
                {
                    using (var httpRequestMessage = new HttpRequestMessage(new HttpMethod("POST"), GetAppointmentFeeURL))
                    {
                        httpRequestMessage.Headers.TryAddWithoutValidation("Authorization", "bearer " + token);

                        httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(request));
                        httpRequestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");

                        apiResponse = apiClient.Send(httpRequestMessage);
                    }
                }
                var contentString = apiResponse.Content.ReadAsStringAsync().Result;
                log.Info("Response", contentString);

                if (apiResponse.IsSuccessStatusCode)
                {
                    var data = JsonConvert.DeserializeObject<ECAPIBaseResponse>(contentString);

                    if (data.code == "202")
                    {
                        var successData = JsonConvert.DeserializeObject<ECSuccessFeeData>(data.data.ToString());
                        log.Info(ToString(), endMessage);

                        return new ECBaseResponse()
                        {
                            StatusCode = 200,
                            Data = successData
                        };
                    }
                    else
                    {
                        log.Info(ToString(), endMessage);

                        return new ECBaseResponse()
                        {
                            StatusCode = 422,
                            Data = new {
                                message = "Failed to get appointment fee"
                            }
                        };
                    }
                }
                else
                {
                    log.Error("API Error", "Recieved status code: " + apiResponse.StatusCode);
                    log.Info(ToString(), endMessage);

                    return new ECBaseResponse()
                    {
                        StatusCode = 422,
                        Data = new
                        {
                            message = "Request error"
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);
                log.Info(ToString(), endMessage);

                return new ECBaseResponse()
                {
                    StatusCode = 500,
                    Data = new
                    {
                        message = "Request exception"
                    }
                };
            }
        }

        /// <summary>
        /// Places a provisional booking through /agent/save. Payment is replaced by fixed channel,
        /// mode and source values, overwriting whatever the caller supplied. The rest of the
        /// request is sent as given, and a "202" reply is parsed into ECSuccessTempBookingData.
        /// </summary>
        public ECBaseResponse TempBooking(string token, ECTempBookingRequest request)
        {
            string startMessage = "==== Get Temp Booking - START ====";
            string endMessage = "==== Get Temp Booking - END ====";
            log.Info(ToString(), startMessage);
            try
            {
                request.payment = new ECTempBookingRequest.Payment
                {
                    paymentChannel = "WEB_REMAPP",
                    paymentMode = "REMAPP",
                    channelFrom = "W"
                };

                log.Info("Request",request);

                string TempBookingURL = $"{configuration.DralelorAPI}/agent/save";
                HttpResponseMessage apiResponse;
                using (HttpClient apiClient = new HttpClient())
                {
                    using (var httpRequestMessage = new HttpRequestMessage(new HttpMethod("POST"), TempBookingURL))
                    {
                        httpRequestMessage.Headers.TryAddWithoutValidation("Authorization", "bearer " + token);

                        httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(request));
                        httpRequestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");

                        apiResponse = apiClient.Send(httpRequestMessage);
                    }
                }
                var contentString = apiResponse.Content.ReadAsStringAsync().Result;
                log.Info("Response", contentString);

                if (apiResponse.IsSuccessStatusCode)
                {
                    var data = JsonConvert.DeserializeObject<ECAPIBaseResponse>(contentString);

                    if (data.code == "202")
                    {
                        var successData = JsonConvert.DeserializeObject<ECSuccessTempBookingData>(data.data.ToString());
                        log.Info(ToString(), endMessage);

                        return new ECBaseResponse()
                        {
                            StatusCode = 200,
                            Data = successData
                        };
                    }
                    else
                    {
                        log.Info(ToString(), endMessage);

                        return new ECBaseResponse()
                        {
                            StatusCode = 422,
                            Data = new {
                                message =  "Failed to place temp appointmnet"
                            }
                        };
                    }
                }
                else
                {
                    log.Error("API Error", "Recieved status code: " + apiResponse.StatusCode);
                    log.Info(ToString(), endMessage);

                    return new ECBaseResponse()
                    {
                        StatusCode = 422,
                        Data = new {
                            message = "Request error"
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);
                log.Info(ToString(), endMessage);

                return new ECBaseResponse()
                {
                        StatusCode = 500,
                        Data = new
                        {
                                message = "Request exception"
                        }
                };
            }
        }

        /// <summary>
        /// Confirms a booking by reference through /agent/complete. The request is built here from
        /// ecReference plus the same fixed payment values TempBooking uses. ecReference is not
        /// checked, so a null or empty value is sent as-is and any rejection comes back through the
        /// server's reply.
        /// </summary>
        public ECBaseResponse CompleteBooking(string token, string ecReference)
        {
            string startMessage = "==== Get Complete Booking - START ====";
            string endMessage = "==== Get Complete Booking - END ====";
            log.Info(ToString(), startMessage);
            try
            {
                var request = new ECCompleteBookingRequest();
                request.refNo = ecReference;
                request.payment = new ECCompleteBookingRequest.Payment()
                {
                    paymentChannel = "WEB_REMAPP",
                    paymentMode = "REMAPP",
                    channelFrom = "W"
                };

                log.Info("Request", request);

                string CompleteBookingURL = $"{configuration.DralelorAPI}/agent/complete";
                HttpResponseMessage apiResponse;
                using (HttpClient apiClient = new HttpClient())
                {
                    using (var httpRequestMessage = new HttpRequestMessage(new HttpMethod("POST"), CompleteBookingURL))
                    {
                        httpRequestMessage.Headers.TryAddWithoutValidation("Authorization", "bearer " + token);

                        httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(request));
                        httpRequestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/json");

                        apiResponse = apiClient.Send(httpRequestMessage);
                    }
                }
                var contentString = apiResponse.Content.ReadAsStringAsync().Result;
                log.Info("Response", contentString);

                if (apiResponse.IsSuccessStatusCode)
                {
                    var data = JsonConvert.DeserializeObject<ECAPIBaseResponse>(contentString);

                    if (data.code == "202")
                    {
                        var successData = JsonConvert.DeserializeObject<ECSuccessCompleteBookingData>(data.data.ToString());
                        log.Info(ToString(), endMessage);

                        return new ECBaseResponse()
                        {
                            StatusCode = 200,
                            Data = successData
                        };
                    }
                    else
                    {
                        log.Info(ToString(), endMessage);

                        // Unlike the other methods, a reply with a code other than "202" passes
                        // the server's own message to the caller; if the body had no message, this
                        // value is null.
                        return new ECBaseResponse()
                        {
                            StatusCode = 422,
                            Data = new
                            {
                                message =  data.message
                            }
                        };
                    }
                }
                else
                {
                    log.Error("API Error", "Recieved status code: " + apiResponse.StatusCode);
                    log.Info(ToString(), endMessage);

                    return new ECBaseResponse()
                    {
                        StatusCode = 422,
                        Data = new
                        {
                            message = "Request error"
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception", ex);
                log.Info(ToString(), endMessage);
                
                return new ECBaseResponse()
                {
                    StatusCode = 500,
                    Data = new
                    {
                        message = "Request exception"
                    }
                };
            }
        }
    }
}
