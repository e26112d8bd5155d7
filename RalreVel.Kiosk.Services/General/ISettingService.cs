/*
 * Contract for kiosk configuration kept as string key/value settings. The first five members read
 * and write raw entries by key. The properties expose single settings as typed values, and the
 * implementation substitutes a default whenever a value is missing or unusable. PrintServiceUrl,
 * PrinterName, PrinterPaperSize, PrintLeftMargin and FillBlackAreas are the only settings that can
 * be written.
 */
using System.Collections.Generic;
using RalreVel.Kiosk.Core.Domain.General;

namespace RalreVel.Kiosk.Services.General
{
    public interface ISettingService : IService
    {
        string GetSetting(string key);
        /// <summary>
        /// Returns only the entries whose key appears in the list. A requested key with no stored
        /// entry simply does not appear in the result.
        /// </summary>
        List<Setting> GetSettings(List<string> keys);
        void Add(string key, string value,string description);
        void Update(Setting setting);
        bool AddOrUpdate(string key, string value, string description);

        string KioskAddress { get; }
        string WinUiPassword { get; }
        string KioskImagePath { get; }
        string KioskPhysicalImagePath { get; }
        string PosTerminalAddress { get; }
        /// <summary>
        /// When false, the kiosk shows a store selector; when true, SingleModeStoreId supplies the
        /// store.
        /// </summary>
        bool IsSingleMode { get; }
        int SingleModeStoreId { get; }
        bool DoPayment { get; }
        bool AskDeliveryPlace { get; }
        bool AskMobile { get; }
        bool AskMobileForce { get; }
        bool AskFactureDescription { get; }
        string PrintServiceUrl { get; set; }
        string PrinterName { get; set; }
        string PrinterPaperSize { get; set; }
        bool CheckStoreStatus { get;  }
        bool PlaceOrder { get; }
        string CollectingAllowTimes { get; }
        string PrintMemberWord { get;  }
        int PrintLeftMargin { get; set; }
        int SplashMode { get; }
        int PaymentPosType { get; }
        int PaymentAccountType { get; }
        int WareNameLength { get; }
        bool FillBlackAreas { get; set; }
    }
}
