/*
 * Sends an order to an external print service and records the outcome as order events. PrintOrder
 * writes PrintInProgress, calls SendPrint, then writes PrintSuccessful or PrintFailed. SendPrint
 * turns every failure into false, so only an event-save error reaches the 500 path.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Core.Responses;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Services.Ordering;
using log4net;

namespace RalreVel.Kiosk.WebServer.Api
{
    [RoutePrefix("api")]
    public class PrintController : ApiController
    {
        private readonly IOrderService _orderService;
        private readonly IOrderEventService _orderEventService;
        private readonly ISettingService _settingService;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(object));

        public PrintController(IOrderService orderService, ISettingService settingService, IOrderEventService orderEventService)
        {
            _orderService = orderService;
            _settingService = settingService;
            _orderEventService = orderEventService;
        }

        [HttpGet]
        [Route("order/{orderId}/print")]
        public IHttpActionResult PrintOrder(int orderId)
        {
            try
            {

                 // The in-progress event is saved before the print call, so a slow or hung print
                 // still shows in the log.
                 _orderEventService.Add(orderId, OrderStatus.PrintInProgress);
                _orderEventService.SaveChanges();
                var printSent = SendPrint(orderId);
                _orderEventService.Add(orderId, printSent ? OrderStatus.PrintSuccessful : OrderStatus.PrintFailed);
                _orderEventService.SaveChanges();
                // A failed print is already recorded by the time the 400 is returned.
                if (!printSent)
                    return new StoreResponse(HttpStatusCode.BadRequest, "در هنگام چاپ سفارش خطایی رخ داده است.");

                return Ok(new
                {
                    Message = "Success",
                    orderId = orderId
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
                return InternalServerError();
            }
        }

        #region Private Methods

        /// <summary>
        /// Issues one GET for the order to the print service and returns true only for a success
        /// status. Network errors, timeouts and any other exception are logged and turned into
        /// false.
        /// </summary>
        private bool SendPrint(int orderId)
        {
            try
            {
                using var httpClient = new HttpClient
                {
                    BaseAddress = new Uri(_settingService.PrintServiceUrl),
                    Timeout = TimeSpan.FromSeconds(50)
                };
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));

                using var source = new CancellationTokenSource();
                var token = source.Token;
                try
                {
                    // Blocks on the result; a timeout raised through .Result arrives wrapped in an
                    // exception and is caught by the general handler.
                    using var response = httpClient.GetAsync($"print/order/{orderId}", token).Result;
                    if (response == null || !response.IsSuccessStatusCode)
                    {
                        return false;
                    }
                }
                catch (System.Net.WebException ex)
                {
                    Logger.Error(ex.Message, ex);
                    return false;
                }
                catch (TaskCanceledException ex)
                {
                    Logger.Error(ex.Message, ex);
                    return false;
                }
                catch (Exception ex)
                {
                    // Catches every other exception type, so SendPrint returns false rather than
                    // throwing.
                    Logger.Error(ex.Message, ex);
                    return false;
                }

                Task.WaitAll();
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
                return false;
            }
        }

        #endregion
    }
}
