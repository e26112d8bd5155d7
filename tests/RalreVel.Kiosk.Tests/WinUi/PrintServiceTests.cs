/*
 * Stores an order with one detail and one extra through IOrderService. It then expects a
 * PrintService on a local port to answer OK when asked over HTTP to print that order, and NotFound
 * for an id with no stored order. Get runs the service for a single request and pumps Windows
 * Forms messages on the test thread while it waits.
 */
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Autofac;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.Services.Ordering;
using RalreVel.Kiosk.WinUi.Printing;
using Xunit;
using StoreEntity = RalreVel.Kiosk.Core.Domain.Store.Store;

namespace RalreVel.Kiosk.Tests.WinUi
{
    [Collection("Database")]
    public class PrintServiceTests
    {
        public PrintServiceTests(DatabaseFixture db)
        {
            IocContainer.SetAutofacContainer();
        }

        [Fact]
        public void PrintsAStoredOrder()
        {
            int orderId;
            using (var scope = IocContainer.Container.BeginLifetimeScope())
            {
                // This machine's CUPS queue (the README's setup); Mono fails on an unknown name.
                scope.Resolve<ISettingService>().PrinterName = "PDF";

                var store = new StoreEntity { Name = "print test" };
                var order = new Order { Store = store, FactureNo = 7, Mobile = "09120000000" };
                var detail = new OrderDetail { Ware = new Ware { Name = "Kebab", Store = store }, Quantity = 2, Price = 12000, TaxPrice = 900 };
                detail.OrderDetailExtras.Add(new OrderDetailExtra { Extra = new Extra { Name = "Cheese", Price = 2500 }, Price = 2500 });
                order.OrderDetails.Add(detail);

                var orderService = scope.Resolve<IOrderService>();
                orderService.Add(order);
                orderService.SaveChanges();
                // The id is read after SaveChanges and carried out of the scope, so the request is
                // made once the scope has been disposed.
                orderId = order.Id;
            }

            Assert.Equal(HttpStatusCode.OK, Get("print/order/" + orderId));
        }

        [Fact]
        public void AnswersNotFoundForAnUnknownOrder()
        {
            // Relies on no stored order having id 987654.
            Assert.Equal(HttpStatusCode.NotFound, Get("print/order/987654"));
        }

        /// <summary>
        /// Asks a running print service, pumping this thread's messages as its UI thread.
        /// </summary>
        private static HttpStatusCode Get(string path)
        {
            // Port 0 lets the system pick a free loopback port, and the listener is stopped only
            // so the print service can use that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            using (var ui = new Form())
            using (var client = new HttpClient())
            {
                // Reading Handle creates the form's window on this thread before the service
                // receives the form.
                var handle = ui.Handle;
                var service = new PrintService(url, ui);
                service.Start();
                try
                {
                    var response = client.GetAsync(url + "/" + path);
                    // The request is polled instead of waited on with Result, so
                    // Application.DoEvents keeps handling this thread's messages until the request
                    // completes.
                    while (!response.IsCompleted)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                    return response.Result.StatusCode;
                }
                finally
                {
                    // This runs even when the request throws, so the service is stopped before the
                    // form and client are disposed.
                    service.Stop();
                }
            }
        }
    }
}
