/*
 * A user control that prints itself by redrawing its child controls with GDI+ onto the printed
 * page, rather than copying its screen pixels. PrintToPrinter picks the printer and paper and
 * calls PrintToPrinterInternal, which runs Print. Print raises PrintPage, which is handled by
 * PrintDoc, and PrintDoc calls DrawForm to paint the background and each visible child, shifted
 * right by LeftMargin. GetColor inverts colours when NegativeColor is set. saveLocationSize writes
 * each child's bounds into its Tag as comma-separated text, and both resetLocationSize and
 * DrawForm read that text back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace RalreVel.Kiosk.Printer.Uc{
	public class PrintableUserControl : System.Windows.Forms.UserControl
	{
		public PrintDocument printDocument1;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Read in the constructor and used when PrintToPrinter gets a blank printer name; if
        /// reading it throws, it stays null.
        /// </summary>
        private string defaultPrinter;
		/// <summary>
		/// Horizontal offset added to every X position that DrawForm uses for children; only
		/// PrintToPrinter sets it, and only when a printer name is given.
		/// </summary>
		public int LeftMargin = 0;

		public bool NegativeColor=false;
		
		public PrintableUserControl()
		{
			InitializeComponent();
			try{
				this.defaultPrinter=this.printDocument1.PrinterSettings.PrinterName;
			}catch(Exception){
			}

		}

		/// <summary>
		/// Puts "X,Y,W,H" in front of each child's Tag and keeps any old tag after a comma. For
		/// example, a label at (10,20), sized 100x15, with Tag "nowrap" gets the Tag
		/// "10,20,100,15,nowrap", so field 4 is the option DrawForm checks.
		/// </summary>
		protected void saveLocationSize()
		{
			foreach (Control c in this.Controls)
			{
				if(c.Tag!=null)
				{
					c.Tag = c.Location.X + "," + c.Location.Y + "," + c.Size.Width + "," + c.Size.Height + "," +c.Tag;
				}
				else{
					c.Tag=c.Location.X + "," + c.Location.Y + "," + c.Size.Width + "," + c.Size.Height;
				}
			}
		}
		/// <summary>
		/// Reads only the first four Tag fields, so it needs saveLocationSize to have run first; a
		/// null Tag or a non-numeric field throws.
		/// </summary>
		protected void resetLocationSize()
		{
			foreach (Control c in this.Controls)
			{
				String[] vals = c.Tag.ToString().Split(',');
			c.Location   = new Point(Int32.Parse(vals[0]),Int32.Parse(vals[1]));
				c.Size   = new Size(Int32.Parse(vals[2]),Int32.Parse(vals[3]));
			}
		}
		protected override void Dispose( bool disposing )
		{
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
		}

		#region drawingFunctions 
		/// <summary>
		/// XOR with 0xffffff flips the RGB bits and keeps alpha: white 0xFFFFFFFF becomes black
		/// 0xFF000000, and 0xFF336699 becomes 0xFFCC9966.
		/// </summary>
		private System.Drawing.Color GetColor(System.Drawing.Color color)
		{
			if(NegativeColor==false)
				return color;
			else
				return Color.FromArgb(color.ToArgb()^0xffffff);
		}
		private void DrawForm(System.Drawing.Graphics g)
		{

			// The fill height is cut to 3 pixels below a child named labelLine7 if one exists (the
			// last match wins); otherwise the whole control height is used.
			int fillHeight=this.Height;
			foreach(Control c in this.Controls)
			{
				if(c.Name=="labelLine7")
				{
					fillHeight =c.Top+3;
				}
			}
			g.ScaleTransform(1, 1, MatrixOrder.Append);
			// The background starts at x 0, not at LeftMargin.
			g.FillRectangle(new SolidBrush(GetColor(this.BackColor)), 0,0, this.Width,fillHeight);


		foreach(Control c in this.Controls)
			{
				if(c.Visible)
				{
					// Children are matched by short type name, so "System.Windows.Forms.Label"
					// becomes "Label"; any type not listed below is not drawn.
					string type =c.GetType().ToString();
					type =type.Substring(type.LastIndexOf(".")+1);
					switch (type)
					{							
						case "Button":
							Button thisButton = ((Button)c);							
							ControlPaint.DrawButton(g, LeftMargin + thisButton.Left, thisButton.Top, thisButton.Width, thisButton.Height, ButtonState.Normal);
							// The text is centred horizontally by subtracting half its measured
							// width, and vertically by subtracting half the height of "a".
							g.DrawString(thisButton.Text, 
										thisButton.Font, 
										new SolidBrush(GetColor(thisButton.ForeColor)), LeftMargin + thisButton.Left + thisButton.Width / 2 - g.MeasureString(thisButton.Text, thisButton.Font).Width / 2.0F, 
										thisButton.Top + thisButton.Height / 2 - g.MeasureString("a", thisButton.Font).Height / 2.0F, 
										new StringFormat());
							break;
						case "TextBox":
							TextBox thisTextBox = ((TextBox)c);							
							ControlPaint.DrawButton(g, LeftMargin + thisTextBox.Left, thisTextBox.Top, thisTextBox.Width, thisTextBox.Height, ButtonState.Pushed);							
							g.FillRectangle(new SolidBrush(this.GetColor(thisTextBox.BackColor)), LeftMargin + (thisTextBox.Left + 1), (thisTextBox.Top + 1), thisTextBox.Width - 2, thisTextBox.Height - 2);
							g.DrawString(thisTextBox.Text, 
										thisTextBox.Font, 
										new SolidBrush(this.GetColor(thisTextBox.ForeColor)), LeftMargin + thisTextBox.Left + 2, thisTextBox.Top + thisTextBox.Height / 2 - g.MeasureString("a", thisTextBox.Font).Height / 2.0F, 
										new StringFormat());
							break;					
						case "CheckBox":
							CheckBox thisCheckBox = ((CheckBox)c);
							if(thisCheckBox.Checked)
							{
								// The box side is half the control height and sits at the
								// control's top-left corner.
								ControlPaint.DrawCheckBox(g, LeftMargin + thisCheckBox.Left, thisCheckBox.Top, thisCheckBox.Height / 2, thisCheckBox.Height / 2, ButtonState.Checked);															
							}
							else
							{
								ControlPaint.DrawCheckBox(g, LeftMargin + thisCheckBox.Left, thisCheckBox.Top, thisCheckBox.Height / 2, thisCheckBox.Height / 2, ButtonState.Normal);								
							}
							// The text ends Height pixels before the control's right edge.
							g.DrawString(thisCheckBox.Text, 
								thisCheckBox.Font, 
								new SolidBrush(this.GetColor(thisCheckBox.ForeColor)), LeftMargin + thisCheckBox.Right - thisCheckBox.Height - g.MeasureString(thisCheckBox.Text, thisCheckBox.Font).Width, thisCheckBox.Top, 
								new StringFormat());
									
							break;							
						case "Label":
							Label thisLabel = ((Label)c);

							StringFormat sf = new StringFormat();
							if (thisLabel.RightToLeft == RightToLeft.Yes)
							{
								sf.FormatFlags = StringFormatFlags.DirectionRightToLeft;
							}
							if (thisLabel.Tag != null)
							{
								// The fifth Tag field, added after the saved bounds, can turn off
								// wrapping.
								string[] vals = c.Tag.ToString().Split(',');
								if (vals.Length > 4)
								{
									if (vals[4].ToString().ToLower() == "nowrap")
										sf.FormatFlags |= StringFormatFlags.NoWrap;
								}
							}
							RectangleF rf = new RectangleF(LeftMargin+thisLabel.Left, thisLabel.Top, thisLabel.Width, thisLabel.Height);

									
							
							// White backgrounds are left unfilled, so only coloured labels paint a
							// box.
							if(thisLabel.BackColor !=Color.White)
								g.FillRectangle(new SolidBrush(this.GetColor(thisLabel.BackColor)), LeftMargin+thisLabel.Left, thisLabel.Top, thisLabel.Width, thisLabel.Height);
							if(thisLabel.BorderStyle ==BorderStyle.FixedSingle)
								g.DrawRectangle(new Pen(NegativeColor==true?Brushes.White:Brushes.Black), LeftMargin+thisLabel.Left, thisLabel.Top, thisLabel.Width, thisLabel.Height);
							if(thisLabel.BorderStyle ==BorderStyle.Fixed3D)
								g.DrawRectangle(new Pen(Brushes.Red), LeftMargin+thisLabel.Left, thisLabel.Top, thisLabel.Width, thisLabel.Height);

							// Left-aligned text keeps the default Near alignment.
							if(thisLabel.TextAlign==ContentAlignment.BottomCenter || thisLabel.TextAlign==ContentAlignment.MiddleCenter  || thisLabel.TextAlign==ContentAlignment.TopCenter )
								sf.Alignment=StringAlignment.Center;
							else
								if(thisLabel.TextAlign==ContentAlignment.BottomRight || thisLabel.TextAlign==ContentAlignment.MiddleRight  || thisLabel.TextAlign==ContentAlignment.TopRight )
								sf.Alignment=StringAlignment.Far;
							g.DrawString(thisLabel.Text, 
										thisLabel.Font, 
										new SolidBrush(GetColor(thisLabel.ForeColor)), rf, 
										sf);
							break;
						case "PictureBox":
							PictureBox pc = ((PictureBox)c);
							if(pc.Image !=null)
							{
								RectangleF crf = new RectangleF(LeftMargin+pc.Left, pc.Top, pc.Width, pc.Height);
								g.DrawImage(pc.Image ,crf );

							}
							break;						
					}
				}
			}
			
		}
		#endregion



		#region PrintToPrinter
		public string DocumentName
		{
			get
			{
				return this.printDocument1.DocumentName;
			}
			set
			{
				this.printDocument1.DocumentName = value;
			}
		}
		/// <summary>
		/// PrintPage handler; HasMorePages is never set, so each Print call produces a single page.
		/// </summary>
		private void PrintDoc(Object sender,PrintPageEventArgs e)
		{
			this.DrawForm(e.Graphics);
			ScaleForm(e.Graphics);
		}
		private void ScaleForm(Graphics g)
		{
			if (g == null)
				System.Windows.Forms.MessageBox.Show("shit");
			g.ScaleTransform(0.3f, 1.0f);
		}
		/// <summary>
		/// set printer's properties
		/// Print the form
		/// </summary>
		/// <param name="printerName"></param>
		/// <param name="paperSize"></param>
		/// <param name="leftMargin"></param>
		/// <returns>return true if the form has been printed else return false</returns>
		public bool PrintToPrinter(string printerName, string paperSize, int leftMargin)
		{
			
				
				this.printDocument1.PrinterSettings.ToPage=10;

				// With a blank name, the default printer is used and the paper size and margin are
				// left as they are.
				if(printerName.Trim() == "")
				{
					printDocument1.PrinterSettings.PrinterName = this.defaultPrinter;
				}
				else
				{
					PaperSize ps =null;
					printDocument1.PrinterSettings.PrinterName = printerName;					
					// Takes the first paper size whose name matches paperSize exactly; if none
					// matches, ps stays null.
					foreach(PaperSize pz in printDocument1.PrinterSettings.PaperSizes)
					{
						if(pz.PaperName==paperSize)
						{
							ps=pz;
							break;
						}

					}
					LeftMargin = leftMargin;
					printDocument1.PrinterSettings.DefaultPageSettings.PaperSize =ps;
					printDocument1.DefaultPageSettings.PaperSize =ps;
				}

				return PrintToPrinterInternal();

		}
		/// <summary>
		/// Returns false without printing when the printer settings are not valid, and false when
		/// Print throws any exception.
		/// </summary>
		private bool PrintToPrinterInternal()
		{
			//check if the printer is valide
			if(!printDocument1.PrinterSettings.IsValid)
				return false;
			try
			{
			printDocument1.Print();
			
			}
			catch(System.ComponentModel.Win32Exception)
			{
				return false;
			}
			catch(System.Exception)
			{
                return false;
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Creates printDocument1 and hooks up PrintDoc; the constructor reads the printer name
		/// only after this.
		/// </summary>
		private void InitializeComponent()
		{
			printDocument1 = new System.Drawing.Printing.PrintDocument();
			//
			// printDocument1
			//
			printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDoc);
			// 
			// PrintableUserControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Name = "PrintableUserControl";
			this.Size = new System.Drawing.Size(186, 118);
		}
	}
}
