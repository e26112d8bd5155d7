/*
 * Lays out a sales receipt as WinForms labels and picture boxes at fixed pixel positions, then
 * fills them through write-only properties and Add, Hide and SetPicture methods. Item and summary
 * columns each get one label holding newline-joined rows, and each label's height is computed from
 * the item font height read in the constructor. Sections whose length varies move every control
 * below a reference label by a computed number of pixels. Each move uses that reference's current
 * Top, so earlier moves feed into later ones. SetPicture puts the logo into one of two picture
 * boxes, chosen by the image's aspect ratio, and FillBlackAreasWhite recolours the filled header
 * cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RalreVel.Kiosk.Printer.Helpers;

namespace RalreVel.Kiosk.Printer.Uc
{
    /// <summary>
    /// Printable receipt laid out at fixed pixel positions. Many setters and Add methods move every
    /// control below a reference label relative to its current Top. Shifts stack on earlier ones,
    /// so the order and number of calls decide the final layout; calling a shifting setter twice
    /// moves things twice.
    /// </summary>
    public class PrintFactureUc : PrintableUserControl
    {
        /// <summary>
        /// Member info entries joined so far, each followed by a newline; AddMemberInfoText trims
        /// the joined text before showing it.
        /// </summary>
        private string memberInfoString = "";

        /// <summary>
        /// Message entries joined by AddToMessage, each followed by a newline.
        /// </summary>
        private string messageString = "";

        /// <summary>
        /// Text joined by AddSaloonFacture, each entry followed by a newline.
        /// </summary>
        private string saloonInfo = "";

        /// <summary>
        /// Text joined by AddToRestaurantInfo, each entry followed by a newline.
        /// </summary>
        private string restaurantInfoString = "";

        /// <summary>
        /// Sum of numberOfLines over AddMemberInfoText calls that had text; empty calls leave it as
        /// it is and nothing decreases it.
        /// </summary>
        private int dedicatedLinesForMemberInfo;

        /// <summary>
        /// Sum of numberOfLines over AddSaloonFacture calls that had text; it sets that label's
        /// height.
        /// </summary>
        private int dedicatedLinesForSaloonInfo;

        /// <summary>
        /// Sum of numberOfLines over AddToMessage calls that had text; it sets that label's height.
        /// </summary>
        private int dedicatedLinesForMessage;

        /// <summary>
        /// Sum of numberOfLines over AddToRestaurantInfo calls that had text; it sets the
        /// restaurant label's height at 18 px per line.
        /// </summary>
        private int dedicatedLinesForRestaurantInfo;

        /// <summary>
        /// Pixel height of the item-name font. It stays 0 until the constructor reads it, and it
        /// serves as the row height for every column label.
        /// </summary>
        private int fontHeight;

        private System.Windows.Forms.Label lblDiscountCard;

        private IContainer components = null;

        /// <summary>
        /// Top-left notice at (7, 3), sharing the top strip with the reprint and deleted notices.
        /// </summary>
        private System.Windows.Forms.Label _lblEditedFactureCount;

        /// <summary>
        /// Payment line under the total box, at Top 410 in the designer layout; PayOffType measures
        /// its move from this label's current Top.
        /// </summary>
        private System.Windows.Forms.Label _lblPayOffType;

        /// <summary>
        /// Starts at Top 509, 13 px wide and empty; AddSaloonFacture widens it to 272 px and
        /// measures its move from its Top.
        /// </summary>
        private System.Windows.Forms.Label _lblSaloonFacture;

        /// <summary>
        /// Black header cell at x 106, between the quantity and name headers and above the unit
        /// price column.
        /// </summary>
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// label7 to label10 draw the 2 px black frame around the receipt number box at the top
        /// right, spanning x 212 to 276 and Top 8 to 72.
        /// </summary>
        private System.Windows.Forms.Label label10;

        /// <summary>
        /// label11 and label12 are 265 px wide but 0 px tall, so at this size they draw nothing.
        /// </summary>
        private System.Windows.Forms.Label label11;

        private System.Windows.Forms.Label label12;

        private System.Windows.Forms.Label label2;

        /// <summary>
        /// label3 to label6 draw the 2 px black frame around the total row, spanning Top 373 to
        /// 406.
        /// </summary>
        private System.Windows.Forms.Label label3;

        private System.Windows.Forms.Label label4;

        private System.Windows.Forms.Label label5;

        private System.Windows.Forms.Label label6;

        private System.Windows.Forms.Label label7;

        private System.Windows.Forms.Label label8;

        private System.Windows.Forms.Label label9;

        private System.Windows.Forms.Label labelCashierName;

        private System.Windows.Forms.Label labelCurrency;

        private System.Windows.Forms.Label labelDateTime;

        private System.Windows.Forms.Label labelDeletedFacture;

        private System.Windows.Forms.Label labelDescription;

        private System.Windows.Forms.Label labelFactureId;

        private System.Windows.Forms.Label labelFactureNo;

        /// <summary>
        /// Large bold line at Top 545, under the member info and saloon sections;
        /// AddToRestaurantInfo does not move it because it sits above the restaurant label.
        /// </summary>
        private System.Windows.Forms.Label labelFactureOutput;

        /// <summary>
        /// Shares the top strip with the deleted notice. PrintNumber sets its text, and
        /// DeletedFactorFlag decides whether it shows.
        /// </summary>
        private System.Windows.Forms.Label labelFurtherPrint;

        private System.Windows.Forms.Label labelLine1;

        /// <summary>
        /// Starts disabled and hidden, so only the moves change it.
        /// </summary>
        private System.Windows.Forms.Label labelLine2;

        private System.Windows.Forms.Label labelLine3;

        private System.Windows.Forms.Label labelLine4;

        private System.Windows.Forms.Label labelLine5;

        private System.Windows.Forms.Label labelLine8;

        /// <summary>
        /// Starts at Top 479, 13 px wide and with no text, until AddMemberInfoText widens and fills
        /// it.
        /// </summary>
        private System.Windows.Forms.Label labelMemberInfo;

        /// <summary>
        /// Starts at Top 444, 10 px wide and with no text, until AddToMessage widens and fills it.
        /// </summary>
        private System.Windows.Forms.Label labelMessage;

        private System.Windows.Forms.Label labelName;

        private System.Windows.Forms.Label labelNumber;

        private System.Windows.Forms.Label labelNumber2;

        private System.Windows.Forms.Label labelPriceHeader;

        private System.Windows.Forms.Label labelPriceList;

        private System.Windows.Forms.Label labelQuantity;

        private System.Windows.Forms.Label labelQuantityList;

        private System.Windows.Forms.Label labelRalnozoMessage;

        /// <summary>
        /// Sits at Top 565, above the bottom rule at 585 and the footer text at 590; those two are
        /// the controls its method moves in the designer layout.
        /// </summary>
        private System.Windows.Forms.Label labelRestaurant;

        private System.Windows.Forms.Label labelServiceKind;

        private System.Windows.Forms.Label labelSummaryItems;

        private System.Windows.Forms.Label labelSummaryPrices;

        private System.Windows.Forms.Label labelTaxPercent;

        private System.Windows.Forms.Label labelTaxPrice;

        private System.Windows.Forms.Label labelTaxTitle;

        private System.Windows.Forms.Label labelTotalPrice;

        private System.Windows.Forms.Label labelTotalPriceHeader;

        private System.Windows.Forms.Label labelUnitPriceList;

        private System.Windows.Forms.Label labelWareNameList;

        private System.Windows.Forms.Label lblDiscountGroupGroupDiscount;

        private System.Windows.Forms.Label lblDiscountGroupGroupDiscountTitle;

        private System.Windows.Forms.Label lblDiscountGroupRestaurantDiscount;

        private System.Windows.Forms.Label lblDiscountGroupRestaurantDiscountTitle;

        private System.Windows.Forms.Label lblReservationPaidPrice;

        private System.Windows.Forms.Label lblReservationPaidPriceTitle;

        /// <summary>
        /// Stretches whatever image it gets to 141x112.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxLogo;

        /// <summary>
        /// AutoSize, so it takes the size of the image it is given rather than 222x70.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxLogoVertical;

        public int FactureId
        {
            set
            {
                this.labelFactureId.Text = value.ToString().Trim();
            }
        }

        public int FactureNumber
        {
            set
            {
                // Shown in the 62x33 black cell framed by label7 to label10.
                this.labelFactureNo.Text = value.ToString();
            }
        }

        public string FactureOutput
        {
            set
            {
                // Calling ToString on a string returns the same text, so a null value throws here.
                this.labelFactureOutput.Text = value.ToString().Trim();
            }
        }

        public string ServiceKind
        {
            set
            {
                this.labelServiceKind.Text = value.ToString().Trim();
            }
        }

        public string CashierName
        {
            set
            {
                // Adds the cashier prefix to the name; a null value throws on Trim.
                this.labelCashierName.Text = "صندوقدار : " + value.Trim();
            }
        }

        public string DateTime
        {
            set
            {
                this.labelDateTime.Text = value;
            }
        }

        public ArrayList WareNameList
        {
            set
            {
                // The loop puts a newline between names and none before the first or after the
                // last, so each name takes exactly one row.
                int num = 0;
                this.labelWareNameList.Text = "";
                for (num = 0; num < value.Count; num++)
                {
                    if (num != 0)
                    {
                        this.labelWareNameList.Text += "\n";
                    }
                    this.labelWareNameList.Text = string.Concat(this.labelWareNameList.Text, value[num].ToString());
                }
                // The loop leaves num equal to Count, so the height holds one spare line. With 3
                // items and a 15 px font that is 60 px.
                this.labelWareNameList.Height = (num + 1) * this.fontHeight;
                // Shifts every control at least 10 px below the list's top by Count*fontHeight -
                // 18. With 3 items and a 15 px font that is 27 px; with no items it is -18,
                // pulling them up. The quantity, unit price, price and description columns (Top
                // 221 to 223) fall inside that 10 px band, so they stay level with the names.
                foreach (Control control in base.Controls)
                {
                    // The reference is the list's current Top, so any earlier move of the list is
                    // already included. A null list throws at value.Count before any control
                    // moves.
                    if (control.Top < this.labelWareNameList.Top + 10)
                    {
                        continue;
                    }
                    control.Top += value.Count * this.fontHeight - 18;
                }
            }
        }

        public List<double> QuantityList
        {
            set
            {
                int num = 0;
                this.labelQuantityList.Text = "";
                // Builds one row per quantity so that row i lines up with name i.
                for (num = 0; num < value.Count; num++)
                {
                    if (num != 0)
                    {
                        this.labelQuantityList.Text += "\n";
                    }
                    // -1 marks a row with no quantity. Only the separating newline is added, so
                    // later rows stay aligned with the name column.
                    if (value[num] == -1)
                    {
                        this.labelQuantityList.Text += "";
                    }
                    else if (value[num] - Math.Truncate(value[num]) > 0)
                    {
                        this.labelQuantityList.Text = string.Concat(this.labelQuantityList.Text, value[num].ToString("0.000"));
                    }
                    else
                    {
                        this.labelQuantityList.Text = string.Concat(this.labelQuantityList.Text, value[num].ToString());
                    }
                }
                this.labelQuantityList.Height = (num + 1) * this.fontHeight;
            }
        }
        public ArrayList DescriptionList
        {
            set
            {
                int num = 0;
                // Starting with a newline prints each description one line below its row's first
                // line. The (Count+1) height then fits the last entry.
                this.labelDescription.Text = "\n";
                for (num = 0; num < value.Count; num++)
                {
                    if (num != 0)
                    {
                        this.labelDescription.Text += "\n";
                    }
                    this.labelDescription.Text = string.Concat(this.labelDescription.Text, value[num].ToString());
                }
                this.labelDescription.Height = (num + 1) * this.fontHeight;
            }
        }

        public List<double> PriceList
        {
            set
            {
                int num = 0;
                this.labelPriceList.Text = "";
                // The column rows line up with the name rows only when every list has the same
                // count.
                for (num = 0; num < value.Count; num++)
                {
                    if (num != 0)
                    {
                        this.labelPriceList.Text += "\n";
                    }
                    // -1 leaves the row blank but keeps the newline so rows stay aligned.
                    if (value[num] == -1)
                    {
                        this.labelPriceList.Text += "";
                    }
                    else
                    {
                        // Whole doubles reach the helper in their default form, so 1500.0 is
                        // passed as 1500; fractional values keep their decimal digits in the
                        // current culture's format.
                        this.labelPriceList.Text = string.Concat(this.labelPriceList.Text, StringUtility.GetCommaDelimitedNumber(value[num].ToString()));
                    }
                }
                this.labelPriceList.Height = (num + 1) * this.fontHeight;
            }
        }

        public List<double> UnitPriceList
        {
            set
            {
                int num = 0;
                this.labelUnitPriceList.Text = "";
                for (num = 0; num < value.Count; num++)
                {
                    if (num != 0)
                    {
                        this.labelUnitPriceList.Text += "\n";
                    }
                    // -1 leaves the row blank but keeps the newline so rows stay aligned.
                    if (value[num] == -1)
                    {
                        this.labelUnitPriceList.Text += "";
                    }
                    else
                    {
                        // Formatted the same way as the price column; 2500.0 is passed on as 2500.
                        this.labelUnitPriceList.Text = string.Concat(this.labelUnitPriceList.Text, StringUtility.GetCommaDelimitedNumber(value[num].ToString()));
                    }
                }
                this.labelUnitPriceList.Height = (num + 1) * this.fontHeight;
            }
        }

        public ArrayList SummaryItemList
        {
            set
            {
                int num = 0;
                // Summary rows are joined with newlines the same way as the item columns.
                this.labelSummaryItems.Text = "";
                for (num = 0; num < value.Count; num++)
                {
                    if (num != 0)
                    {
                        this.labelSummaryItems.Text += "\n";
                    }
                    this.labelSummaryItems.Text = string.Concat(this.labelSummaryItems.Text, value[num].ToString());
                }
                // The prices column shares this label's Top of 253, so the loop below leaves it
                // beside the items. Its height comes only from SummaryPriceList.
                this.labelSummaryItems.Height = (num + 1) * this.fontHeight;
                foreach (Control control in base.Controls)
                {
                    // Font.Height here is this label's own font, not the item font behind
                    // fontHeight.
                    if (control.Top < this.labelSummaryItems.Top + this.labelSummaryItems.Font.Height)
                    {
                        continue;
                    }
                    // Uses a fixed 23 px per extra row, not fontHeight. One item moves nothing; 3
                    // items move 46 px. Only controls at least one font height below this label's
                    // top are moved.
                    control.Top += (value.Count - 1) * 23;
                }
            }
        }

        public ArrayList SummaryPriceList
        {
            set
            {
                int num = 0;
                this.labelSummaryPrices.Text = "";
                for (num = 0; num < value.Count; num++)
                {
                    if (num != 0)
                    {
                        this.labelSummaryPrices.Text += "\n";
                    }
                    this.labelSummaryPrices.Text = string.Concat(this.labelSummaryPrices.Text, value[num].ToString());
                }
                // It adds no move of its own; the items setter handles the move for both summary
                // columns.
                this.labelSummaryPrices.Height = (num + 1) * this.fontHeight;
            }
        }

        public string DeletedFactorFlag
        {
            set
            {
                // The deleted notice and the reprint notice share the top strip, so a non-empty
                // flag hides the reprint notice.
                if (!string.IsNullOrEmpty(value))
                {
                    this.labelFurtherPrint.Visible = false;
                }
                else
                {
                    this.labelFurtherPrint.Visible = true;
                }
                this.labelDeletedFacture.Text = value;
            }
        }

        public string PayOffType
        {
            set
            {
                // The text is set even when empty, so an empty value also blanks the label.
                this._lblPayOffType.Text = value;
                int num = 0;
                // An empty payment type pulls everything below up 40 px. Otherwise num stays 0 and
                // nothing moves.
                if (string.IsNullOrEmpty(value))
                {
                    num = -40;
                }
                foreach (Control control in base.Controls)
                {
                    // Strict comparison: the payment label itself and anything level with it stay
                    // in place.
                    if (control.Top <= this._lblPayOffType.Top)
                    {
                        continue;
                    }
                    control.Top += num;
                }
            }
        }

        public string RalnozoMessage
        {
            set
            {
                this.labelRalnozoMessage.Text = value;
            }
        }

        public string TotalPrice
        {
            set
            {
                this.labelTotalPrice.Text = value;
                // Replaces the designer's TopCenter, so any value is centred vertically in the 29
                // px box.
                this.labelTotalPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            }
        }

        public string TaxPercent
        {
            set
            {
                this.labelTaxPercent.Text = value;
            }
        }

        public string TaxPrice
        {
            set
            {
                // Only the exact string "0" hides the row; "0.00" or "" is shown as text. The
                // percent label stays visible and nothing moves up; HideTaxSection collapses the
                // gap.
                if (value != "0")
                {
                    this.labelTaxPrice.Text = value;
                    return;
                }
                this.labelTaxPrice.Visible = false;
                this.labelTaxTitle.Visible = false;
            }
        }

        public string ReservationPaidPrice
        {
            set
            {
                // The row starts hidden in InitializeComponent, and this setter leaves Visible
                // unchanged.
                this.lblReservationPaidPrice.Text = StringUtility.GetCommaDelimitedNumber(value.ToString());
            }
        }

        public int DiscountGroupGroupDiscountPrice
        {
            set
            {
                // The int's plain digits are passed on, so 25000 goes in as 25000. The row starts
                // hidden and this setter leaves Visible unchanged.
                this.lblDiscountGroupGroupDiscount.Text = StringUtility.GetCommaDelimitedNumber(value.ToString());
            }
        }

        public string DiscountGroupGroupDiscountTitle
        {
            set
            {
                // The ": -" suffix makes the amount beside it read as a deduction.
                this.lblDiscountGroupGroupDiscountTitle.Text = string.Concat(value, ": -");
            }
        }

        public int DiscountGroupRestaurantDiscountPrice
        {
            set
            {
                // Formatted like the group discount; the row starts hidden and stays hidden here.
                this.lblDiscountGroupRestaurantDiscount.Text = StringUtility.GetCommaDelimitedNumber(value.ToString());
            }
        }

        public string DiscountGroupRestaurantDiscountTitle
        {
            set
            {
                // The ": -" suffix makes the amount beside it read as a deduction.
                this.lblDiscountGroupRestaurantDiscountTitle.Text = string.Concat(value, ": -");
            }
        }

        public int PrintNumber
        {
            set
            {
                // 0 and 1 both mean a first print and leave the notice blank; 2 prints "(2)".
                if (value == 0 || value == 1)
                {
                    this.labelFurtherPrint.Text = "";
                    return;
                }
                // Every other value, including negatives, is printed in the parentheses.
                this.labelFurtherPrint.Text = string.Concat("چاپ مجدد فاکتور (", value.ToString(), ")");
            }
        }

        public int EditedFactureCount
        {
            set
            {
                // 0 leaves the edit notice blank.
                if (value == 0)
                {
                    this._lblEditedFactureCount.Text = "";
                    return;
                }
                // Negative counts are printed as they are, for example "(-1)".
                this._lblEditedFactureCount.Text = string.Concat("ویرایش (", value.ToString(), ")");
            }
        }

        public PrintFactureUc()
        {
            this.InitializeComponent();
            // Read after InitializeComponent, because the label does not exist before it. Every
            // list setter sizes its label from this value.
            this.fontHeight = this.labelWareNameList.Font.Height;
            this.SetPrintMode();
        }

        public void AddMemberInfoText(string text, int numberOfLines)
        {
            // Each call appends one entry and pushes the controls below down 20 px per line. The
            // label grows to 20 px per accumulated line plus one. Example: calls with 1 and then 2
            // lines give a height of 80 and a total shift of 60. Empty text adds nothing and pulls
            // the controls below up 15 px.
            int num = 20 * numberOfLines;
            if (string.IsNullOrEmpty(text))
            {
                num = -15;
            }
            else
            {
                this.memberInfoString = string.Concat(this.memberInfoString, text);
                this.memberInfoString = string.Concat(this.memberInfoString, "\n");
                this.dedicatedLinesForMemberInfo += numberOfLines;
                // The fixed 272 px width replaces the designer's 13 px placeholder, so long text
                // fits across the receipt.
                this.labelMemberInfo.Size = new System.Drawing.Size(272, 20 * (this.dedicatedLinesForMemberInfo + 1));
                this.labelMemberInfo.Visible = true;
                // Trim removes the newline left after the last entry, along with any spaces at
                // either end.
                this.labelMemberInfo.Text = this.memberInfoString.Trim();
            }
            foreach (Control control in base.Controls)
            {
                // Strict comparison keeps the member label and anything level with it in place,
                // while everything lower moves.
                if (control.Top <= this.labelMemberInfo.Top)
                {
                    continue;
                }
                control.Top += num;
            }
        }

        public void AddSaloonFacture(string text, int numberOfLines)
        {
            // Pushes the controls below down 20 px per line. The first call with 2 lines gives a
            // height of 20 × 3 = 60 px and a 40 px move.
            int num = 20 * numberOfLines;
            if (string.IsNullOrEmpty(text))
            {
                // Empty text pulls the controls below up 40 px and leaves the accumulated text
                // unchanged.
                num = -40;
            }
            else
            {
                this.saloonInfo = string.Concat(this.saloonInfo, text);
                this.saloonInfo = string.Concat(this.saloonInfo, "\n");
                this.dedicatedLinesForSaloonInfo += numberOfLines;
                this._lblSaloonFacture.Size = new System.Drawing.Size(272, 20 * (this.dedicatedLinesForSaloonInfo + 1));
                this._lblSaloonFacture.Visible = true;
                this._lblSaloonFacture.Text = this.saloonInfo.Trim();
            }
            foreach (Control control in base.Controls)
            {
                // The label's current Top is the reference, so earlier member-info moves are
                // already included.
                if (control.Top <= this._lblSaloonFacture.Top)
                {
                    continue;
                }
                control.Top += num;
            }
        }

        public void AddToMessage(string text, int numberOfLines)
        {
            // Moves one line less than numberOfLines, so a single-line message moves nothing and 3
            // lines move 40 px. Empty text pulls the controls below up 35 px.
            int num = 20 * (numberOfLines - 1);
            if (string.IsNullOrEmpty(text))
            {
                num = -35;
            }
            else
            {
                this.messageString = string.Concat(this.messageString, text);
                this.messageString = string.Concat(this.messageString, "\n");
                this.dedicatedLinesForMessage += numberOfLines;
                // A first call with one line gives a 40 px label but moves nothing, because the
                // move counts one line fewer.
                this.labelMessage.Size = new System.Drawing.Size(272, 20 * (this.dedicatedLinesForMessage + 1));
                this.labelMessage.Visible = true;
                this.labelMessage.Text = this.messageString.Trim();
            }
            foreach (Control control in base.Controls)
            {
                // Same strict rule as the other Add methods: only controls lower than the message
                // label move.
                if (control.Top <= this.labelMessage.Top)
                {
                    continue;
                }
                control.Top += num;
            }
        }

        public void AddToRestaurantInfo(string text, int numberOfLines)
        {
            // This section uses 18 px line heights for the label but moves the controls below 10
            // px per line.
            int num = numberOfLines * 10;
            if (string.IsNullOrEmpty(text))
            {
                num = -12;
            }
            else
            {
                this.restaurantInfoString = string.Concat(this.restaurantInfoString, text);
                this.restaurantInfoString = string.Concat(this.restaurantInfoString, "\n");
                this.dedicatedLinesForRestaurantInfo += numberOfLines;
                // First call with 2 lines: 18 × 3 = 54 px tall, while the controls below move only
                // 20 px.
                this.labelRestaurant.Height = 18 * (this.dedicatedLinesForRestaurantInfo + 1);
                this.labelRestaurant.Visible = true;
                this.labelRestaurant.Text = this.restaurantInfoString.Trim();
            }
            foreach (Control control in base.Controls)
            {
                if (control.Top < this.labelRestaurant.Top + 10)
                {
                    continue;
                }
                // With empty text the move is numberOfLines*10 - 12, so passing 0 lines pulls the
                // controls below up 12 px. Controls less than 10 px below this label's top are not
                // moved.
                control.Top += numberOfLines * 10 + (num < 0 ? num : 0);
            }
            // Re-applied after every call, including calls with empty text.
            this.labelRestaurant.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Turns the white-on-black header and total cells into black on white. The border and
        /// divider lines keep their black fill.
        /// </summary>
        public void FillBlackAreasWhite()
        {
            // Only these nine filled cells change; the black frame and rule labels stay black.
            this.MakeControlWhite(this.labelNumber2);
            this.MakeControlWhite(this.labelFactureNo);
            this.MakeControlWhite(this.labelName);
            this.MakeControlWhite(this.label1);
            this.MakeControlWhite(this.labelQuantity);
            this.MakeControlWhite(this.labelPriceHeader);
            this.MakeControlWhite(this.labelTotalPriceHeader);
            this.MakeControlWhite(this.labelTotalPrice);
            this.MakeControlWhite(this.labelCurrency);
        }

        internal void HideTaxSection()
        {
            // Y and height are captured first. Only controls strictly below the tax price's top
            // move up by its height (20 px). The title shares that Y, and the percent sits 1 px
            // higher, so neither moves; they are hidden instead.
            int y = this.labelTaxPrice.Location.Y;
            int height = this.labelTaxPrice.Size.Height;
            this.labelTaxPercent.Visible = false;
            this.labelTaxPrice.Visible = false;
            this.labelTaxTitle.Visible = false;
            foreach (Control control in base.Controls)
            {
                if (control.Top <= y)
                {
                    continue;
                }
                control.Top -= height;
            }
        }

        public void HideReservationPaidPrice()
        {
            // Same pattern as the tax section. The title shares this Y, so it is hidden rather
            // than moved.
            int y = this.lblReservationPaidPrice.Location.Y;
            // With the designer height of 20, everything below moves up 20 px, even if the row was
            // never shown.
            int height = this.lblReservationPaidPrice.Size.Height;
            this.lblReservationPaidPrice.Visible = false;
            this.lblReservationPaidPriceTitle.Visible = false;
            foreach (Control control in base.Controls)
            {
                if (control.Top <= y)
                {
                    continue;
                }
                control.Top -= height;
            }
        }

        /// <summary>
        /// Only hides the row; controls below keep their positions.
        /// </summary>
        public void HideDiscountGroupGroupDiscount()
        {
            // The rows stay where they are, so hiding them leaves a gap.
            this.lblDiscountGroupGroupDiscount.Visible = false;
            this.lblDiscountGroupGroupDiscountTitle.Visible = false;
        }

        /// <summary>
        /// Only hides the row; controls below keep their positions.
        /// </summary>
        public void HideDiscountGroupRestaurantDiscount()
        {
            this.lblDiscountGroupRestaurantDiscount.Visible = false;
            this.lblDiscountGroupRestaurantDiscountTitle.Visible = false;
        }

        /// <summary>
        /// Changes only the two colours; font, size and alignment stay as they were.
        /// </summary>
        private void MakeControlWhite(Control control)
        {
            control.BackColor = System.Drawing.Color.White;
            control.ForeColor = System.Drawing.Color.Black;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose; the base call then
            // handles the child controls.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates each label and both picture boxes and sets the starting position and font of
        /// each. The shifting members later adjust these Top values. Layout is suspended while
        /// properties are set and resumed at the end. The control is AutoSize with a 287 px maximum
        /// width and a 3000 px maximum height, so moved content grows it downward. Placeholder
        /// texts such as the sample numbers stay visible unless the matching setter replaces them.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDateTime = new System.Windows.Forms.Label();
            this.labelLine3 = new System.Windows.Forms.Label();
            this.labelCashierName = new System.Windows.Forms.Label();
            this.labelServiceKind = new System.Windows.Forms.Label();
            this.labelFactureId = new System.Windows.Forms.Label();
            this.labelLine2 = new System.Windows.Forms.Label();
            this.labelNumber = new System.Windows.Forms.Label();
            this.labelLine1 = new System.Windows.Forms.Label();
            this.labelDeletedFacture = new System.Windows.Forms.Label();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.labelNumber2 = new System.Windows.Forms.Label();
            this.labelFactureNo = new System.Windows.Forms.Label();
            this.pictureBoxLogoVertical = new System.Windows.Forms.PictureBox();
            this.labelPriceHeader = new System.Windows.Forms.Label();
            this.labelQuantity = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.labelLine4 = new System.Windows.Forms.Label();
            this.labelCurrency = new System.Windows.Forms.Label();
            this.labelTotalPrice = new System.Windows.Forms.Label();
            this.labelTotalPriceHeader = new System.Windows.Forms.Label();
            this.labelRestaurant = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelMemberInfo = new System.Windows.Forms.Label();
            this.labelLine5 = new System.Windows.Forms.Label();
            this.labelRalnozoMessage = new System.Windows.Forms.Label();
            this.labelSummaryPrices = new System.Windows.Forms.Label();
            this.labelSummaryItems = new System.Windows.Forms.Label();
            this.labelLine8 = new System.Windows.Forms.Label();
            this.labelPriceList = new System.Windows.Forms.Label();
            this.labelQuantityList = new System.Windows.Forms.Label();
            this.labelFactureOutput = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelWareNameList = new System.Windows.Forms.Label();
            this.labelMessage = new System.Windows.Forms.Label();
            this.labelTaxPrice = new System.Windows.Forms.Label();
            this.labelTaxTitle = new System.Windows.Forms.Label();
            this.labelTaxPercent = new System.Windows.Forms.Label();
            this.labelFurtherPrint = new System.Windows.Forms.Label();
            this.lblReservationPaidPrice = new System.Windows.Forms.Label();
            this.lblReservationPaidPriceTitle = new System.Windows.Forms.Label();
            this.lblDiscountGroupGroupDiscount = new System.Windows.Forms.Label();
            this.lblDiscountGroupGroupDiscountTitle = new System.Windows.Forms.Label();
            this.lblDiscountGroupRestaurantDiscount = new System.Windows.Forms.Label();
            this.lblDiscountGroupRestaurantDiscountTitle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelUnitPriceList = new System.Windows.Forms.Label();
            this._lblPayOffType = new System.Windows.Forms.Label();
            this._lblSaloonFacture = new System.Windows.Forms.Label();
            this._lblEditedFactureCount = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)this.pictureBoxLogo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.pictureBoxLogoVertical).BeginInit();
            base.SuspendLayout();
            this.labelDateTime.Font = new System.Drawing.Font("B Yekan", 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelDateTime.Location = new System.Drawing.Point(15, 170);
            this.labelDateTime.Name = "labelDateTime";
            this.labelDateTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelDateTime.Size = new System.Drawing.Size(129, 13);
            this.labelDateTime.TabIndex = 41;
            this.labelDateTime.Text = "تاریخ و ساعت";
            this.labelLine3.BackColor = System.Drawing.Color.Black;
            this.labelLine3.Location = new System.Drawing.Point(5, 184);
            this.labelLine3.Name = "labelLine3";
            this.labelLine3.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelLine3.Size = new System.Drawing.Size(280, 1);
            this.labelLine3.TabIndex = 40;
            this.labelCashierName.Font = new System.Drawing.Font("B Yekan", 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelCashierName.Location = new System.Drawing.Point(145, 170);
            this.labelCashierName.Name = "labelCashierName";
            this.labelCashierName.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelCashierName.Size = new System.Drawing.Size(135, 13);
            this.labelCashierName.TabIndex = 39;
            this.labelCashierName.Text = "نام صندوقدار";
            this.labelServiceKind.Font = new System.Drawing.Font("B Yekan", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelServiceKind.Location = new System.Drawing.Point(9, 154);
            this.labelServiceKind.Name = "labelServiceKind";
            this.labelServiceKind.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelServiceKind.Size = new System.Drawing.Size(90, 20);
            this.labelServiceKind.TabIndex = 38;
            this.labelServiceKind.Text = "نوع سرویس";
            this.labelFactureId.Font = new System.Drawing.Font("B Yekan", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelFactureId.ForeColor = System.Drawing.Color.Black;
            this.labelFactureId.Location = new System.Drawing.Point(142, 154);
            this.labelFactureId.Name = "labelFactureId";
            this.labelFactureId.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelFactureId.Size = new System.Drawing.Size(64, 16);
            this.labelFactureId.TabIndex = 37;
            this.labelFactureId.Text = "999999";
            this.labelLine2.BackColor = System.Drawing.Color.Black;
            this.labelLine2.Enabled = false;
            this.labelLine2.Location = new System.Drawing.Point(20, 174);
            this.labelLine2.Name = "labelLine2";
            this.labelLine2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelLine2.Size = new System.Drawing.Size(255, 2);
            this.labelLine2.TabIndex = 36;
            this.labelLine2.Visible = false;
            this.labelNumber.Font = new System.Drawing.Font("B Yekan", 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelNumber.Location = new System.Drawing.Point(213, 156);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelNumber.Size = new System.Drawing.Size(67, 15);
            this.labelNumber.TabIndex = 35;
            this.labelNumber.Text = "شماره سریال:";
            this.labelLine1.BackColor = System.Drawing.Color.Black;
            this.labelLine1.Location = new System.Drawing.Point(3, 153);
            this.labelLine1.Name = "labelLine1";
            this.labelLine1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelLine1.Size = new System.Drawing.Size(280, 2);
            this.labelLine1.TabIndex = 34;
            this.labelDeletedFacture.Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelDeletedFacture.ForeColor = System.Drawing.Color.Red;
            this.labelDeletedFacture.Location = new System.Drawing.Point(12, 2);
            this.labelDeletedFacture.Name = "labelDeletedFacture";
            this.labelDeletedFacture.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelDeletedFacture.Size = new System.Drawing.Size(200, 18);
            this.labelDeletedFacture.TabIndex = 33;
            this.pictureBoxLogo.BackColor = System.Drawing.Color.White;
            this.pictureBoxLogo.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.pictureBoxLogo.Location = new System.Drawing.Point(67, 26);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(141, 112);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxLogo.TabIndex = 55;
            this.pictureBoxLogo.TabStop = false;
            this.labelNumber2.BackColor = System.Drawing.Color.Black;
            this.labelNumber2.Font = new System.Drawing.Font("B Yekan", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelNumber2.ForeColor = System.Drawing.Color.White;
            this.labelNumber2.Location = new System.Drawing.Point(213, 9);
            this.labelNumber2.Margin = new System.Windows.Forms.Padding(0);
            this.labelNumber2.Name = "labelNumber2";
            this.labelNumber2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelNumber2.Size = new System.Drawing.Size(62, 28);
            this.labelNumber2.TabIndex = 56;
            this.labelNumber2.Text = "شماره فیش";
            this.labelNumber2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelFactureNo.BackColor = System.Drawing.Color.Black;
            this.labelFactureNo.Font = new System.Drawing.Font("B Yekan", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelFactureNo.ForeColor = System.Drawing.Color.White;
            this.labelFactureNo.Location = new System.Drawing.Point(213, 37);
            this.labelFactureNo.Margin = new System.Windows.Forms.Padding(0);
            this.labelFactureNo.Name = "labelFactureNo";
            this.labelFactureNo.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelFactureNo.Size = new System.Drawing.Size(62, 33);
            this.labelFactureNo.TabIndex = 57;
            this.labelFactureNo.Text = "999";
            this.labelFactureNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pictureBoxLogoVertical.BackColor = System.Drawing.Color.White;
            this.pictureBoxLogoVertical.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.pictureBoxLogoVertical.Location = new System.Drawing.Point(35, 77);
            this.pictureBoxLogoVertical.Name = "pictureBoxLogoVertical";
            this.pictureBoxLogoVertical.Size = new System.Drawing.Size(222, 70);
            this.pictureBoxLogoVertical.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLogoVertical.TabIndex = 75;
            this.pictureBoxLogoVertical.TabStop = false;
            this.labelPriceHeader.BackColor = System.Drawing.Color.Black;
            this.labelPriceHeader.Font = new System.Drawing.Font("B Yekan", 9.5f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.labelPriceHeader.ForeColor = System.Drawing.Color.White;
            this.labelPriceHeader.Location = new System.Drawing.Point(5, 193);
            this.labelPriceHeader.Name = "labelPriceHeader";
            this.labelPriceHeader.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelPriceHeader.Size = new System.Drawing.Size(46, 21);
            this.labelPriceHeader.TabIndex = 85;
            this.labelPriceHeader.Text = "مبلغ";
            this.labelQuantity.BackColor = System.Drawing.Color.Black;
            this.labelQuantity.Font = new System.Drawing.Font("B Yekan", 9.5f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.labelQuantity.ForeColor = System.Drawing.Color.White;
            this.labelQuantity.Location = new System.Drawing.Point(50, 193);
            this.labelQuantity.Name = "labelQuantity";
            this.labelQuantity.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelQuantity.Size = new System.Drawing.Size(60, 21);
            this.labelQuantity.TabIndex = 82;
            this.labelQuantity.Text = "تعداد";
            this.labelName.BackColor = System.Drawing.Color.Black;
            this.labelName.Font = new System.Drawing.Font("B Yekan", 9.5f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.labelName.ForeColor = System.Drawing.Color.White;
            this.labelName.Location = new System.Drawing.Point(139, 193);
            this.labelName.Name = "labelName";
            this.labelName.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelName.Size = new System.Drawing.Size(142, 21);
            this.labelName.TabIndex = 81;
            this.labelName.Text = "نام محصول";
            this.labelLine4.BackColor = System.Drawing.Color.Black;
            this.labelLine4.Location = new System.Drawing.Point(5, 219);
            this.labelLine4.Name = "labelLine4";
            this.labelLine4.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelLine4.Size = new System.Drawing.Size(280, 1);
            this.labelLine4.TabIndex = 80;
            this.labelCurrency.BackColor = System.Drawing.Color.Black;
            this.labelCurrency.Font = new System.Drawing.Font("B Yekan", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.labelCurrency.ForeColor = System.Drawing.Color.White;
            this.labelCurrency.Location = new System.Drawing.Point(12, 375);
            this.labelCurrency.Name = "labelCurrency";
            this.labelCurrency.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelCurrency.Size = new System.Drawing.Size(46, 29);
            this.labelCurrency.TabIndex = 121;
            this.labelCurrency.Text = "ریال";
            this.labelCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelTotalPrice.BackColor = System.Drawing.Color.Black;
            this.labelTotalPrice.Font = new System.Drawing.Font("B Yekan", 11.25f, System.Drawing.FontStyle.Bold);
            this.labelTotalPrice.ForeColor = System.Drawing.Color.White;
            this.labelTotalPrice.Location = new System.Drawing.Point(54, 375);
            this.labelTotalPrice.Name = "labelTotalPrice";
            this.labelTotalPrice.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelTotalPrice.Size = new System.Drawing.Size(133, 29);
            this.labelTotalPrice.TabIndex = 122;
            this.labelTotalPrice.Text = "999,999,999";
            this.labelTotalPrice.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelTotalPriceHeader.BackColor = System.Drawing.Color.Black;
            this.labelTotalPriceHeader.Font = new System.Drawing.Font("B Yekan", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.labelTotalPriceHeader.ForeColor = System.Drawing.Color.White;
            this.labelTotalPriceHeader.Location = new System.Drawing.Point(185, 375);
            this.labelTotalPriceHeader.Name = "labelTotalPriceHeader";
            this.labelTotalPriceHeader.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelTotalPriceHeader.Size = new System.Drawing.Size(92, 29);
            this.labelTotalPriceHeader.TabIndex = 120;
            this.labelTotalPriceHeader.Text = " قابل پرداخت:";
            this.labelTotalPriceHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelRestaurant.Font = new System.Drawing.Font("B Yekan", 6.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelRestaurant.Location = new System.Drawing.Point(35, 565);
            this.labelRestaurant.Name = "labelRestaurant";
            this.labelRestaurant.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelRestaurant.Size = new System.Drawing.Size(225, 19);
            this.labelRestaurant.TabIndex = 114;
            this.labelRestaurant.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label2.Location = new System.Drawing.Point(4, 541);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(280, 2);
            this.label2.TabIndex = 116;
            this.labelMemberInfo.Font = new System.Drawing.Font("B Yekan", 12f, System.Drawing.FontStyle.Bold);
            this.labelMemberInfo.Location = new System.Drawing.Point(11, 479);
            this.labelMemberInfo.Name = "labelMemberInfo";
            this.labelMemberInfo.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelMemberInfo.Size = new System.Drawing.Size(13, 20);
            this.labelMemberInfo.TabIndex = 111;
            this.labelLine5.BackColor = System.Drawing.Color.Black;
            this.labelLine5.Location = new System.Drawing.Point(5, 247);
            this.labelLine5.Name = "labelLine5";
            this.labelLine5.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelLine5.Size = new System.Drawing.Size(280, 1);
            this.labelLine5.TabIndex = 115;
            this.labelRalnozoMessage.BackColor = System.Drawing.Color.White;
            this.labelRalnozoMessage.Font = new System.Drawing.Font("Tahoma", 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelRalnozoMessage.ForeColor = System.Drawing.Color.Black;
            this.labelRalnozoMessage.Location = new System.Drawing.Point(33, 590);
            this.labelRalnozoMessage.Name = "labelRalnozoMessage";
            this.labelRalnozoMessage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelRalnozoMessage.Size = new System.Drawing.Size(220, 13);
            this.labelRalnozoMessage.TabIndex = 113;
            this.labelRalnozoMessage.Text = "B Y : W W W . V E N D O R . e x a m p l e";
            this.labelRalnozoMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelSummaryPrices.Font = new System.Drawing.Font("B Yekan", 8.25f, System.Drawing.FontStyle.Bold);
            this.labelSummaryPrices.Location = new System.Drawing.Point(54, 253);
            this.labelSummaryPrices.Name = "labelSummaryPrices";
            this.labelSummaryPrices.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelSummaryPrices.Size = new System.Drawing.Size(81, 16);
            this.labelSummaryPrices.TabIndex = 109;
            this.labelSummaryPrices.Text = "999مجموعات";
            this.labelSummaryItems.Font = new System.Drawing.Font("B Yekan", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.labelSummaryItems.Location = new System.Drawing.Point(137, 253);
            this.labelSummaryItems.Name = "labelSummaryItems";
            this.labelSummaryItems.Size = new System.Drawing.Size(140, 16);
            this.labelSummaryItems.TabIndex = 108;
            this.labelLine8.BackColor = System.Drawing.Color.Black;
            this.labelLine8.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelLine8.Location = new System.Drawing.Point(4, 585);
            this.labelLine8.Name = "labelLine8";
            this.labelLine8.Size = new System.Drawing.Size(280, 2);
            this.labelLine8.TabIndex = 107;
            this.labelPriceList.Font = new System.Drawing.Font("B Yekan", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.labelPriceList.Location = new System.Drawing.Point(4, 223);
            this.labelPriceList.Name = "labelPriceList";
            this.labelPriceList.Size = new System.Drawing.Size(75, 23);
            this.labelPriceList.TabIndex = 106;
            this.labelPriceList.Text = "99,999,999";
            this.labelQuantityList.Font = new System.Drawing.Font("B Yekan", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.labelQuantityList.Location = new System.Drawing.Point(58, 223);
            this.labelQuantityList.Name = "labelQuantityList";
            this.labelQuantityList.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelQuantityList.Size = new System.Drawing.Size(42, 23);
            this.labelQuantityList.TabIndex = 105;
            this.labelQuantityList.Text = "999";
            this.labelFactureOutput.Font = new System.Drawing.Font("B Yekan", 11f, System.Drawing.FontStyle.Bold);
            this.labelFactureOutput.Location = new System.Drawing.Point(7, 545);
            this.labelFactureOutput.Name = "labelFactureOutput";
            this.labelFactureOutput.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelFactureOutput.Size = new System.Drawing.Size(272, 25);
            this.labelFactureOutput.TabIndex = 112;
            this.labelFactureOutput.Text = "خروجی فاکتور";
            this.labelDescription.Font = new System.Drawing.Font("B Yekan", 9f, System.Drawing.FontStyle.Bold);
            this.labelDescription.Location = new System.Drawing.Point(69, 221);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelDescription.Size = new System.Drawing.Size(177, 22);
            this.labelDescription.TabIndex = 117;
            this.labelDescription.Tag = "NoWrap";
            this.labelDescription.Text = "توضیحات";
            this.labelWareNameList.Font = new System.Drawing.Font("B Yekan", 9f, System.Drawing.FontStyle.Bold);
            this.labelWareNameList.Location = new System.Drawing.Point(139, 221);
            this.labelWareNameList.Name = "labelWareNameList";
            this.labelWareNameList.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelWareNameList.Size = new System.Drawing.Size(145, 23);
            this.labelWareNameList.TabIndex = 104;
            this.labelWareNameList.Tag = "NoWrap";
            this.labelWareNameList.Text = "نام محصول";
            this.labelMessage.Font = new System.Drawing.Font("B Yekan", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.labelMessage.Location = new System.Drawing.Point(12, 444);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelMessage.Size = new System.Drawing.Size(10, 20);
            this.labelMessage.TabIndex = 110;
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelTaxPrice.Font = new System.Drawing.Font("B Yekan", 8.25f, System.Drawing.FontStyle.Bold);
            this.labelTaxPrice.Location = new System.Drawing.Point(12, 274);
            this.labelTaxPrice.Name = "labelTaxPrice";
            this.labelTaxPrice.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelTaxPrice.Size = new System.Drawing.Size(115, 20);
            this.labelTaxPrice.TabIndex = 125;
            this.labelTaxPrice.Text = "99,999";
            this.labelTaxTitle.Font = new System.Drawing.Font("B Yekan", 8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.labelTaxTitle.Location = new System.Drawing.Point(138, 274);
            this.labelTaxTitle.Name = "labelTaxTitle";
            this.labelTaxTitle.Size = new System.Drawing.Size(131, 20);
            this.labelTaxTitle.TabIndex = 124;
            this.labelTaxTitle.Text = ":مالیات";
            this.labelTaxTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTaxPercent.Font = new System.Drawing.Font("B Yekan", 8.25f, System.Drawing.FontStyle.Bold);
            this.labelTaxPercent.Location = new System.Drawing.Point(249, 273);
            this.labelTaxPercent.Name = "labelTaxPercent";
            this.labelTaxPercent.Size = new System.Drawing.Size(31, 20);
            this.labelTaxPercent.TabIndex = 126;
            this.labelFurtherPrint.Font = new System.Drawing.Font("B Yekan", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.labelFurtherPrint.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelFurtherPrint.Location = new System.Drawing.Point(27, 2);
            this.labelFurtherPrint.Name = "labelFurtherPrint";
            this.labelFurtherPrint.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelFurtherPrint.Size = new System.Drawing.Size(235, 28);
            this.labelFurtherPrint.TabIndex = 131;
            this.labelFurtherPrint.Text = "چاپ مجدد فاکتور9";
            this.labelFurtherPrint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblReservationPaidPrice.BackColor = System.Drawing.Color.White;
            this.lblReservationPaidPrice.Font = new System.Drawing.Font("B Yekan", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.lblReservationPaidPrice.ForeColor = System.Drawing.Color.Black;
            this.lblReservationPaidPrice.Location = new System.Drawing.Point(12, 300);
            this.lblReservationPaidPrice.Name = "lblReservationPaidPrice";
            this.lblReservationPaidPrice.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblReservationPaidPrice.Size = new System.Drawing.Size(117, 20);
            this.lblReservationPaidPrice.TabIndex = 137;
            this.lblReservationPaidPrice.Text = "999,999,999";
            this.lblReservationPaidPrice.Visible = false;
            this.lblReservationPaidPriceTitle.AutoSize = true;
            this.lblReservationPaidPriceTitle.BackColor = System.Drawing.Color.White;
            this.lblReservationPaidPriceTitle.Font = new System.Drawing.Font("B Yekan", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.lblReservationPaidPriceTitle.ForeColor = System.Drawing.Color.Black;
            this.lblReservationPaidPriceTitle.Location = new System.Drawing.Point(138, 300);
            this.lblReservationPaidPriceTitle.Name = "lblReservationPaidPriceTitle";
            this.lblReservationPaidPriceTitle.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblReservationPaidPriceTitle.Size = new System.Drawing.Size(112, 17);
            this.lblReservationPaidPriceTitle.TabIndex = 135;
            this.lblReservationPaidPriceTitle.Text = "بیعانه پرداخت شده :";
            this.lblReservationPaidPriceTitle.Visible = false;
            this.lblDiscountGroupGroupDiscount.BackColor = System.Drawing.Color.White;
            this.lblDiscountGroupGroupDiscount.Font = new System.Drawing.Font("B Yekan", 8.25f, System.Drawing.FontStyle.Bold);
            this.lblDiscountGroupGroupDiscount.ForeColor = System.Drawing.Color.Black;
            this.lblDiscountGroupGroupDiscount.Location = new System.Drawing.Point(12, 326);
            this.lblDiscountGroupGroupDiscount.Name = "lblDiscountGroupGroupDiscount";
            this.lblDiscountGroupGroupDiscount.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblDiscountGroupGroupDiscount.Size = new System.Drawing.Size(117, 20);
            this.lblDiscountGroupGroupDiscount.TabIndex = 139;
            this.lblDiscountGroupGroupDiscount.Text = "999,999,999";
            this.lblDiscountGroupGroupDiscount.Visible = false;
            this.lblDiscountGroupGroupDiscountTitle.BackColor = System.Drawing.Color.White;
            this.lblDiscountGroupGroupDiscountTitle.Font = new System.Drawing.Font("B Yekan", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.lblDiscountGroupGroupDiscountTitle.ForeColor = System.Drawing.Color.Black;
            this.lblDiscountGroupGroupDiscountTitle.Location = new System.Drawing.Point(138, 326);
            this.lblDiscountGroupGroupDiscountTitle.Name = "lblDiscountGroupGroupDiscountTitle";
            this.lblDiscountGroupGroupDiscountTitle.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblDiscountGroupGroupDiscountTitle.Size = new System.Drawing.Size(134, 20);
            this.lblDiscountGroupGroupDiscountTitle.TabIndex = 138;
            this.lblDiscountGroupGroupDiscountTitle.Text = "تخفیف گروهی گروه:";
            this.lblDiscountGroupGroupDiscountTitle.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblDiscountGroupGroupDiscountTitle.Visible = false;
            this.lblDiscountGroupRestaurantDiscount.BackColor = System.Drawing.Color.White;
            this.lblDiscountGroupRestaurantDiscount.Font = new System.Drawing.Font("B Yekan", 8.25f, System.Drawing.FontStyle.Bold);
            this.lblDiscountGroupRestaurantDiscount.ForeColor = System.Drawing.Color.Black;
            this.lblDiscountGroupRestaurantDiscount.Location = new System.Drawing.Point(12, 351);
            this.lblDiscountGroupRestaurantDiscount.Name = "lblDiscountGroupRestaurantDiscount";
            this.lblDiscountGroupRestaurantDiscount.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblDiscountGroupRestaurantDiscount.Size = new System.Drawing.Size(117, 20);
            this.lblDiscountGroupRestaurantDiscount.TabIndex = 141;
            this.lblDiscountGroupRestaurantDiscount.Text = "999,999,999";
            this.lblDiscountGroupRestaurantDiscount.Visible = false;
            this.lblDiscountGroupRestaurantDiscountTitle.BackColor = System.Drawing.Color.White;
            this.lblDiscountGroupRestaurantDiscountTitle.Font = new System.Drawing.Font("B Yekan", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.lblDiscountGroupRestaurantDiscountTitle.ForeColor = System.Drawing.Color.Black;
            this.lblDiscountGroupRestaurantDiscountTitle.Location = new System.Drawing.Point(138, 351);
            this.lblDiscountGroupRestaurantDiscountTitle.Name = "lblDiscountGroupRestaurantDiscountTitle";
            this.lblDiscountGroupRestaurantDiscountTitle.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblDiscountGroupRestaurantDiscountTitle.Size = new System.Drawing.Size(136, 20);
            this.lblDiscountGroupRestaurantDiscountTitle.TabIndex = 140;
            this.lblDiscountGroupRestaurantDiscountTitle.Text = "تخفیف گروهی رستوران:";
            this.lblDiscountGroupRestaurantDiscountTitle.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblDiscountGroupRestaurantDiscountTitle.Visible = false;
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("B Yekan", 9.5f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(106, 193);
            this.label1.Name = "label1";
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label1.Size = new System.Drawing.Size(34, 21);
            this.label1.TabIndex = 142;
            this.label1.Text = "فی";
            this.labelUnitPriceList.Font = new System.Drawing.Font("B Yekan", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this.labelUnitPriceList.Location = new System.Drawing.Point(94, 223);
            this.labelUnitPriceList.Name = "labelUnitPriceList";
            this.labelUnitPriceList.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelUnitPriceList.Size = new System.Drawing.Size(67, 23);
            this.labelUnitPriceList.TabIndex = 143;
            this.labelUnitPriceList.Text = "9,999,999";
            this._lblPayOffType.BackColor = System.Drawing.Color.White;
            this._lblPayOffType.Font = new System.Drawing.Font("B Yekan", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 178);
            this._lblPayOffType.ForeColor = System.Drawing.Color.Black;
            this._lblPayOffType.Location = new System.Drawing.Point(11, 410);
            this._lblPayOffType.Name = "_lblPayOffType";
            this._lblPayOffType.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this._lblPayOffType.Size = new System.Drawing.Size(267, 20);
            this._lblPayOffType.TabIndex = 145;
            this._lblPayOffType.Text = "نحوه ی تسویه";
            this._lblPayOffType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblSaloonFacture.Font = new System.Drawing.Font("B Yekan", 8.25f, System.Drawing.FontStyle.Bold);
            this._lblSaloonFacture.Location = new System.Drawing.Point(11, 509);
            this._lblSaloonFacture.Name = "_lblSaloonFacture";
            this._lblSaloonFacture.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this._lblSaloonFacture.Size = new System.Drawing.Size(13, 20);
            this._lblSaloonFacture.TabIndex = 148;
            this._lblEditedFactureCount.Font = new System.Drawing.Font("B Yekan", 9f);
            this._lblEditedFactureCount.Location = new System.Drawing.Point(7, 3);
            this._lblEditedFactureCount.Name = "_lblEditedFactureCount";
            this._lblEditedFactureCount.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this._lblEditedFactureCount.Size = new System.Drawing.Size(99, 20);
            this._lblEditedFactureCount.TabIndex = 110;
            this._lblEditedFactureCount.Text = "ویرایش9";
            this._lblEditedFactureCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label3.BackColor = System.Drawing.Color.Black;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label3.Location = new System.Drawing.Point(11, 373);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(265, 2);
            this.label3.TabIndex = 149;
            this.label4.BackColor = System.Drawing.Color.Black;
            this.label4.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label4.Location = new System.Drawing.Point(11, 404);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(265, 2);
            this.label4.TabIndex = 150;
            this.label5.BackColor = System.Drawing.Color.Black;
            this.label5.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label5.Location = new System.Drawing.Point(10, 373);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(2, 33);
            this.label5.TabIndex = 151;
            this.label6.BackColor = System.Drawing.Color.Black;
            this.label6.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label6.Location = new System.Drawing.Point(276, 373);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(2, 33);
            this.label6.TabIndex = 152;
            this.label7.BackColor = System.Drawing.Color.Black;
            this.label7.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label7.Location = new System.Drawing.Point(274, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(2, 60);
            this.label7.TabIndex = 153;
            this.label8.BackColor = System.Drawing.Color.Black;
            this.label8.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label8.Location = new System.Drawing.Point(212, 10);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(2, 60);
            this.label8.TabIndex = 154;
            this.label9.BackColor = System.Drawing.Color.Black;
            this.label9.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label9.Location = new System.Drawing.Point(212, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(64, 2);
            this.label9.TabIndex = 155;
            this.label10.BackColor = System.Drawing.Color.Black;
            this.label10.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label10.Location = new System.Drawing.Point(212, 70);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(64, 2);
            this.label10.TabIndex = 156;
            this.label11.BackColor = System.Drawing.Color.Black;
            this.label11.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label11.Location = new System.Drawing.Point(14, 213);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(265, 0);
            this.label11.TabIndex = 157;
            this.label12.BackColor = System.Drawing.Color.Black;
            this.label12.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label12.Location = new System.Drawing.Point(14, 193);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(265, 0);
            this.label12.TabIndex = 158;
            base.AutoSize = true;
            base.BackColor = System.Drawing.Color.White;
            base.Controls.Add(this.labelNumber);
            base.Controls.Add(this.label12);
            base.Controls.Add(this.label11);
            base.Controls.Add(this.label10);
            base.Controls.Add(this.label9);
            base.Controls.Add(this.label8);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label3);
            base.Controls.Add(this._lblSaloonFacture);
            base.Controls.Add(this.labelTotalPrice);
            base.Controls.Add(this._lblPayOffType);
            base.Controls.Add(this.labelUnitPriceList);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.lblDiscountGroupRestaurantDiscount);
            base.Controls.Add(this.lblDiscountGroupRestaurantDiscountTitle);
            base.Controls.Add(this.lblDiscountGroupGroupDiscount);
            base.Controls.Add(this.lblDiscountGroupGroupDiscountTitle);
            base.Controls.Add(this.lblReservationPaidPrice);
            base.Controls.Add(this.lblReservationPaidPriceTitle);
            base.Controls.Add(this.labelTaxPercent);
            base.Controls.Add(this.labelTaxPrice);
            base.Controls.Add(this.labelTaxTitle);
            base.Controls.Add(this.labelCurrency);
            base.Controls.Add(this.labelTotalPriceHeader);
            base.Controls.Add(this.labelMemberInfo);
            base.Controls.Add(this.labelLine5);
            base.Controls.Add(this.labelSummaryPrices);
            base.Controls.Add(this.labelSummaryItems);
            base.Controls.Add(this.labelPriceList);
            base.Controls.Add(this.labelQuantityList);
            base.Controls.Add(this.labelDescription);
            base.Controls.Add(this.labelWareNameList);
            base.Controls.Add(this._lblEditedFactureCount);
            base.Controls.Add(this.labelMessage);
            base.Controls.Add(this.labelPriceHeader);
            base.Controls.Add(this.labelQuantity);
            base.Controls.Add(this.labelName);
            base.Controls.Add(this.labelLine4);
            base.Controls.Add(this.pictureBoxLogoVertical);
            base.Controls.Add(this.labelLine1);
            base.Controls.Add(this.labelFactureNo);
            base.Controls.Add(this.labelNumber2);
            base.Controls.Add(this.pictureBoxLogo);
            base.Controls.Add(this.labelDateTime);
            base.Controls.Add(this.labelLine3);
            base.Controls.Add(this.labelCashierName);
            base.Controls.Add(this.labelServiceKind);
            base.Controls.Add(this.labelFactureId);
            base.Controls.Add(this.labelLine2);
            base.Controls.Add(this.labelFurtherPrint);
            base.Controls.Add(this.labelDeletedFacture);
            base.Controls.Add(this.labelRestaurant);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.labelRalnozoMessage);
            base.Controls.Add(this.labelLine8);
            base.Controls.Add(this.labelFactureOutput);
            base.Font = new System.Drawing.Font("Impact", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            base.MaximumSize = new System.Drawing.Size(287, 3000);
            base.Name = "PrintFactureUc";
            base.Size = new System.Drawing.Size(287, 619);
            ((System.ComponentModel.ISupportInitialize)this.pictureBoxLogo).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pictureBoxLogoVertical).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public void SetPicture(string logoFile)
        {
            // Returns without changing either logo if there is no path or no file. An unreadable
            // image also leaves both logos as they were.
            if (string.IsNullOrEmpty(logoFile))
            {
                return;
            }
            // A missing file is ignored the same way as an empty path.
            if (!File.Exists(logoFile))
            {
                return;
            }
            try
            {
                // Read from the file's bytes, so the file is not kept open while the image lives.
                Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(logoFile)));
                // Logos up to 1.5 times as wide as tall go in the 141x112 stretched box; wider
                // ones go in the auto-sized box. A 300x200 image counts as the box (1.5), a
                // 400x200 one as wide. The unused box is hidden.
                if ((double)image.Width / image.Height <= 1.5)
                {
                    // Only the other box is hidden, so two calls with logos of different shapes
                    // can leave both boxes hidden.
                    this.pictureBoxLogo.Image = image;
                    this.pictureBoxLogoVertical.Visible = false;
                }
                else
                {
                    this.pictureBoxLogoVertical.Image = image;
                    this.pictureBoxLogo.Visible = false;
                }
            }
            catch
            {
            }
        }

        private void SetPrintMode()
        {
        }
    }
}
