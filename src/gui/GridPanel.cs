/*
 * A Windows Forms control that reads zones from an XML file, lays them out as a grid and paints
 * it, listing each entry as its name and id inside its cell. It also maps mouse clicks back to
 * those entries. Each paint measures all cell text to size the columns and rows, centres the grid,
 * and enlarges the control when the grid does not fit. It also records one hit rectangle per drawn
 * entry in tgtSpot and idAtSpot. On mouse-up the entry under the cursor becomes currentID; a left
 * click then shows a TargetInfo window, and a right click shows a menu of the actions that list
 * that id.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Data;

namespace MutaGui
{
	public class GridPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set by each paint to the top-left corner of the first data cell, which is the centring
		/// offset plus the header band, in control coordinates.
		/// </summary>
		public float X0, Y0;
		private int currentID;
		/// <summary>
		/// Hold the control size at the first paint; zero means one-time paint setup has not run
		/// yet. Later paints also use them to shrink the control back after it has been enlarged.
		/// </summary>
		private int originalW, originalH;

		public int GetCurrentID()
		{
			return currentID;
		}

		private string xmlFile = "";
		public ZoneInfo xml;

		Color gridColor, playerColor, mutanColor, specialColor;
		Color playerBkgndColor;
		float[] arrMaxWidth, arrMaxHeight;
		SizeF brdr;
		SolidBrush buttonBrush;
		SolidBrush blackBrush;
		Pen whitePen;
		Pen darkGrayPen;
		SolidBrush bkgnd;
		float lineh;
		RectangleF[] tgtSpot;
		int[] idAtSpot;
		TargetInfo TargetInfoDlg;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GridPanel()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
			originalH = 0;
			originalW = 0;
			currentID = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}   
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.Name = "GridPanel";
			this.Load += new System.EventHandler(this.OnInitGrid);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintGrid);
		}
		#endregion

		public string XmlFileName
		{
			set { xmlFile = value; }
			get { return xmlFile; }
		}

		public Color GridColor
		{
			set { gridColor = value; }
			get { return gridColor; }
		}

		public Color PlayerBkgndColor
		{
			set { playerBkgndColor = value; }
			get { return playerBkgndColor; }
		}

		public Color PlayerColor
		{
			set { playerColor = value; }
			get { return playerColor; }
		}

		public Color SpecialColor
		{
			set { specialColor = value; }
			get { return specialColor; }
		}

		public Color MutanColor
		{
			set { mutanColor = value; }
			get { return mutanColor; }
		}

		public void RefreshData()
		{
			// The data path arrives as a zero-terminated ASCII string, so its length stops at the
			// first zero byte or at 250. The file name is appended with no separator added.
			byte[] path = new byte[250];
			Itfc.GetDataPath(path);
			int len = 0;
			while(len < 250 && path[len] != 0)
				++len;
			string dataPath = System.Text.Encoding.ASCII.GetString(path, 0, len);

			xml = new ZoneInfo(dataPath + xmlFile);
		}

		/// <summary>
		/// Draws a raised box: white top and left edges, dark gray right and bottom edges, and the
		/// text centred. The brushes and pens are created on the first call and reused, so
		/// buttonBrush keeps the BackColor in effect at that moment.
		/// </summary>
		void DrawButton(Graphics e, float x, float y, float w, float h, string txt)
		{
			if(null == buttonBrush)
			{
				buttonBrush = new SolidBrush(this.BackColor);
			}
			if(null == blackBrush)
			{
				blackBrush = new SolidBrush(Color.Black);
			}
			if(null == darkGrayPen)
			{
				darkGrayPen = new Pen(Color.DarkGray);
			}
			if(null == whitePen)
			{
				whitePen = new Pen(Color.White);
			}
			e.FillRectangle(buttonBrush, x, y, w, h);
			e.DrawLine(whitePen, x, y, x + w - 1, y);
			e.DrawLine(whitePen, x, y, x, y + h - 1);
			e.DrawLine(darkGrayPen, x + w, y, x + w, y + h);
			e.DrawLine(darkGrayPen, x, y + h, x + w, y + h);
			SizeF meas = e.MeasureString(txt, this.Font);
			e.DrawString(txt, this.Font, 
				blackBrush, 
				x + (w - meas.Width) / 2,
				y + (h - meas.Height) / 2);
		}

		private void InitPainting(Graphics e)
		{
			if(0 == originalH)
			{
				originalH = Height;
				originalW = Width;
				bkgnd = new SolidBrush(this.BackColor);
				// After this block, brdr.Width is the width of "999" and sizes the header cells,
				// brdr.Height is the width of one space and serves as cell padding, and lineh is
				// the height of one text line.
				brdr = e.MeasureString(" ", this.Font);
				lineh = brdr.Height;
				brdr.Height = brdr.Width;
				brdr.Width = e.MeasureString("999", this.Font).Width;
			}
			e.FillRectangle(bkgnd, 0, 0, Width, Height);

			// The XML is loaded lazily here on the first paint, unless a caller has already run
			// RefreshData.
			if(null == xml)
			{
				RefreshData();
			}
		}


		private void OnPaintGrid(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			InitPainting(e.Graphics);

			try 
			{
				// The first pass only measures: each column gets its widest entry text and each
				// row its tallest stacked list, with brdr.Width as the minimum for both.
				arrMaxWidth = new float[xml.area.Width];
				arrMaxHeight = new float[xml.area.Height];
				int i;
				for(i = 0; i < xml.area.Height; ++i)
				{
					arrMaxHeight[i] = 0;
				}
				for(i = 0; i < xml.area.Width; ++i)
				{
					arrMaxWidth[i] = 0;
				}
				int playerX = 0, playerY = 0;
				int ix = 0;

				for(int y = xml.area.Height - 1; y >= 0; --y)
				{
					float maxH = 0;
					for(int x = 0; x < xml.area.Width; ++x)
					{
						XmlNode area = xml.GetArea(xml.area.X + x, xml.area.Y + y);
						int a = 0;
						float maxW = brdr.Width;
						// A cell's height starts at two padding units, one above and one below its
						// text lines.
						float sumH = brdr.Height * 2;
						int id;
						while((id = xml.GetAreaID(area, a)) > 0)
						{
							XmlNode info = xml.GetInfo(id);
							SizeF meas = e.Graphics.MeasureString(
								info["Name"].InnerText + 
								" (" + id.ToString() + ")MM", this.Font);
							// somehow without the 2 additional letters the box is too narrow...
							// there must be some space issue as well in adding to the position
							maxW = Math.Max(maxW, meas.Width);
							sumH += meas.Height;
							// Type 2 marks the player; if several are present, the last one
							// scanned sets the highlighted row and column.
							if(int.Parse(info["Type"].InnerText) == 2)
							{
								// player...
								playerX = x;
								playerY = y;
							}
							++a;
							// ix counts every entry in the grid, which sizes the hit arrays used
							// by the second pass.
							++ix;
						}
						arrMaxWidth[x] = Math.Max(arrMaxWidth[x], maxW);
						maxH = Math.Max(maxH, Math.Max(brdr.Width, sumH));
					}
					arrMaxHeight[y] = Math.Max(arrMaxHeight[y], maxH);
				}
				tgtSpot = new RectangleF[ix];
				idAtSpot = new int[ix];
				ix = 0;
				// This is the space left after the header band and all cells. For example, width
				// 400, brdr.Width 20 and three 100-wide columns give X0 = 82, which is halved
				// later to 41. Vertically the header band is taken as lineh.
				X0 = originalW - brdr.Width + 2;
				Y0 = originalH - lineh + 2;
				for(i = 0; i < xml.area.Height; ++i)
					Y0 -= arrMaxHeight[i];
				for(i = 0; i < xml.area.Width; ++i)
					X0 -= arrMaxWidth[i];
				// A negative value means overflow: the control widens by the overflow plus 10 and
				// the grid starts at the left edge. Otherwise any earlier widening is undone.
				if(X0 < 0)
				{
					this.SetBounds(Left, Top, (int)(originalW + Math.Abs(X0)) + 10, Height);
					X0 = 0;
				}
				else if(originalW != Width)
				{
					this.SetBounds(Left, Top, originalW, Height);
				}
				if(Y0 < 0)
				{
					this.SetBounds(Left, Top, Width, (int)(originalH + Math.Abs(Y0)) + 10);
					Y0 = 0;
				}
				else if(originalH != Height)
				{
					this.SetBounds(Left, Top, Width, originalH);
				}
				// Half of the free space goes on each side, which centres the grid.
				X0 = X0 / 2;
				Y0 = Y0 / 2;

				float y0 = Y0;
				float x0 = X0;
				DrawButton(e.Graphics, x0, y0, brdr.Width - 1, brdr.Width - 1, "y\\x");
				x0 += brdr.Width;
				for(int icol = 0; icol < xml.area.Width; ++icol)
				{
					int vx = xml.area.Left + icol;
					DrawButton(e.Graphics, x0, y0, Math.Max(brdr.Width, arrMaxWidth[icol]) - 1, brdr.Width - 1, vx.ToString());
					x0 += Math.Max(brdr.Width, arrMaxWidth[icol]);
				}
				y0 += brdr.Width;

				Pen gridPen = new Pen(gridColor);
				SolidBrush mutanBrush = new SolidBrush(mutanColor);
				SolidBrush specialBrush = new SolidBrush(specialColor);
				SolidBrush playerBrush = new SolidBrush(playerColor);
				SolidBrush playerBkBrush = new SolidBrush(playerBkgndColor);
				// Rows run from the highest y down, so the highest y is drawn at the top of the
				// screen.
				for(int row = xml.area.Height - 1; row >= 0; --row)
				{
					int vy = xml.area.Y + row;
					x0 = X0;
					DrawButton(e.Graphics, x0, y0, brdr.Width - 1, Math.Max(brdr.Width, arrMaxHeight[row]) - 1, vy.ToString());
					x0 += brdr.Width;
					for(int col = 0; col < xml.area.Width; ++col)
					{
						XmlNode area = xml.GetArea(xml.area.X + col, xml.area.Y + row);
						// The special fill takes precedence; otherwise every cell in the player's
						// column or row gets the player background.
						if(null != area["Special"])
						{
							e.Graphics.FillRectangle(specialBrush, x0, y0, arrMaxWidth[col] - 1, arrMaxHeight[row] - 1);
						}
						else if(col == playerX || row == playerY)
						{
							e.Graphics.FillRectangle(playerBkBrush, x0, y0, arrMaxWidth[col] - 1, arrMaxHeight[row] - 1);
						}
						e.Graphics.DrawRectangle(gridPen, x0, y0,
							arrMaxWidth[col] - 1, arrMaxHeight[row] - 1);
						int idx = 0, id;
						while((id = xml.GetAreaID(area, idx)) > 0)
						{
							XmlNode info = xml.GetInfo(id);
							// player...
							if(int.Parse(info["Type"].InnerText) == 2)
							{
									e.Graphics.DrawString(
											info["Name"].InnerText + 
											" (" + id.ToString() + ")", this.Font, playerBrush, 
											x0 + brdr.Height, y0 + brdr.Height + idx * lineh);
							}
							else
							{
									e.Graphics.DrawString(
											info["Name"].InnerText + 
											" (" + id.ToString() + ")", this.Font, mutanBrush, 
											x0 + brdr.Height, y0 + brdr.Height + idx * lineh);
							}
							// The hit rectangle spans the full cell width and one text line at the
							// entry's drawn position. This pass visits entries in the same order
							// as the counting pass, so ix stays within the arrays.
							tgtSpot[ix].X = x0;
							tgtSpot[ix].Y = y0 + brdr.Height + idx * lineh;
							tgtSpot[ix].Width = arrMaxWidth[col] - 1;
							tgtSpot[ix].Height = lineh;
							idAtSpot[ix] = id;
							++idx;
							++ix;
						}

						x0 += arrMaxWidth[col];
					}
					y0 += arrMaxHeight[row];
				}
				// This moves X0 and Y0 past the header band to the first data cell.
				X0 += brdr.Width;
				Y0 += brdr.Width;
			}
			catch(Exception ex)
			{
				// Missing nodes, failed parses and similar errors end the paint early and are
				// written to the console.
				Console.WriteLine("{0} Exception caught.", ex);
			}
		}


		private void OnInitGrid(object sender, System.EventArgs e)
		{
			gridColor = Color.DarkGray;
			playerColor = Color.DarkBlue;
			mutanColor = Color.DarkRed;
			playerBkgndColor = Color.LightGoldenrodYellow;
			specialColor = Color.DarkTurquoise;
		}

		public void UpdateTargetInfo()
		{
			try
			{
				// Exceptions raised while updating the dialog are written to the console instead
				// of propagating.
				TargetInfoDlg.SetIdentifier(currentID, xml);
			}
			catch(Exception ex)
			{
				Console.WriteLine("{0} Exception caught.", ex);
			}
		}


		/// <summary>
		/// Hit-tests the cursor against the rectangles from the last paint, and the first match
		/// wins. A miss returns 0 and leaves currentID unchanged.
		/// </summary>
		public int GetActorAtMouse()
		{
			Point client = PointToClient(Cursor.Position);
			for(int i = 0; i < tgtSpot.Length; ++i)
			{
				if(tgtSpot[i].Contains(client))
				{
					currentID = idAtSpot[i];
					return currentID;
				}
			}
			return 0;
		}


		public EventHandler cntxHandler;


		private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Clicks that fall on no entry are ignored.
			if(0 != GetActorAtMouse())
			{
				if(e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					// A single dialog is reused; it is recreated only after it has been closed,
					// and then placed 10 pixels to the right of the parent.
					if(null == TargetInfoDlg || TargetInfoDlg.IsDisposed)
					{
						TargetInfoDlg = new TargetInfo();
						TargetInfoDlg.Show();
						TargetInfoDlg.SetDesktopLocation(
							Parent.Right + 10, 
							Parent.Top);
						
					}
					UpdateTargetInfo();
				}
				else if(e.Button == System.Windows.Forms.MouseButtons.Right)
				{
					Point client = PointToClient(Cursor.Position);
					ContextMenu contextMenu1 = new ContextMenu();
					try
					{
						// Walks sibling action nodes that share the first action's tag. For each
						// one it scans the consecutive TargetID siblings, and if any equals the
						// current id it adds a menu item with the action's Label and cntxHandler.
						// The break ensures each action is added at most once.
						XmlNode act = xml.GetAction();
						if(null != act)
						{
							string actionTag = act.LocalName;
							for(; null != act && act.LocalName == actionTag; act = act.NextSibling)
							{
								XmlNode target = act["TargetID"];
								if(null != target)
								{
									string targetTag = target.LocalName;
									for(; null != target && target.LocalName == targetTag; 
										target = target.NextSibling)
									{
										if(int.Parse(target.InnerText) == this.GetCurrentID())
										{
											contextMenu1.MenuItems.Add(
												new MenuItem(
												act["Label"].InnerText, 
												cntxHandler));
											break;
										}
									}
								}
							}
						}
						// The menu is shown at the cursor even when no action matched.
						contextMenu1.Show(this, client);

					}
					catch(Exception ex)
					{
						Console.WriteLine("{0} Exception caught.", ex);
					}
				}
			}
		}
	}
}
