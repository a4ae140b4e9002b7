/*
 * Wraps the calls a client makes to a remote authentication server: listing a user's methods,
 * fetching a registration token, starting online, QR and offline authentications, validating
 * codes, changing a grid PIN and checking a heartbeat. Each request method builds its own
 * HttpClient and resets the process-wide ServicePointManager certificate callback and protocol
 * set. It then posts form fields to server_url plus a fixed path, blocks on the result and hands
 * back the raw response body. Any failure comes back as its exception message rather than a throw.
 * DoAuth draws a fresh transaction id from GetTransIdSp, while the QR, offline and validation
 * calls take one from the caller. The nested classes give Newtonsoft.Json shapes to read those
 * bodies into.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using Newtonsoft.Json;
namespace SolbeLor
{
    class RestEngine
    {
        
        /// <summary>
        /// Sent as the trans_str form field by DoAuth, both QR calls, both offline validations,
        /// DoOfflineAuth and ValidateDoAuthQr.
        /// </summary>
        private static readonly string trans_str = "Windows Login";
        /// <summary>
        /// Sent as the sp_code field in every form-based request; CheckHeartbeat sends no form and
        /// so never includes it.
        /// </summary>
        private static readonly string sp_code = "YOUR_SP_CODE";
        /// <summary>
        /// JsonProperty maps the lowercase keys onto these properties. Code is a string here but a
        /// long in Obsato_API_Response, so a non-numeric code can be read into this class but would
        /// fail to deserialize into that one.
        /// </summary>
        public class Obsato_API_Heartbeat
        {
            [JsonProperty("failure")]
            public string Failure { get; set; }

            [JsonProperty("code")]
            public string Code { get; set; }

            [JsonProperty("result")]
            public string Result { get; set; }
        }

        /// <summary>
        /// Posts id_sp, uid_sp, sp_code and a fixed user_ip to /Get2famethodsv2/ and returns the
        /// body unparsed. ResultData and ResponseData are shapes that such a body can be read into.
        /// </summary>
        public static string Get2faMethods(string server_url, string auth_key, string id_sp, string uid_sp)
        {
            
            string result = "";
            // A new HttpClient is created on every call and disposed with its response when the
            // call returns. No timeout is set, so the default timeout of HttpClient applies.
            using var httpClient = new HttpClient();
            // ServicePointManager is static, so this callback replaces any earlier one for the
            // whole process. Every request method assigns an identical lambda, so the order in
            // which they run does not change the result. The lambda accepts a certificate only
            // when the platform reports no policy errors.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
            // This is also process-wide and is overwritten on each call, so other code that sets
            // SecurityProtocol gets its value replaced.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
           | System.Net.SecurityProtocolType.Tls11
           | System.Net.SecurityProtocolType.Tls12;
       
            httpClient.DefaultRequestHeaders.Accept.Clear();
            // The key goes into the header exactly as given, with no scheme prefix added. This
            // runs before the try block, so if the header value is rejected the exception reaches
            // the caller instead of coming back as text.
            httpClient.DefaultRequestHeaders.Add("Authorization", auth_key);
            var values = new Dictionary<string, string>
                {
                   { "id_sp", id_sp },
                   { "uid_sp", uid_sp },
                   { "sp_code", sp_code },
                   { "user_ip", "0.0.0.0"}
                };
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, server_url + "/Get2famethodsv2/") { Content = new FormUrlEncodedContent(values) };
                // .Result blocks the calling thread until the response arrives. A transport
                // failure surfaces as an AggregateException, whose own message is the generic
                // wrapper text and not the inner error.
                using var response = httpClient.SendAsync(request).Result;
                // A non-2xx status throws HttpRequestException here and its message is returned by
                // the catch, so result is only assigned from a success response.
                response.EnsureSuccessStatusCode();
                if (response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            {
                // Errors and real bodies share the string return type. Callers tell them apart
                // only by the content, for example with CheckSubstring.
                return ex.Message.ToString();
            }

            return result;
        }
        /// <summary>
        /// Uses the same form fields as Get2faMethods but posts them to /getregtoken/. Errors come
        /// back as message text in the same way.
        /// </summary>
        public static string GetRegToken(string server_url, string auth_key, string id_sp, string uid_sp)
        {

            string result = "";
            using var httpClient = new HttpClient();
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
           | System.Net.SecurityProtocolType.Tls11
           | System.Net.SecurityProtocolType.Tls12;

            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Add("Authorization", auth_key);
            var values = new Dictionary<string, string>
                {
                   { "id_sp", id_sp },
                   { "uid_sp", uid_sp },
                   { "sp_code", sp_code },
                   { "user_ip", "0.0.0.0"}
                };
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, server_url + "/getregtoken/") { Content = new FormUrlEncodedContent(values) };
                using var response = httpClient.SendAsync(request).Result;
                response.EnsureSuccessStatusCode();
                if (response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }

            return result;
        }

        /// <summary>
        /// IsDefault is an int and not a bool, so JSON numbers bind to it directly.
        /// </summary>
        public class Device
        {
            public string Alias { get; set; }
            public int IsDefault { get; set; }
        }
        public class EnforceAuthType
        {
            public string AuthMode { get; set; }
            public string AuthType { get; set; }
        }
        /// <summary>
        /// Holds the user's devices, the online and offline method lists, and the preferred mode
        /// and types, all read by matching property names.
        /// </summary>
        public class ResultData
        {
            public Device[] DevList { get; set; }
            public string[] OnlineAuth { get; set; }
            public string[] OfflineAuth { get; set; }
            public string PAuthMode { get; set; }
            public string PAuthTypeOnline { get; set; }
            public string PAuthTypeOffline { get; set; }
            /// <summary>
            /// Typed as JToken rather than the EnforceAuthType class, so any JSON shape (object,
            /// array or string) is kept as-is. It can be converted later with
            /// ToObject&lt;EnforceAuthType&gt;() when it is an object.
            /// </summary>
            public Newtonsoft.Json.Linq.JToken EnforceAuthType { get; set; }
        }

        /// <summary>
        /// Has no JsonProperty attributes, so keys bind by Newtonsoft's name matching, which also
        /// accepts case-insensitive matches. Data holds text, and turning it into ResultData takes
        /// a separate deserialize of that text.
        /// </summary>
        public class ResponseData
        {
           
            public string Failure { get; set; }
            public string Code { get; set; }
            public string Result { get; set; }
            public string Data { get; set; }
        }




        /// <summary>
        /// Code is a long, so a numeric JSON code binds directly and values beyond int range still
        /// fit.
        /// </summary>
        public class Obsato_API_Response
        {
            [JsonProperty("failure")]
            public string Failure { get; set; }

            [JsonProperty("code")]
            public long Code { get; set; }

            [JsonProperty("result")]
            public string Result { get; set; }
        }
        /// <summary>
        /// Uses RandomNumberGenerator with rejection sampling, so every value in the range is
        /// equally likely. The result is a decimal string with no padding, from 1 to 999999998
        /// inclusive.
        /// </summary>
        public static string GetTransIdSp()
        {
            int min = 1;
            int max = 999999999;
            // range = 999999998. Because this is max minus min rather than that plus one,
            // 999999999 itself is never produced.
            uint range = (uint)(max - min);
            // uint.MaxValue % 999999998 is 294967303, so limit = 4294967295 - 294967303 =
            // 3999999992. Accepted values 0..3999999991 cover each remainder exactly four times,
            // which removes modulo bias.
            uint limit = uint.MaxValue - (uint.MaxValue % range);
            byte[] buffer = new byte[4];
            uint value;
            using (var rng = RandomNumberGenerator.Create())
            {
                // About 6.9% of draws (294967304 of 2^32) fall at or above limit and are redrawn,
                // so the loop usually ends on its first pass.
                do
                {
                    rng.GetBytes(buffer);
                    value = BitConverter.ToUInt32(buffer, 0);
                } while (value >= limit);
            }
            // For example, value 3000000005 gives 3000000005 % 999999998 = 11, and adding min
            // gives 12, returned as "12".
            int randomNumber = (int)(min + value % range);
            return randomNumber.ToString();
        }

        /// <summary>
        /// Starts an authentication by posting to /doauth/ with the requested auth_mode, real_time
        /// set to "True" and a new transaction id from GetTransIdSp. That id is not returned, so
        /// the caller only sees it if the response body carries it.
        /// </summary>
        public static string DoAuth(string server_url, string auth_key, string id_sp, string uid_sp, string authMode)
        {
           
            string result = "";
            using var httpClient = new HttpClient();
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
           | System.Net.SecurityProtocolType.Tls11
           | System.Net.SecurityProtocolType.Tls12;
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Add("Authorization", auth_key);
            // Each call to DoAuth draws a new trans_id_sp, so two calls with the same user still
            // send different ids.
            var values = new Dictionary<string, string>
                {
                   
                   { "id_sp", id_sp },
                   { "uid_sp", uid_sp },
                   { "trans_id_sp", GetTransIdSp().ToString() },
                   { "auth_mode", authMode},
                   { "real_time", "True" },
                   { "trans_str", trans_str },
                   { "sp_code", sp_code },
                   { "user_ip", "0.0.0.0"}
                };
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, server_url + "/doauth/") { Content = new FormUrlEncodedContent(values) };
                using var response = httpClient.SendAsync(request).Result;
                response.EnsureSuccessStatusCode();
                if (response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }

            return result;
        }

        /// <summary>
        /// Sends the same fields as DoAuth but uses the caller's trans_id_sp and posts to
        /// /doauthqr/. Because the caller supplies the id, a later ValidateDoAuthQr can send the
        /// same one.
        /// </summary>
        public static string DoAuthQR(string server_url, string auth_key, string id_sp, string uid_sp, string authMode, string trans_id_sp)
        {

            string result = "";
            using var httpClient = new HttpClient();
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
           | System.Net.SecurityProtocolType.Tls11
           | System.Net.SecurityProtocolType.Tls12;
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Add("Authorization", auth_key);
            var values = new Dictionary<string, string>
                {

                   { "id_sp", id_sp },
                   { "uid_sp", uid_sp },
                   { "trans_id_sp", trans_id_sp },
                   { "auth_mode", authMode},
                   { "real_time", "True" },
                   { "trans_str", trans_str },
                   { "sp_code", sp_code },
                   { "user_ip", "0.0.0.0"}
                };
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, server_url + "/doauthqr/") { Content = new FormUrlEncodedContent(values) };
                using var response = httpClient.SendAsync(request).Result;
                response.EnsureSuccessStatusCode();
                if (response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }

            return result;
        }

        /// <summary>
        /// Sends a form identical to DoAuthQR; only the path differs, /doauthqrcode/.
        /// </summary>
        public static string DoAuthQRNew(string server_url, string auth_key, string id_sp, string uid_sp, string authMode, string trans_id_sp)
        {

            string result = "";
            using var httpClient = new HttpClient();
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
           | System.Net.SecurityProtocolType.Tls11
           | System.Net.SecurityProtocolType.Tls12;
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Add("Authorization", auth_key);
            var values = new Dictionary<string, string>
                {

                   { "id_sp", id_sp },
                   { "uid_sp", uid_sp },
                   { "trans_id_sp", trans_id_sp },
                   { "auth_mode", authMode},
                   { "real_time", "True" },
                   { "trans_str", trans_str },
                   { "sp_code", sp_code },
                   { "user_ip", "0.0.0.0"}
                };
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, server_url + "/doauthqrcode/") { Content = new FormUrlEncodedContent(values) };
                using var response = httpClient.SendAsync(request).Result;
                response.EnsureSuccessStatusCode();
                if (response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }

            return result;
        }

        /// <summary>
        /// Posts to /doofflineauth/ with otpType and otpMode in camelCase keys and no auth_mode or
        /// real_time. The transaction id comes from the caller.
        /// </summary>
        public static string DoOfflineAuth(string server_url, string auth_key, string id_sp, string uid_sp, string otp_type, string otp_mode, string trans_id_sp)
        {

            string result = "";
            using var httpClient = new HttpClient();
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
           | System.Net.SecurityProtocolType.Tls11
           | System.Net.SecurityProtocolType.Tls12;
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Add("Authorization", auth_key);
            var values = new Dictionary<string, string>
                {

                   { "id_sp", id_sp },
                   { "uid_sp", uid_sp },
                   { "trans_id_sp", trans_id_sp },
                   { "trans_str", trans_str },

                   { "otpType", otp_type},
                   { "otpMode", otp_mode },
                   { "sp_code", sp_code },
                   { "user_ip", "0.0.0.0"}
                };
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, server_url + "/doofflineauth/") { Content = new FormUrlEncodedContent(values) };
                using var response = httpClient.SendAsync(request).Result;
                response.EnsureSuccessStatusCode();
                if (response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }

            return result;
        }

        /// <summary>
        /// Submits the caller's ciphertext together with the transaction id to /validatofflineotp/
        /// and returns the server's verdict as raw text.
        /// </summary>
        public static string DoOfflineValidate(string server_url, string auth_key, string id_sp, string uid_sp, string ciphertext, string trans_id_sp)
        {
            string result = "";
            using var httpClient = new HttpClient();
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
           | System.Net.SecurityProtocolType.Tls11
           | System.Net.SecurityProtocolType.Tls12;
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Add("Authorization", auth_key);
            // The ciphertext parameter is sent under the key cypher_text, spelled as the server
            // expects it here.
            var values = new Dictionary<string, string>
                {
                   { "id_sp", id_sp },
                   { "uid_sp", uid_sp },
                   { "trans_id_sp", trans_id_sp },
                   { "trans_str", trans_str },
                   { "cypher_text", ciphertext},
                   { "sp_code", sp_code },
                   { "user_ip", "0.0.0.0"}
                };
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, server_url + "/validatofflineotp/") { Content = new FormUrlEncodedContent(values) };
                using var response = httpClient.SendAsync(request).Result;
                response.EnsureSuccessStatusCode();
                if (response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }

            return result;
        }
        /// <summary>
        /// Sends a form identical to DoOfflineValidate, cypher_text included, but posts it to
        /// /totpAuth/.
        /// </summary>
        public static string DoOfflineValidateTotp(string server_url, string auth_key, string id_sp, string uid_sp, string ciphertext, string trans_id_sp)
        {
            string result = "";
            using var httpClient = new HttpClient();
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
           | System.Net.SecurityProtocolType.Tls11
           | System.Net.SecurityProtocolType.Tls12;
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Add("Authorization", auth_key);
            var values = new Dictionary<string, string>
                {
                   { "id_sp", id_sp },
                   { "uid_sp", uid_sp },
                   { "trans_id_sp", trans_id_sp },
                   { "trans_str", trans_str },
                   { "cypher_text", ciphertext},
                   { "sp_code", sp_code },
                   { "user_ip", "0.0.0.0"}
                };
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, server_url + "/totpAuth/") { Content = new FormUrlEncodedContent(values) };
                using var response = httpClient.SendAsync(request).Result;
                response.EnsureSuccessStatusCode();
                if (response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }

            return result;
        }
        /// <summary>
        /// Wraps a single payload string from a QR authentication reply.
        /// </summary>
        public class doauth_qr_result_payload
        {
            [JsonProperty("payload")]
            public string Payload { get; set; }
        }

        /// <summary>
        /// Each of the four keys binds to a string through JsonProperty. Fields missing from the
        /// JSON stay null.
        /// </summary>
        public class doauth_qr_result_payload_data
        {
            [JsonProperty("data1")]
            public string Data1 { get; set; }

            [JsonProperty("atg")]
            public string Atg { get; set; }

            [JsonProperty("token")]
            public string Token { get; set; }

            [JsonProperty("account")]
            public string Account { get; set; }
        }
        /// <summary>
        /// Posts the id, user, transaction id, trans_str and sp_code to /validDoAuthQr/, with no
        /// auth_mode or cypher_text. It should carry the same trans_id_sp given to the QR call it
        /// follows.
        /// </summary>
        public static string ValidateDoAuthQr(string server_url, string auth_key, string id_sp, string uid_sp, string trans_id_sp)
        {

            string result = "";
            using var httpClient = new HttpClient();
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
           | System.Net.SecurityProtocolType.Tls11
           | System.Net.SecurityProtocolType.Tls12;
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Add("Authorization", auth_key);
            var values = new Dictionary<string, string>
                {

                   { "id_sp", id_sp },
                   { "uid_sp", uid_sp },
                   { "trans_id_sp", trans_id_sp },
                   { "trans_str", trans_str },
                   
                   { "sp_code", sp_code },
                   { "user_ip", "0.0.0.0"}
                };
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, server_url + "/validDoAuthQr/") { Content = new FormUrlEncodedContent(values) };
                using var response = httpClient.SendAsync(request).Result;
                response.EnsureSuccessStatusCode();
                if (response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }

            return result;
        }
        /// <summary>
        /// Unlike the other calls, this one sends a GET with no body and no Authorization header,
        /// to /heartbeat/. The body can be read into Obsato_API_Heartbeat.
        /// </summary>
        public static string CheckHeartbeat(string server_url, string auth_key, string id_sp)
        {
            string result = "";
            using var httpClient = new HttpClient();
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
           | System.Net.SecurityProtocolType.Tls11
           | System.Net.SecurityProtocolType.Tls12;
            try
            {
                // A failing status or an unreachable host returns the exception message, so a
                // non-empty string does not by itself mean the server is up.
                var request = new HttpRequestMessage(HttpMethod.Get, server_url + "/heartbeat/") ;
                using var response = httpClient.SendAsync(request).Result;
                response.EnsureSuccessStatusCode();
                if (response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }

            return result;
        }

        /// <summary>
        /// Posts the new pin and x_digit to /changeGridPin/. It returns the body, or the exception
        /// message on failure.
        /// </summary>
        public static string ChangeGridPIN(
            string server_url,
            string auth_key,
            string id_sp,
            string uid_sp,
            string pin,
            string x_digit)
        {
            string result = "";
            using var httpClient = new HttpClient();
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
            System.Net.ServicePointManager.SecurityProtocol =
                System.Net.SecurityProtocolType.Tls
                | System.Net.SecurityProtocolType.Tls11
                | System.Net.SecurityProtocolType.Tls12;
      
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Add("Authorization", auth_key);
            // X-Digit is sent as a form field in the body, not as an HTTP header, despite its
            // header-like name.
            var values = new Dictionary<string, string>
                {
                   { "id_sp", id_sp },
                   { "uid_sp", uid_sp },
                   { "pin", pin },
                   { "X-Digit", x_digit },
                   { "sp_code", sp_code },
                   { "user_ip", "0.0.0.0"}
                };
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post,
                    server_url + "/changeGridPin/") { Content = new FormUrlEncodedContent(values) };
                using var response = httpClient.SendAsync(request).Result;
                response.EnsureSuccessStatusCode();
                if (response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }

            return result;
        }

        /// <summary>
        /// Used to test a returned string for a marker, since these methods return bodies and error
        /// messages alike as strings.
        /// </summary>
        public static bool CheckSubstring(string input, string searchString)
        {
            // string.Contains is ordinal and case-sensitive. An empty searchString returns true, a
            // null searchString throws ArgumentNullException, and a null input throws
            // NullReferenceException.
            return input.Contains(searchString);
        }
    }
}
