/*
 * Implements the settings contract over a setting repository and a unit of work. Each typed
 * property goes to the repository on every access. It then converts the string through a private
 * helper that falls back to a hard-coded default when the value is missing or cannot be parsed.
 * Setters and the raw Add/Update/AddOrUpdate methods only call the repository and never call
 * Commit. Callers must therefore call SaveChanges, which commits the unit of work, before those
 * changes are committed. The two payment properties also catch and log exceptions, returning 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RalreVel.Kiosk.Core.Domain.General;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;
using log4net;

namespace RalreVel.Kiosk.Services.General
{
    public class SettingService : ISettingService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ISettingRepository _settingRepository;

        public SettingService(IUnitOfWork unitOfWork, ISettingRepository settingRepository)
        {
            _unitOfWork = unitOfWork;
            _settingRepository = settingRepository;
        }

        /// <summary>
        /// The repository is disposed first, then the unit of work. The null-conditional calls
        /// tolerate a null dependency.
        /// </summary>
        public void Dispose()
        {
            _settingRepository?.Dispose();
            _unitOfWork?.Dispose();
        }

        /// <summary>
        /// This is the only place in the class that commits. Writes made through Add, Update,
        /// AddOrUpdate or any property setter stay uncommitted until this runs.
        /// </summary>
        public void SaveChanges()
        {
            _unitOfWork.Commit();
        }

        public string GetSetting(string key)
        {
            return _settingRepository.GetSetting(key);
        }

        public List<Setting> GetSettings(List<string> keys)
        {
            // The filter is built with keys.Contains, so a null list causes an exception rather
            // than an empty result.
            return _settingRepository.GetMany(s => keys.Contains(s.Key)).ToList();
        }

        public void Add(string key, string value, string description)
        {
            // The new Setting is handed to the repository without checking for an existing key.
            // AddOrUpdate is the method that handles keys that may already exist.
            _settingRepository.Add(new Setting
            {
                Key = key,
                Value = value,
                Description = description
            });
        }

        public void Update(Setting setting)
        {
            _settingRepository.Update(setting);
        }

        public bool AddOrUpdate(string key, string value, string description)
        {
            return _settingRepository.AddOrUpdate(key, value, description);
        }

        /// <summary>
        /// Returns the stored text unchanged unless it is null or empty, in which case the default
        /// is returned. A value of only spaces is returned as is.
        /// </summary>
        private string GetStringSetting(string key, string defaultValue)
        {
            var value = _settingRepository.GetSetting(key);
            if (string.IsNullOrEmpty(value))
                value = defaultValue;
            return value;
        }

        /// <summary>
        /// Writes by key through AddOrUpdate, using an empty description unless one is passed. The
        /// Boolean result of AddOrUpdate is discarded.
        /// </summary>
        private void SetStringSetting(string key, string value, string description = "")
        {
            _settingRepository.AddOrUpdate(key, value, description);
        }

        /// <summary>
        /// Parses a stored flag without regard to case. "TRUE" or "1" gives true, and "False" or
        /// "0" gives false. Any other text, such as "yes", falls back to the default, as does a
        /// missing value. The value "True" written by a bool setter reads back as true.
        /// </summary>
        private bool GetBooleanSetting(string key, bool defaultValue)
        {
            var value = _settingRepository.GetSetting(key);
            if (string.IsNullOrEmpty(value))
                return defaultValue;

            if (value.ToLower() == "true" || value.ToLower() == "1")
                return true;
            if (value.ToLower() == "false" || value.ToLower() == "0")
                return false;

            return defaultValue;
        }

        /// <summary>
        /// Uses int.TryParse, so text such as "abc" or a number too large for an int (e.g.
        /// "99999999999") returns the default instead of throwing. The value "12" returns 12. No
        /// range check is applied.
        /// </summary>
        private int GetIntSetting(string key, int defaultValue)
        {
            var value = _settingRepository.GetSetting(key);
            if (string.IsNullOrEmpty(value))
                return defaultValue;

            int result;
            if (!int.TryParse(value, out result))
                return defaultValue;

            return result;
        }

        /// <summary>
        /// Each getter below names its own key and default. The Description attributes carry the
        /// meaning of each setting.
        /// </summary>
        [Description("Url of Kiosk")]
        public string KioskAddress => GetStringSetting("KioskAddress", "http://localhost:1234");

        [Description("Ui Password")]
        public string WinUiPassword => GetStringSetting("WinUiPassword", "1234");

        [Description("Relative path of images")]
        public string KioskImagePath => GetStringSetting("KioskImagePath", @"Images\Repo");

        [Description("Physical path of images")]
        public string KioskPhysicalImagePath => GetStringSetting("KioskPhysicalImagePath",
            @"C:\inetpub\wwwroot\Kiosk\WebServer\Images\Repo");

        [Description("IP of pos terminal (without port)")]
        public string PosTerminalAddress => GetStringSetting("PosTerminalAddress", "192.168.1.2");

        [Description("If false show store selector")]
        public bool IsSingleMode => GetBooleanSetting("IsSingleMode", false);

        /// <summary>
        /// This value is read even when IsSingleMode is false. Only the caller decides whether to
        /// use it.
        /// </summary>
        [Description("If IsSingleMode is true store id needed")]
        public int SingleModeStoreId => GetIntSetting("SingleModeStoreId", 1);

        [Description("Do realy payment")]
        public bool DoPayment => GetBooleanSetting("DoPayment", false);

        [Description("Ask delivery place")]
        public bool AskDeliveryPlace => GetBooleanSetting("AskDeliveryPlace", false);

        [Description("Ask mobile")]
        public bool AskMobile => GetBooleanSetting("AskMobile", false);

        [Description("Force User to fill mobile No")]
        public bool AskMobileForce => GetBooleanSetting("AskMobileForce", false);

        [Description("Ask facture description")]
        public bool AskFactureDescription => GetBooleanSetting("AskFactureDescription", false);

        [Description("Url of print service")]
        public string PrintServiceUrl
        {
            get { return GetStringSetting("PrintServiceUrl", "http://localhost:1235"); }
            // Stores the text as given. Setting null or "" leaves the getter returning its default
            // on the next read.
            set { SetStringSetting("PrintServiceUrl", value); }
        }

        [Description("Name of printer")]
        public string PrinterName
        {
            get { return GetStringSetting("PrinterName", "Microsoft Print to PDF"); }
            set { SetStringSetting("PrinterName", value); }
        }

        [Description("Printer paper size")]
        public string PrinterPaperSize
        {
            get { return GetStringSetting("PrinterPaperSize", "A4"); }
            set { SetStringSetting("PrinterPaperSize", value); }
        }

        [Description("Print Left Margin. (default is 0)")]
        public int PrintLeftMargin
        {
            get { return GetIntSetting("PrintLeftMargin", 0); }
            // The number is stored as text and read back through GetIntSetting. For example,
            // setting 5 stores "5", which reads back as 5.
            set { SetStringSetting("PrintLeftMargin", value.ToString()); }
        }

        [Description("Before send order check is store up and running")]
        public bool CheckStoreStatus => GetBooleanSetting("CheckStoreStatus", false);
        [Description("Fill black areas on printed fature? (true/false)")]
        public bool FillBlackAreas
        {
            // Unlike the other flags, this one defaults to true, so a missing or unrecognised
            // value leaves filling on.
            get { return GetBooleanSetting("FillBlackAreas", true); }
            // bool.ToString writes "True" or "False", both of which GetBooleanSetting reads back
            // correctly because it compares in lower case.
            set { SetStringSetting("FillBlackAreas", value.ToString()); }
        }

        [Description("Send order to store")]
        public bool PlaceOrder => GetBooleanSetting("PlaceOrder", false);

        [Description("Times of collection menu, example: {11:00-14:00 18:00-23:00}")]
        public string CollectingAllowTimes => GetStringSetting("CollectingAllowTimes", "11:00-14:00 18:00-23:00");

        /// <summary>
        /// The default is a non-ASCII word, and its Description is empty.
        /// </summary>
        [Description("")]
        public string PrintMemberWord => GetStringSetting("PrintMemberWord", "کیوسک");

        [Description("Simple = 1, Three Part = 2")]
        public int SplashMode => GetIntSetting("SplashMode", 2);

        [Description("Length of ware names in menu")]
        public int WareNameLength => GetIntSetting("WareNameLength", 20);
        
        [Description("EghtesadeNovin = 1, Saderat = 2, Melli = 3, Saman = 4, Parsian = 5, BehPardakht = 6")]
        public int PaymentPosType
        {
            get
            {
                // GetIntSetting already turns bad text into the default. This catch covers
                // exceptions thrown while reading, which are logged and replaced by 1.
                try
                {
                    return GetIntSetting("PaymentPosType", 1);
                }
                catch (Exception ex)
                {
                    Logger.Error(@"PaymentPosType Error", ex);
                    return 1;
                }
            }
        }

        [Description("Single = 1, Share = 2")]
        public int PaymentAccountType
        {
            get
            {
                try
                {
                    return GetIntSetting("PaymentAccountType", 1);
                }
                catch (Exception ex)
                {
                    Logger.Error(@"PaymentAccountType Error", ex);
                    return 1;
                }
            }
        }

        /// <summary>
        /// A static logger shared by every instance and used only by the two payment getters.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(object));
    }
}
