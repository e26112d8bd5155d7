/*
 * Tests the receipt form FacturePrinter builds from a PrintModel, by reading the text of its named
 * labels. Each list label holds one row per ware, with a blank row between wares, and the row for
 * a ware with extras is shown under its name in the description label. The second test covers a
 * ware with no extras and a name longer than its column.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using RalreVel.Kiosk.Printer;
using RalreVel.Kiosk.Printer.Models;
using Xunit;

namespace RalreVel.Kiosk.Tests.WinUi
{
    public class FacturePrinterTests
    {
        /// <summary>
        /// Finds the label by name among the form's own controls only, not its children's.
        /// </summary>
        private static string Text(Control facture, string label) => facture.Controls.Find(label, false)[0].Text;

        [Fact]
        public void ReceiptHasALinePerWareAnExtrasRowAndTheTotals()
        {
            var facture = new FacturePrinter().BuildFacture(new PrintModel
            {
                RestaurantName = "Store",
                FactureNumber = 7,
                FactureId = 42,
                TaxPrice = 3690,
                TotalExtrasPrice = 5000,
                Wares = new List<WarePrintModel>
                {
                    new WarePrintModel { Name = "Kebab", Quantity = 3, Price = 12000, Extras = "Cheese" },
                    new WarePrintModel { Name = "Soda", Quantity = 2, Price = 5000 }
                }
            });

            // Wares are separated by a blank line, so two wares take three rows.
            Assert.Equal("Kebab\n\nSoda", Text(facture, "labelWareNameList"));
            Assert.Equal("3\n\n2", Text(facture, "labelQuantityList"));
            Assert.Equal("12,000\n\n5,000", Text(facture, "labelUnitPriceList"));
            // Each line price is quantity times unit price: 3 × 12,000 = 36,000 and 2 × 5,000 =
            // 10,000, with thousands separators.
            Assert.Equal("36,000\n\n10,000", Text(facture, "labelPriceList"));
            // The extras text goes on the blank row under the ware it belongs to, in parentheses
            // and followed by "...".
            Assert.Equal("\n(Cheese...)\n\n", Text(facture, "labelDescription"));
            // The summary is the sum of the lines, 36,000 + 10,000 = 46,000, then the extras total
            // on a second row.
            Assert.Equal("46,000\n5,000", Text(facture, "labelSummaryPrices"));
            // The tax is shown as given, with no separator.
            Assert.Equal("3690", Text(facture, "labelTaxPrice"));
            // The total is 46,000 + 5,000 extras + 3,690 tax = 54,690.
            Assert.Equal("54,690", Text(facture, "labelTotalPrice"));
            Assert.Equal("7", Text(facture, "labelFactureNo"));
            Assert.Equal("42", Text(facture, "labelFactureId"));
        }

        [Fact]
        public void WithoutExtrasTheSummaryHasOnlyTheSumAndLongNamesAreCut()
        {
            var facture = new FacturePrinter().BuildFacture(new PrintModel
            {
                Wares = new List<WarePrintModel>
                {
                    new WarePrintModel { Name = "A ware name longer than the column", Quantity = 1, Price = 1500 }
                }
            });

            // The name is cut to its first 21 characters.
            Assert.Equal("A ware name longer th", Text(facture, "labelWareNameList"));
            // With no extras total, the summary has only the sum, 1 × 1,500.
            Assert.Equal("1,500", Text(facture, "labelSummaryPrices"));
            // With no extras and no tax, the total equals the sum.
            Assert.Equal("1,500", Text(facture, "labelTotalPrice"));
        }
    }
}
