// Stand-in for the store back-office server (not served here): the calls the kiosk connector makes, answered from its own data.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace RalreVel.Kiosk.Stubs.BackOffice
{
    /// <summary>
    /// HTTP server on 127.0.0.1:port serving api/v1/... for every store of its data file. Tests may
    /// start it in-process; Program starts it as a console program. Orders and status changes are
    /// kept in memory; the data file is only read.
    /// </summary>
    public class BackOfficeServer : IDisposable
    {
        public const int Success = 1;
        public const int Fail = 2;
        public const int UpAndRunning = 1;

        public const string BadRequestMessage = "درخواست نامعتبر است";
        public const string UnknownStoreMessage = "کلید رابط فروشگاه نامعتبر است";
        public const string StoreNotOpenMessage = "فروشگاه در حال حاضر سفارش نمی پذیرد";
        public const string EmptyOrderMessage = "سفارش هیچ قلمی ندارد";
        public const string UnknownWareMessage = "کالا در منوی فروشگاه نیست";
        public const string BadQuantityMessage = "تعداد کالا نامعتبر است";
        public const string UnknownExtraMessage = "افزودنی برای این کالا تعریف نشده است";

        private const string ApiRoot = "/api/v1/";

        private readonly BackOfficeData _data;
        private readonly List<StoredOrder> _orders = new List<StoredOrder>();
        private readonly Dictionary<int, byte[]> _imageCache = new Dictionary<int, byte[]>();
        private readonly object _lock = new object();
        private readonly HttpListener _listener = new HttpListener();
        private Thread _thread;
        private int _lastOrderId;

        public BackOfficeServer(int port, string dataFile)
        {
            Port = port;
            _data = BackOfficeData.Load(dataFile);
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Prefixes.Add($"http://localhost:{port}/");
        }

        public int Port { get; }

        /// <summary>
        /// The value for a store's BaseAddress.
        /// </summary>
        public string BaseAddress => $"http://127.0.0.1:{Port}/";

        /// <summary>
        /// Orders taken so far, oldest first.
        /// </summary>
        public IList<StoredOrder> Orders
        {
            get
            {
                lock (_lock)
                    return _orders.ToList();
            }
        }

        /// <summary>
        /// Changes a store's status number (0 out of service, 1 up and running, 2 closed).
        /// </summary>
        public void SetStatus(string interfaceKey, int status)
        {
            lock (_lock)
            {
                var store = FindStore(interfaceKey) ?? throw new ArgumentException("Unknown store " + interfaceKey);
                store.Status = status;
            }
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = "BackOfficeServer" };
            _thread.Start();
        }

        public void Stop()
        {
            if (_listener.IsListening)
                _listener.Stop();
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
            int status;
            object result;
            string imageType = null;
            try
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                result = Handle(request.HttpMethod, request.Url.AbsolutePath, body, out status, out imageType);
            }
            catch (JsonException)
            {
                status = 400;
                result = FailOrder(BadRequestMessage);
            }
            catch (Exception ex)
            {
                status = 500;
                result = FailOrder(ex.Message);
            }

            try
            {
                var response = context.Response;
                byte[] bytes;
                if (imageType != null)
                {
                    bytes = (byte[])result;
                    response.ContentType = imageType;
                }
                else
                {
                    bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
                    response.ContentType = "application/json; charset=utf-8";
                }
                response.StatusCode = status;
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception)
            {
                // client went away
            }
        }

        /// <summary>
        /// Routes on the path after /api/v1/, so a BaseAddress with a folder works too. Sets
        /// imageType when the result is image bytes.
        /// </summary>
        private object Handle(string method, string path, string body, out int status, out string imageType)
        {
            status = 200;
            imageType = null;
            var root = path.IndexOf(ApiRoot, StringComparison.OrdinalIgnoreCase);
            var parts = root < 0
                ? new string[0]
                : path.Substring(root + ApiRoot.Length).Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();

            if (method == "GET" && parts.Length == 3 && Same(parts[0], "store"))
            {
                lock (_lock)
                {
                    var store = FindStore(parts[1]);
                    if (store != null && Same(parts[2], "status"))
                        return new StatusResult { Status = store.Status };
                    if (store != null && Same(parts[2], "menu"))
                        return BuildMenu(store);
                }
            }

            if (method == "GET" && parts.Length == 3 && Same(parts[0], "resource") && Same(parts[1], "image")
                && int.TryParse(parts[2], out var imageId))
            {
                var image = _data.Images.FirstOrDefault(i => i.Id == imageId);
                if (image != null)
                {
                    imageType = IsJpeg(image) ? "image/jpeg" : "image/png";
                    return Render(image);
                }
            }

            if (method == "POST" && parts.Length == 1 && Same(parts[0], "order"))
            {
                var order = JsonConvert.DeserializeObject<OrderBody>(body);
                return order == null ? FailOrder(BadRequestMessage) : PlaceOrder(order);
            }

            if (method == "GET" && parts.Length == 2 && Same(parts[0], "order") && int.TryParse(parts[1], out var orderId))
            {
                lock (_lock)
                {
                    var stored = _orders.FirstOrDefault(o => o.OrderId == orderId);
                    if (stored != null)
                        return stored;
                }
            }

            status = 404;
            return FailOrder("Not found: " + method + " " + path);
        }

        /// <summary>
        /// The store's menu: every category with its wares, and the store's extras. A discount
        /// price is computed from the percent; image ids and extra links are served only for images
        /// and extras that exist.
        /// </summary>
        private MenuResult BuildMenu(StoreData store)
        {
            return new MenuResult
            {
                Categories = store.Categories.Select(c => new MenuCategory
                {
                    Id = c.Id,
                    Name = c.Name,
                    ImageId = ImageIdText(c.ImageId),
                    Wares = c.Wares.Select(w => new MenuWare
                    {
                        Id = w.Id,
                        Name = w.Name,
                        Price = w.Price,
                        DiscountPercent = w.DiscountPercent,
                        DiscountPrice = (int)Math.Floor(w.Price * w.DiscountPercent / 100.0),
                        TaxPercent = w.TaxPercent,
                        DayOfWeek = w.DayOfWeek,
                        Description = w.Description,
                        Ingredients = w.Ingredients,
                        ImageId = ImageIdText(w.ImageId),
                        WareExtras = w.ExtraIds.Where(id => store.Extras.Any(e => e.Id == id)).Distinct().ToList()
                    }).ToList()
                }).ToList(),
                Extras = store.Extras.Select(e => new MenuExtra { Id = e.Id, Name = e.Name, Price = e.Price }).ToList()
            };
        }

        private string ImageIdText(int? imageId)
        {
            return imageId.HasValue && _data.Images.Any(i => i.Id == imageId.Value)
                ? imageId.Value.ToString()
                : null;
        }

        /// <summary>
        /// Takes an order when its store is known and running and every line names one of the
        /// store's wares, a quantity of at least 1, and only extras offered with that ware.
        /// </summary>
        private PlaceOrderResult PlaceOrder(OrderBody order)
        {
            lock (_lock)
            {
                var store = FindStore(order.InterfaceKey);
                if (store == null)
                    return FailOrder(UnknownStoreMessage);
                if (store.Status != UpAndRunning)
                    return FailOrder(StoreNotOpenMessage);
                if (order.OrderDetails == null || order.OrderDetails.Count == 0)
                    return FailOrder(EmptyOrderMessage);

                foreach (var line in order.OrderDetails)
                {
                    var ware = store.Categories.SelectMany(c => c.Wares).FirstOrDefault(w => w.Id == line.WareId);
                    if (ware == null)
                        return FailOrder(UnknownWareMessage + ": " + line.WareId);
                    if (line.Quantity < 1)
                        return FailOrder(BadQuantityMessage + ": " + line.WareId);
                    foreach (var extra in line.Extras ?? new List<OrderLineExtra>())
                    {
                        if (!ware.ExtraIds.Contains(extra.ExtraId) || store.Extras.All(e => e.Id != extra.ExtraId))
                            return FailOrder(UnknownExtraMessage + ": " + extra.ExtraId);
                    }
                }

                var stored = new StoredOrder { OrderId = ++_lastOrderId, ReceivedAt = DateTime.Now, Order = order };
                _orders.Add(stored);
                return new PlaceOrderResult { ResultType = Success, Message = "Success", OrderId = stored.OrderId };
            }
        }

        private byte[] Render(ImageData image)
        {
            lock (_imageCache)
            {
                if (_imageCache.TryGetValue(image.Id, out var cached))
                    return cached;

                var size = Math.Max(8, image.Size);
                var color = ColorTranslator.FromHtml(image.Color ?? "#808080");
                var light = Color.FromArgb((color.R + 255) / 2, (color.G + 255) / 2, (color.B + 255) / 2);
                using (var bitmap = new Bitmap(size, size))
                using (var graphics = Graphics.FromImage(bitmap))
                using (var stream = new MemoryStream())
                {
                    graphics.Clear(color);
                    using (var brush = new SolidBrush(light))
                        graphics.FillEllipse(brush, size / 4, size / 4, size / 2, size / 2);
                    bitmap.Save(stream, IsJpeg(image) ? ImageFormat.Jpeg : ImageFormat.Png);
                    return _imageCache[image.Id] = stream.ToArray();
                }
            }
        }

        private static bool IsJpeg(ImageData image)
        {
            return Same(image.Format, "jpeg") || Same(image.Format, "jpg");
        }

        private StoreData FindStore(string interfaceKey)
        {
            return string.IsNullOrEmpty(interfaceKey)
                ? null
                : _data.Stores.FirstOrDefault(s => s.InterfaceKey == interfaceKey);
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static PlaceOrderResult FailOrder(string message)
        {
            return new PlaceOrderResult { ResultType = Fail, Message = message };
        }
    }
}
