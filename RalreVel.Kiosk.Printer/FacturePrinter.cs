/*
 * Builds a receipt control from a PrintModel and, when asked, prints it. BuildFacture fills
 * parallel row lists, one set of entries per ware plus a blank row after any ware with extras, and
 * hands them to the control with member, restaurant and summary text. It then computes the grand
 * total and returns the control ready to render. The printing overloads build the control, dispose
 * it afterwards, and print only if IsPrinterAvailable accepts the printer name.
 */
using RalreVel.Kiosk.Printer.Uc;
using RalreVel.Kiosk.Printer.Models;
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using RalreVel.Kiosk.Printer.Helpers;


namespace RalreVel.Kiosk.Printer
{
    public class FacturePrinter
    {
        /// <summary>
        /// Prints using the PrinterName of a fresh PrinterSettings, the name of its first listed
        /// paper size, and a left margin of zero.
        /// </summary>
        public void PrintAccountingStandardFacture(PrintModel printModel)
        {
            var ps = new PrinterSettings();

            var printerName = ps.PrinterName;
            var paperSize = ps.PaperSizes[0].PaperName;

            PrintAccountingStandardFacture(printModel, printerName, paperSize, 0);

        }

        public void PrintAccountingStandardFacture(PrintModel printModel, string printerName, string paperSize, int leftMargin)
        {
            // The control is disposed when this block ends, whether or not anything was printed.
            using (var printFactureUC = BuildFacture(printModel))
            {
                // If the printer is not valid, nothing is printed and no error is raised.
                if (IsPrinterAvailable(printerName))
                    printFactureUC.PrintToPrinter(printerName, paperSize, leftMargin);
            }
        }

