/*
 * Exposes the kiosk's order endpoints: creating an order with optional customer-club discount,
 * forwarding it to the store, charging it through a POS terminal, and looking up club discounts.
 * An order goes through PreOrder, then PlaceOrder, then Payment, each call keyed by the order id
 * the first one returns. Each step adds an OrderStatus event through the order event service, so
 * the event log holds the order's progress. Club calls share one login token, cached in a static
 * dictionary behind a lock. Payment builds a per-request payment service from settings before it
 * charges.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Web.Http;
using System.Web.Http.Results;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Dtos.Ordering;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Core.Exceptions;
using RalreVel.Kiosk.Core.Responses;
using RalreVel.Kiosk.Core.Settings;
using RalreVel.Kiosk.Data.Repositories;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Services.Ordering;
using RalreVel.Kiosk.Services.Payment;
using RalreVel.Kiosk.Services.Store;
using RalreVel.Kiosk.WebServer.Infrastructure;
using RalreVel.Kiosk.WebServer.Models;
using log4net;

namespace RalreVel.Kiosk.WebServer.Api
{
    [RoutePrefix("api")]
    public class OrderController : ApiController
    {
        #region Const-Field

        private readonly IOrderService _orderService;
        private readonly IOrderEventService _orderEventService;
        private readonly IConnectorFactory _connectorFactory;
        private readonly ISettingService _settingService;
        private readonly IPaymentAccountRepository _paymentAccountRepository;
        /// <summary>
        /// Not injected; InitPaymentPosType assigns it on every Payment call, so it is null until
        /// that method has run.
        /// </summary>
        private IPaymentService _paymentService;
        private readonly IStoreService _storeService;

        /// <summary>
        /// Set with _paymentService in InitPaymentPosType and copied onto the payment result so the
        /// recorded event shows which terminal type handled the charge.
        /// </summary>
        private PaymentPosType _paymentPosType;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(object));
        /// <summary>
        /// Static, so every controller instance and request shares it; it holds at most one entry,
        /// the club token keyed by the time it was fetched.
        /// </summary>
        private static readonly Dictionary<DateTime, string> _token = new Dictionary<DateTime, string>();
        #endregion

        public OrderController(IOrderService orderService, IConnectorFactory connectorFactory, ISettingService settingService, IOrderEventService orderEventService, IPaymentAccountRepository paymentAccountRepository, IStoreService storeService)
        {
            _orderService = orderService;
            _connectorFactory = connectorFactory;
            _settingService = settingService;
            _orderEventService = orderEventService;
            _paymentAccountRepository = paymentAccountRepository;
            _storeService = storeService;
        }

        /// <summary>
        /// Builds and saves a new order from the DTO and returns its Id. If the details carry any
        /// discount, the club is told the discount was used before the order is saved, so a club
        /// failure leaves no saved order. Any exception, including a missing store, returns 500
        /// with the exception.
        /// </summary>
        [HttpPost]
        [Route("order", Name = "PlacePreOrder")]
        public IHttpActionResult PreOrder(OrderDto order)
        {
            try
            {
                // A missing StoreId or an unknown store throws into the catch, which returns 500.
                if (!order.StoreId.HasValue)
                    throw new Exception("StoreId is null");
                var storeId = order.StoreId.Value;
                var storeModel = _storeService.Get(storeId);
                if (storeModel == null)
                    throw new Exception("Store not found");

                // The club discount is the sum of the per-line DiscountPrice values, e.g. lines
                // with 5000 and 0 give 5000. A null OrderDetails throws here and ends as a 500.
                var clubDiscountPrice = order.OrderDetails.Sum(d => d.DiscountPrice);

                // Any positive discount needs a club code; a zero total lets an order through with
                // no code.
                if (clubDiscountPrice > 0 && string.IsNullOrEmpty(order.ClubDiscountCode))
                    throw new Exception("کد و تخفیف باشگاه نامعتبر می باشد مجدد تلاش نمایید");

                // The facture number is taken per store before the order exists.
                var factureNo = _orderService.GetNextFactureNo(storeId);
                var domainOrder = new Order
                {
                    StoreId = storeId,
                    Mobile = order.Mobile,
                    ClientId = order.ClientId,
                    DeliveryPlace = order.DeliveryPlace,
                    Description = order.Description,
                    FactureNo = factureNo,
                    OrderDetails = new List<OrderDetail>()
                };

                foreach (var detailDto in order.OrderDetails)
                {
                    var detail = new OrderDetail
                    {
                        WareId = detailDto.WareId,
                        Quantity = detailDto.Quantity,
                        Price = detailDto.Price,
                        TaxPrice = detailDto.TaxPrice,
                        TaxPercent = detailDto.TaxPercent,
                        DateCreated = DateTime.Now,
                        DiscountPrice = detailDto.DiscountPrice
                    };
                    // Extras are copied only when the list is non-empty, so a line without extras
                    // keeps OrderDetailExtras unset. Extras always get TaxPercent and TaxPrice of
                    // 0, whatever the DTO sent.
                    if (detailDto.OrderDetailExtras != null && detailDto.OrderDetailExtras.Count > 0)
                    {
                        detail.OrderDetailExtras = new List<OrderDetailExtra>();
                        foreach (var extra in detailDto.OrderDetailExtras)
                        {
                            detail.OrderDetailExtras.Add(new OrderDetailExtra
                            {
                                ExtraId = extra.ExtraId,
                                Price = extra.Price,
                                TaxPercent = 0,
                                TaxPrice = 0
                            });
                        }
                    }
                    domainOrder.OrderDetails.Add(detail);
                }

                if (clubDiscountPrice > 0)
                {
                    // TotalPrice is the sum of absolute line totals without extras: lines (50000 ×
                    // 2) and (30000 × 1) give 130000. UsedCredit is the discount sum from above.
                    var discountUsedRequest = new ZennenexClubSetDiscountUsedRequest
                    {
                        DiscountCode = order.ClubDiscountCode,
                        InvoiceId = -1,
                        Phone = order.ClubPhone,
                        TotalPrice = order.OrderDetails.Sum(d => Math.Abs(d.Price * d.Quantity)),
                        UsedCredit = clubDiscountPrice,
                    };

                    // Throws on a missing token, a null body, or a club-side failure; the order
                    // has not been saved yet, so the request ends as a 500.
                    SetClubDiscountUsed(discountUsedRequest);
                }

                // Both the order and store services are saved before the event is written, and the
                // event reads domainOrder.Id only after these saves.
                _orderService.Add(domainOrder);
                _orderService.SaveChanges();
                _storeService.SaveChanges();

                _orderEventService.Add(domainOrder.Id, OrderStatus.WaitingForPlace, "PreOrder");
                _orderEventService.SaveChanges();

                return Ok(new { Id = domainOrder.Id });
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Sends a saved order to its store through a connector and stores the store's order id on
        /// it. Failures inside the connector call return 400 with the message and record
        /// FailedToPlace. Failures before it, such as loading the order or a missing StoreId,
        /// return a bare 500 with no failure event.
        /// </summary>
        [HttpGet]
        [Route("order/{orderId}/place")]
        public IHttpActionResult PlaceOrder(int orderId)
        {
            try
            {
                var order = _orderService.Get(orderId);
                if (!order.StoreId.HasValue)
                    throw new StoreException("StoreId is null");

                // PlacingInProgress is saved before the connector runs, so a crash during placing
                // still leaves that event in the log.
                _orderEventService.Add(orderId, OrderStatus.PlacingInProgress);
                _orderEventService.SaveChanges();

                // The true argument is passed unchanged to the factory; the connector is made for
                // the order's store.
                var connector = _connectorFactory.Create(order.StoreId.Value, true);
                try
                {
                    var result = connector.PlaceOrder(order);
                    // A store order id of zero or less counts as a rejection, and the connector's
                    // message goes back as a 400.
                    if (result.OrderId <= 0)
                    {
                        _orderEventService.Add(orderId, OrderStatus.FailedToPlace,
                            result.Message);
                        _orderEventService.SaveChanges();

                        return new StoreResponse(HttpStatusCode.BadRequest, result.Message);
                    }
                    // StoreOrderId is set on the loaded order, and the SaveChanges after the
                    // Placed event follows it.
                    order.StoreOrderId = result.OrderId;
                    _orderEventService.Add(orderId, OrderStatus.Placed);
                    _orderEventService.SaveChanges();

                    return Ok(new
                    {
                        Message = "Success",
                        OrderCode = result.OrderId
                    });
                }
                catch (Exception ex)
                {
                    // Connector exceptions are recorded with their message and returned as 400, so
                    // the outer 500 path never sees them.
                    _orderEventService.Add(orderId, OrderStatus.FailedToPlace, ex.Message);
                    _orderEventService.SaveChanges();

                    Logger.Error(ex.Message, ex);
                    return new StoreResponse(HttpStatusCode.BadRequest, ex.Message);
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
                return InternalServerError();
            }
        }

        /// <summary>
        /// Charges an order's final price on the configured POS terminal and records Paid or
        /// FailedToPaid. A zero price is marked Paid without touching the terminal. Payment
        /// failures return 400 with a message; setup failures outside the inner try return 500.
        /// </summary>
        [HttpGet]
        [Route("order/payment/{orderId}")]
        [System.Web.Mvc.OutputCache(NoStore = true, Duration = 0)]
        public IHttpActionResult Payment(int orderId)
        {
            try
            {
                // Runs first so _paymentService and _paymentPosType exist before DoPayment. An
                // unknown POS type throws here, before any event is written, and ends as a 500.
                InitPaymentPosType();

                _orderEventService.Add(orderId, OrderStatus.PaymentInProgress);
                _orderEventService.SaveChanges();
                // Also yields the loaded order, which supplies StoreId and Store.StoreBankPosId
                // below.
                var finalPrice = _orderService.GetOrderFinalPrice(orderId, out var order);
                if (finalPrice == 0)
                {
                    _orderEventService.Add(orderId, OrderStatus.Paid);
                    _orderEventService.SaveChanges();
                    return Ok(new
                    {
                        Message = "Success"
                    });
                }
                try
                {
                    // The setting is cast directly to the enum; a value with no matching case
                    // reaches the default branch and throws inside the inner try, so it is
                    // recorded as FailedToPaid.
                    var paymentAccountType = (PaymentAccountType)_settingService.PaymentAccountType;

                    List<int> priceList = null;
                    switch (paymentAccountType)
                    {
                        // With the default account, no split list is sent and the whole price goes
                        // to one account.
                        case PaymentAccountType.DefaultAccount:
                            priceList = null;
                            break;
                        case PaymentAccountType.PerStore:
                            // Accounts whose IsDeleted is false or null are kept, ordered by
                            // AccountOrder; the price list below follows this order position by
                            // position.
                            var paymentAccountList = _paymentAccountRepository.GetMany(a => a.IsDeleted != true).OrderBy(a => a.AccountOrder).ToList();

                            // The order's store must own at least one account; otherwise a 400
                            // returns with no failure event added.
                            if(!paymentAccountList.Any(a => a.StoreId == order.StoreId))
                            {
                                Logger.Error("StoreId is not in defined PaymentAccounts");
                                return new StoreResponse(HttpStatusCode.BadRequest, "شماره رستوران در لیست حسابهای پرداخت موجود نمی باشد.");
                            }

                            priceList = new List<int>();

                            foreach (var paymentAccount in paymentAccountList)
                            {
                                // One amount per account, aligned with the account order. Accounts
                                // for stores 3, 7, 9 and an order from store 7 at 120000 give [0,
                                // 120000, 0]. Each account matching the store gets the full price.
                                priceList.Add(paymentAccount.StoreId == order.StoreId ? finalPrice : 0);
                            }

                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    var result = _paymentService.DoPayment(orderId, finalPrice, paymentAccountType, priceList);

                    // These fields are set on the result before it is stored with the event, so
                    // both outcomes record account type, POS type and the store's bank POS id.
                    result.PaymentAccountType = paymentAccountType;
                    result.PaymentPosType = _paymentPosType;
                    result.StoreBankPosId = order.Store.StoreBankPosId;
                    if (result.Result == PaymentResultType.Succeed)
                    {
                        _orderEventService.Add(orderId, OrderStatus.Paid, result);
                        // The store's POS id is copied onto the order only on success; the
                        // SaveChanges that follows saves it with the Paid event.
                        order.StoreBankPosId = order.Store.StoreBankPosId;
                        _orderEventService.SaveChanges();

                        return Ok(new
                        {
                            Message = "Success"
                        });
                    }
                    else
                    {
                        _orderEventService.Add(orderId, OrderStatus.FailedToPaid, result);
                        _orderEventService.SaveChanges();
                        return new StoreResponse(HttpStatusCode.BadRequest, result.Message);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text goes into the event log, but the caller gets only a fixed
                    // message.
                    _orderEventService.Add(orderId, OrderStatus.FailedToPaid, ex.Message);
                    _orderEventService.SaveChanges();

                    Logger.Error(ex.Message, ex);
                    return new StoreResponse(HttpStatusCode.BadRequest, "خطایی در هنگام عملیات پرداخت پیش آمده است.");
                }
            }
            catch (Exception ex)
            {
                // Reached only by failures outside the inner try, such as InitPaymentPosType or
                // the first event save.
                Logger.Error(ex.Message, ex);
                return InternalServerError();
            }
        }

        /// <summary>
        /// Asks the club for the discount a code gives on a total. Every outcome, including
        /// exceptions, returns 200 with DiscountPrice, Phone and Message, and a non-zero
        /// DiscountPrice means success. The result is later sent back to PreOrder as line discounts
        /// and the club code.
        /// </summary>
        [HttpGet]
        [Route("order/GetClubDiscountPrice/{discountCode}/{orderTotalPrice}")]
        public IHttpActionResult GetClubDiscountPrice(string discountCode , int orderTotalPrice)
        {
            try
            {
                // Every call pauses the request thread for one second before doing anything else.
                Thread.Sleep(1000);
                // Without a configured club user name, no token is fetched and a zero discount
                // comes back with a settings message.
                if (string.IsNullOrEmpty(ConfigurationManager.AppSettings["CustomerClubUserName"]))
                {
                    return Ok(new
                    {
                        DiscountPrice = 0,
                        Phone = "",
                        Message = "لطفا تنظیمات باشگاه را وارد نمایید"
                    });
                }

                // An empty token is not checked here; the request is then sent with an empty
                // bearer value.
                var token = GetToken();

                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(ConfigurationManager.AppSettings["CustomerClubURI"]);
                    client.DefaultRequestHeaders.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                    // Both route values are put into the query string as received.
                    var requestUri =
                        $"/api/DiscountCode/GetDiscount?discountCode={discountCode}&totalPrice={orderTotalPrice}";

                    // Results are awaited by blocking on .Result, so the request thread waits for
                    // the club.
                    var response = client.GetAsync(requestUri).Result;

                    var result = response.Content.ReadAsAsync<ZennenexClubResultDto<ZennenexClubDiscountResultDto>>().Result;
                    if (result == null)
                        throw new Exception("The response ResultDto is null");

                    // Both the HTTP status and the body's IsSuccessfull flag must pass; the first
                    // result's RemainDiscount and Phone are returned.
                    if (response.IsSuccessStatusCode && result.IsSuccessfull)
                    {
                        return Ok(new
                        {
                            DiscountPrice = result.Results.First().RemainDiscount,
                            Phone = result.Results.First().Phone,
                            Message = ""
                        });
                    }
                    // The club's own error message is preferred and a fixed message is the
                    // fallback.
                    return Ok(new
                    {
                        DiscountPrice = 0,
                        Phone = "",
                        Message = !string.IsNullOrEmpty(result?.ErrorMessage) ? result?.ErrorMessage : "خطایی در هنگام ارتباط با باشگاه مشتریان رخ داده است"
                    });
                }
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, goes back in Message with a zero
                // discount.
                return Ok(new
                {
                    DiscountPrice = 0,
                    Phone = "",
                    Message = ex.ToString()
                });
            }
        }

        /// <summary>
        /// Tells the club that a discount code was spent, and throws on an empty token, a null
        /// response body, or any club failure, so the caller's save never runs. The timeout is five
        /// minutes.
        /// </summary>
        private void SetClubDiscountUsed(ZennenexClubSetDiscountUsedRequest discountUsedRequest)
        {
            var token = GetToken();
            if (string.IsNullOrEmpty(token))
            {
                throw new Exception("توکن نامعتبر می باشد");
            }

            using (var client = new HttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                client.BaseAddress = new Uri(ConfigurationManager.AppSettings["CustomerClubURI"]);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                var response = client.PostAsJsonAsync("/api/DiscountCode/SetDiscountUsed", discountUsedRequest).Result;
                var result = response.Content.ReadAsAsync<ZennenexClubResultDto<ZennenexClubDefaultResult>>().Result;
                if (result == null)
                    throw new Exception("The response ResultDto is null");

                // Success needs both a success status and IsSuccessfull; anything else throws with
                // the club's message or a fixed fallback.
                if (response.IsSuccessStatusCode && result.IsSuccessfull)
                    return;

                throw new Exception(
                    !string.IsNullOrEmpty(result?.ErrorMessage) ? result?.ErrorMessage : "خطایی در هنگام ارتباط با باشگاه مشتریان رخ داده است");
            }
        }

        /// <summary>
        /// Returns the cached club token if it was fetched within the last 23 hours, otherwise logs
        /// in again. A failed login gives "" and caches nothing, so the next call tries again.
        /// </summary>
        private string GetToken()
        {
            // Requests arriving together take turns, so only one of them logs in.
            lock (_token)
            {
                if (_token.Count != 0)
                {
                    var item = _token.Single();
                    // Fetched at 08:00, the token is still reused at 07:00 the next day (cutoff
                    // 08:00) but refetched at 07:01.
                    if (item.Key >= DateTime.Now.AddHours(-23.0))
                    {
                        return item.Value;
                    }
                }
                // Clearing before the fetch keeps the dictionary at one entry, which the Single
                // call above needs.
                _token.Clear();
                var newToken = FetchNewToken();
                if (string.IsNullOrEmpty(newToken))
                {
                    return "";
                }
                _token.Add(DateTime.Now, newToken);
                return newToken;
            }
        }

        /// <summary>
        /// Logs in to the club with credentials from app settings and returns the first result's
        /// token, or "" when the status or IsSuccessfull flag fails. A null body throws instead.
        /// </summary>
        private string FetchNewToken()
        {
            string token = "";

            using (var client = new HttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                client.BaseAddress = new Uri(ConfigurationManager.AppSettings["CustomerClubURI"]);

                var response = client.PostAsJsonAsync("/api/User/LoginByCredential", new LoginCredential
                {
                    CustomerId = ConfigurationManager.AppSettings["CustomerId"],
                    UserName = ConfigurationManager.AppSettings["CustomerClubUserName"],
                    Password = ConfigurationManager.AppSettings["CustomerClubPassword"],
                }).Result;

                var loginToken = response.Content.ReadAsAsync<ZennenexClubResultDto<ZennenexClubLoginToken>>().Result;

                if (loginToken == null)
                    throw new Exception("The response ResultDto is null");

                if (response.IsSuccessStatusCode && loginToken.IsSuccessfull)
                {
                    token = loginToken.Results.First().Token;
                }
            }

            return token;
        }

        #region Other Methods

        /// <summary>
        /// Builds the payment service that matches the configured POS type, pointing it at the
        /// configured terminal address. Some types take a fixed second constructor argument. A
        /// value with no case throws ArgumentOutOfRangeException.
        /// </summary>
        private void InitPaymentPosType()
        {
            var terminalAddress = _settingService.PosTerminalAddress;
            _paymentPosType = (PaymentPosType)_settingService.PaymentPosType;
            switch (_paymentPosType)
            {
                case PaymentPosType.EghtesadeNovin:
                    _paymentService = new EghtesadeNovinPaymentService(terminalAddress, 9053);
                    break;
                case PaymentPosType.Saderat:
                    _paymentService = new SaderatPaymentService(terminalAddress);
                    break;
                case PaymentPosType.Melli:
                    _paymentService = new MelliPaymentService(terminalAddress, 8888);
                    break;
                case PaymentPosType.Saman:
                    _paymentService = new SamanPaymentService(terminalAddress);
                    break;
                case PaymentPosType.Parsian:
                    _paymentService = new ParsianPaymentService(terminalAddress);
                    break;
                case PaymentPosType.BehPardakht:
                    _paymentService = new BehpardakhtService(terminalAddress);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
