// Stand-in for the customer club server (not served here): only the calls the kiosk site makes, answered from its own data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace RalreVel.Kiosk.Stubs.CustomerClub
{
    /// <summary>
    /// HTTP server on 127.0.0.1:port. Tests may start it in-process; Program starts it as a console program.
    /// Credit deductions are kept in memory; the data file is only read.
    /// </summary>
    public class ClubServer : IDisposable
    {
        public const string BadCredentialMessage = "نام کاربری یا رمز عبور نامعتبر است";
        public const string UnauthorizedMessage = "توکن نامعتبر است";
        public const string UnknownCodeMessage = "کد تخفیف نامعتبر است";
        public const string UsedUpCodeMessage = "اعتبار کد تخفیف به پایان رسیده است";
        public const string PhoneMismatchMessage = "شماره تلفن با کد تخفیف همخوانی ندارد";
        public const string BadCreditMessage = "مبلغ استفاده شده بیش از اعتبار کد تخفیف است";
        public const string BadRequestMessage = "درخواست نامعتبر است";

        private static readonly TimeSpan TokenLifetime = TimeSpan.FromHours(24);

        private readonly ClubData _data;
        private readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();
        private readonly object _lock = new object();
        private readonly HttpListener _listener = new HttpListener();
        private Thread _thread;
        private bool _stopped;

        public ClubServer(int port, string dataFile)
        {
            Port = port;
            _data = ClubData.Load(dataFile);
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Prefixes.Add($"http://localhost:{port}/");
        }

        public int Port { get; }

        public string BaseAddress => $"http://127.0.0.1:{Port}/";

        /// <summary>
        /// Remaining credit of a code, or null for an unknown code.
        /// </summary>
        public int? GetCredit(string code)
        {
            lock (_lock)
                return FindCode(code)?.Credit;
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = "CustomerClubServer" };
            _thread.Start();
        }

        public void Stop()
        {
            if (_stopped)
                return;
            _stopped = true;
            _listener.Close();
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            int status;
            object result;
            try
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var path = request.Url.AbsolutePath.TrimEnd('/');
                result = Handle(request.HttpMethod, path, request, body, out status);
            }
            catch (JsonException)
            {
                status = 400;
                result = Fail<DefaultResult>(BadRequestMessage);
            }
            catch (Exception ex)
            {
                status = 500;
                result = Fail<DefaultResult>(ex.Message);
            }

            try
            {
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
                response.StatusCode = status;
                response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception)
            {
                // client went away
            }
        }

        private object Handle(string method, string path, HttpListenerRequest request, string body, out int status)
        {
            status = 200;
            if (method == "POST" && Same(path, "/api/User/LoginByCredential"))
                return Login(JsonConvert.DeserializeObject<LoginCredential>(body), ref status);

            if (method == "GET" && Same(path, "/api/DiscountCode/GetDiscount"))
            {
                if (!Authorized(request))
                {
                    status = 401;
                    return Fail<DiscountResult>(UnauthorizedMessage);
                }
                if (!int.TryParse(request.QueryString["totalPrice"], out var totalPrice) || totalPrice < 0)
                {
                    status = 400;
                    return Fail<DiscountResult>(BadRequestMessage);
                }
                return GetDiscount(request.QueryString["discountCode"], totalPrice);
            }

            if (method == "POST" && Same(path, "/api/DiscountCode/SetDiscountUsed"))
            {
                if (!Authorized(request))
                {
                    status = 401;
                    return Fail<DefaultResult>(UnauthorizedMessage);
                }
                var used = JsonConvert.DeserializeObject<SetDiscountUsedRequest>(body);
                if (used == null)
                {
                    status = 400;
                    return Fail<DefaultResult>(BadRequestMessage);
                }
                return SetDiscountUsed(used);
            }

            status = 404;
            return Fail<DefaultResult>("Not found: " + method + " " + path);
        }

        private ResultDto<LoginToken> Login(LoginCredential credential, ref int status)
        {
            var user = credential == null
                ? null
                : _data.Users.FirstOrDefault(u => u.CustomerId == credential.CustomerId
                                                  && u.UserName == credential.UserName
                                                  && u.Password == credential.Password);
            if (user == null)
            {
                status = 401;
                return Fail<LoginToken>(BadCredentialMessage);
            }

            var token = Guid.NewGuid().ToString("N");
            lock (_lock)
                _tokens[token] = DateTime.UtcNow.Add(TokenLifetime);
            return Success(new LoginToken { Token = token });
        }

        private ResultDto<DiscountResult> GetDiscount(string code, int totalPrice)
        {
            lock (_lock)
            {
                var discountCode = FindCode(code);
                if (discountCode == null)
                    return Fail<DiscountResult>(UnknownCodeMessage);
                if (discountCode.Credit <= 0)
                    return Fail<DiscountResult>(UsedUpCodeMessage);

                return Success(new DiscountResult
                {
                    RemainDiscount = Math.Min(discountCode.Credit, totalPrice),
                    Phone = discountCode.Phone
                });
            }
        }

        private ResultDto<DefaultResult> SetDiscountUsed(SetDiscountUsedRequest used)
        {
            lock (_lock)
            {
                var discountCode = FindCode(used.DiscountCode);
                if (discountCode == null)
                    return Fail<DefaultResult>(UnknownCodeMessage);
                if (discountCode.Credit <= 0)
                    return Fail<DefaultResult>(UsedUpCodeMessage);
                if (!string.IsNullOrEmpty(used.Phone) && used.Phone != discountCode.Phone)
                    return Fail<DefaultResult>(PhoneMismatchMessage);

                var credit = used.UsedCredit.GetValueOrDefault();
                if (credit <= 0 || credit > discountCode.Credit || credit > used.TotalPrice)
                    return Fail<DefaultResult>(BadCreditMessage);

                discountCode.Credit -= credit;
                return Success(new DefaultResult());
            }
        }

        private bool Authorized(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"];
            const string scheme = "Bearer ";
            if (header == null || !header.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
                return false;

            var token = header.Substring(scheme.Length).Trim();
            lock (_lock)
                return _tokens.TryGetValue(token, out var expires) && expires > DateTime.UtcNow;
        }

        private ClubDiscountCode FindCode(string code)
        {
            if (string.IsNullOrEmpty(code))
                return null;
            return _data.DiscountCodes.FirstOrDefault(c => string.Equals(c.Code, code, StringComparison.OrdinalIgnoreCase));
        }

        private static bool Same(string path, string route)
        {
            return string.Equals(path, route, StringComparison.OrdinalIgnoreCase);
        }

        private static ResultDto<T> Success<T>(T item)
        {
            return new ResultDto<T> { IsSuccessfull = true, Results = new List<T> { item } };
        }

        private static ResultDto<T> Fail<T>(string message)
        {
            return new ResultDto<T> { IsSuccessfull = false, ErrorMessage = message };
        }
    }
}