        /// <summary>
        /// Fills a receipt control from the model, without printing it.
        /// </summary>
        public PrintFactureUc BuildFacture(PrintModel printModel)
        {
            var printFactureUC = new PrintFactureUc();

            // These lists are read row by row in parallel, so each row must add exactly one entry
            // to every list.
            var wareNameList = new ArrayList();
            var quantityList = new List<double>();
            var warePriceList = new List<double>();
            var unitPriceList = new List<double>();
            var descriptionList = new ArrayList();
            var summaryItemList = new ArrayList();
            var summaryPriceList = new ArrayList();

            printFactureUC.SetPicture(printModel.Logo);

            foreach (var ware in printModel.Wares)
            {
                // Names pass through the same length limit of 21 that is used for extras.
                wareNameList.Add(StringUtility.TrimLongStringLength(ware.Name, 21));

                quantityList.Add(ware.Quantity);
                var price = 0.0;
                var unitPrice = 0.0;
                // If computing the line price throws, both values fall back to zero so the row
                // still prints.
                try
                {
                    price = ware.Price * ware.Quantity;
                    unitPrice = ware.Price;
                }
                catch (Exception ex)
                {
                    price = 0;
                    unitPrice = 0;
                }

                warePriceList.Add(price);
                unitPriceList.Add(unitPrice);

                if (!string.IsNullOrEmpty(ware.Extras))
                {
                    descriptionList.Add("(" + StringUtility.TrimLongStringLength(ware.Extras, 21) + "...)");

                    // insert an empty extra row after each ware that has extras
                    wareNameList.Add("");
                    // The blank row uses -1 in the numeric lists. For example, wares A (with
                    // extras) and B give three rows: A, blank, B.
                    quantityList.Add(-1);
                    warePriceList.Add(-1);
                    unitPriceList.Add(-1);
                    // This is the blank row's description. The extras text was added just above
                    // for the ware's own row.
                    descriptionList.Add("");
                }
                else
                {
                    descriptionList.Add("");
                }
            }

            // This label is added with no value after it.
            printFactureUC.AddMemberInfoText("کد اشتراک : ", 1);

            // Each member line is wrapped on its own, so an exception skips only that line.
            try
            {
                printFactureUC.AddMemberInfoText("نام مشترک : " + printModel.MemberName, 1);
            }
            catch
            {
            }

            try
            {
                printFactureUC.AddMemberInfoText("نشانی : " + printModel.Address, 1);
            }
            catch
            {
            }

            try
            {
                printFactureUC.AddMemberInfoText("تلفن : " + printModel.MobileNumber, 1);
            }
            catch
            {
            }

            printFactureUC.AddSaloonFacture("", 1);
            printFactureUC.PrintNumber = 1;

            double totalPrice = 0;
            double totalExtras = 0;

            var tax = 0;
            var discount = 0;
            var paid = 0;

            // The subtotal is the sum of price times quantity over all wares, recomputed here
            // rather than taken from the row lists.
            totalPrice += printModel.Wares.Sum(w => w.Price * w.Quantity);
            totalExtras += printModel.TotalExtrasPrice;

            tax += printModel.TaxPrice;

            summaryItemList.Add("+ : جمع");
            summaryPriceList.Add(StringUtility.GetCommaDelimitedNumber(totalPrice.ToString().Trim()));

            // The extras row is added only when the total is nonzero. The cast truncates, so
            // 1250.75 shows as 1250.
            if (totalExtras != 0)
            {
                summaryItemList.Add("+ : اضافات توضیحات فاکتور");
                summaryPriceList.Add(StringUtility.GetCommaDelimitedNumber(((int)totalExtras).ToString()));
            }

            if (discount > 0)
            {
                summaryPriceList.Add(StringUtility.GetCommaDelimitedNumber(discount.ToString().Trim()));
                summaryItemList.Add("-  : تخفیف");
            }

            printFactureUC.RalnozoMessage = "B Y :  N O V A P O S . E X A M P L E";
            printFactureUC.FactureNumber = printModel.FactureNumber;
            printFactureUC.FactureId = printModel.FactureId;
            printFactureUC.CashierName = "کیوسک";
            printFactureUC.ServiceKind = "";
            printFactureUC.FactureOutput = "";
            // The date is printed in the Jalali calendar from the local current time.
            printFactureUC.DateTime = DateTimeConverter.GetJalaliLongDateStr(DateTime.Now);

            printFactureUC.WareNameList = wareNameList;
            printFactureUC.QuantityList = quantityList;
            printFactureUC.TaxPrice = tax.ToString();
            printFactureUC.DescriptionList = descriptionList;
            printFactureUC.PriceList = warePriceList;
            printFactureUC.UnitPriceList = unitPriceList;
            printFactureUC.SummaryItemList = summaryItemList;
            printFactureUC.SummaryPriceList = summaryPriceList;
            // The timestamp uses a two-digit year and underscores instead of colons.
            printFactureUC.DocumentName = "Novapos POS Facture - " + DateTime.Now.ToString("yy_MM_dd HH_mm_ss");

            
            printFactureUC.AddToRestaurantInfo(printModel.RestaurantName, 1);
            printFactureUC.AddToRestaurantInfo("کیوسک فروش", 1);

            printFactureUC.PayOffType = "";

            if (paid == 0)
            {
                printFactureUC.HideReservationPaidPrice();
            }
            else
            {
                printFactureUC.ReservationPaidPrice = paid.ToString();
            }

            printFactureUC.DiscountGroupGroupDiscountPrice = 0;
            printFactureUC.DiscountGroupRestaurantDiscountPrice = 0;

            // The grand total is the wares subtotal plus extras plus tax. For example, 2 × 15000 +
            // 2000 + 2700 gives 34700, which is then comma-delimited.
            printFactureUC.TotalPrice = StringUtility.GetCommaDelimitedNumber(
                (printModel.Wares.Sum(w => w.Price * w.Quantity) + printModel.TotalExtrasPrice + printModel.TaxPrice).ToString()
            );

            // The black areas are whitened unless the model asks to keep them filled.
            if (!printModel.FillBlackAreas)
                printFactureUC.FillBlackAreasWhite();

            // Refresh lets the control redraw with all values set before it is returned.
            printFactureUC.Refresh();

            return printFactureUC;
        }

        private bool IsPrinterAvailable(string printerName)
        {
            var printerSettings = new PrinterSettings();
            // An empty or whitespace name is replaced by the printer name of a new PrintDocument.
            // A null name throws at Trim.
            if (printerName.Trim() == "") printerName = (new PrintDocument()).PrinterSettings.PrinterName;
            printerSettings.PrinterName = printerName;
            return printerSettings.IsValid;
        }
    }
}
