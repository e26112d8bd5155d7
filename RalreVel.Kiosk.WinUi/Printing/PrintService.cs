/*
 * A small HTTP endpoint built on HttpListener. Start opens the listener and a background thread
 * whose Listen loop hands each request to Answer, which strips the base path, matches the route
 * and picks the status code. PrintOrder reads the order and the printer settings inside a short
 * Autofac scope, builds the PrintModel, then runs the print on the UI thread through
 * Control.Invoke, blocking the listener thread until it is done. Stop closes the listener, which
 * makes GetContext throw and ends the loop.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Autofac;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Printer;
using RalreVel.Kiosk.Printer.Models;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Services.Ordering;
using log4net;

namespace RalreVel.Kiosk.WinUi.Printing
{
    /// <summary>
    /// Answers GET print/order/{orderId} under the given address (the setting PrintServiceUrl) by
    /// printing the order's receipt on the UI thread of the given control: 200 when printed, 404
    /// when the order is unknown, 500 when printing fails. Requests are answered one at a time.
    /// </summary>
    public class PrintService
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(object));
        /// <summary>
        /// Accepts "print/order/42" or "print/order/42/" in any case and captures the digits. Any
        /// other path fails the match.
        /// </summary>
        private static readonly Regex Route = new Regex(@"^print/order/(\d+)/?$", RegexOptions.IgnoreCase);

        private readonly HttpListener _listener = new HttpListener();
        private readonly Control _uiThread;
        private readonly string _basePath;

        public PrintService(string url, Control uiThread)
        {
            _uiThread = uiThread;
            var prefix = url.TrimEnd('/') + "/";
            // For that prefix _basePath is "/kiosk/". Answer cuts it off each request path, so
            // Route sees only what follows.
            _basePath = new Uri(prefix).AbsolutePath;
            _listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            _listener.Start();
            // A background thread does not keep the process alive after the window closes.
            new Thread(Listen) { IsBackground = true, Name = "PrintService" }.Start();
            Logger.Info("Print service listening at " + _listener.Prefixes.First());
        }

        public void Stop()
        {
            _listener.Close();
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
                    // Stop closed the listener.
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            // NotFound stays when the route fails, and also when the digits overflow int.
            // "print/order/99999999999" matches Route, but int.TryParse fails, giving 404.
            var status = HttpStatusCode.NotFound;
            try
            {
                // "/kiosk/print/order/42" with the 7-character base gives "print/order/42". The
                // method is checked first, so a POST gets 405 whatever its path.
                var match = Route.Match(context.Request.Url.AbsolutePath.Substring(_basePath.Length));
                if (context.Request.HttpMethod != "GET")
                    status = HttpStatusCode.MethodNotAllowed;
                else if (match.Success && int.TryParse(match.Groups[1].Value, out var orderId))
                    status = PrintOrder(orderId);
            }
            catch (Exception e)
            {
                // This catches failures in matching, in the order lookup and in printing,
                // including exceptions rethrown from the UI thread by Invoke.
                Logger.Error(e.Message, e);
                status = HttpStatusCode.InternalServerError;
            }
            // Only the status is sent; no body is written.
            context.Response.StatusCode = (int)status;
            context.Response.Close();
        }

        private HttpStatusCode PrintOrder(int orderId)
        {
            PrintModel printModel;
            string printerName, paperSize;
            int leftMargin;

            // The scope is disposed before printing, so only the model and plain setting values
            // are used past it.
            using (var scope = IocContainer.Container.BeginLifetimeScope())
            {
                var orderService = scope.Resolve<IOrderService>();
                var settingService = scope.Resolve<ISettingService>();

                var order = orderService.Get(orderId);
                if (order == null)
                {
                    Logger.Warn("Print: order " + orderId + " not found");
                    return HttpStatusCode.NotFound;
                }

                printModel = GetPrintModel(order, orderService, settingService);
                printerName = settingService.PrinterName;
                paperSize = settingService.PrinterPaperSize;
                leftMargin = settingService.PrintLeftMargin;
            }

            // Invoke waits for the print to finish on the control's thread. An exception thrown
            // there reaches this thread and becomes a 500 in Answer.
            _uiThread.Invoke((Action)(() =>
                new FacturePrinter().PrintAccountingStandardFacture(printModel, printerName, paperSize, leftMargin)));

            Logger.Info("Print: order " + orderId + " printed");
            return HttpStatusCode.OK;
        }

        private static PrintModel GetPrintModel(Order order, IOrderService orderService, ISettingService settingService)
        {
            // Of the three totals, only the tax is used.
            orderService.GetOrderTotalPrices(order, out _, out var taxPrice, out _);

            // Extra prices are summed per detail, with null counted as 0, then multiplied by
            // quantity. Extras of 5 and null on a detail of quantity 3 give 15. A missing ware
            // prints an empty name.
            return new PrintModel
            {
                RestaurantName = order.Store?.Name,
                FactureNumber = order.FactureNo,
                FactureId = order.Id,
                MobileNumber = order.Mobile,
                MemberName = settingService.PrintMemberWord,
                TaxPrice = taxPrice,
                TotalExtrasPrice = order.OrderDetails.Sum(d => d.OrderDetailExtras.Sum(x => x.Price.GetValueOrDefault()) * d.Quantity),
                FillBlackAreas = settingService.FillBlackAreas,
                Wares = order.OrderDetails.Select(d => new WarePrintModel
                {
                    Name = d.Ware?.Name ?? "",
                    Quantity = d.Quantity,
                    Price = d.Price,
                    Extras = string.Join(", ", d.OrderDetailExtras.Select(x => x.Extra?.Name))
                }).ToList()
            };
        }
    }
}
