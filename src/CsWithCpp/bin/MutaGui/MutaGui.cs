/*
 * A Windows Forms main window for a turn-based game that keeps no game state of its own. It passes
 * commands to Itfc and redraws from what Itfc produces. The menu starts, loads and saves games,
 * and a successful load enables the tab control and the Save item. Movement buttons, Proceed and
 * the grid panel's context menu each build a command string for Itfc.ProcessTurn and then call
 * DisplayDialog. Paths come back from Itfc as 250-byte, zero-terminated ASCII buffers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MutaGui
{
	public class Mutanor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.ImageList MvtImgList;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListView lvBonusMalus;
		private System.Windows.Forms.ColumnHeader lvbm_columnHeader1;
		private System.Windows.Forms.ColumnHeader lvbm_columnHeader2;
		private System.Windows.Forms.ColumnHeader lvbm_columnHeader3;
		private System.Windows.Forms.ListView lvTreasures;
		private System.Windows.Forms.ColumnHeader lvt_columnHeader1;
		private System.Windows.Forms.ColumnHeader lvt_columnHeader2;
		private System.Windows.Forms.ColumnHeader lvt_columnHeader3;
		private System.Windows.Forms.TabPage TabAction;
		private System.Windows.Forms.TabPage TabBonusMalus;
		private System.Windows.Forms.TabPage TabTreasures;
		private System.Windows.Forms.TabPage TabMutated;
		private System.Windows.Forms.TabPage TabEquipment;
		private System.Windows.Forms.Button ProceedBtn;
		private System.Windows.Forms.TabControl MainTab;
		private System.Windows.Forms.RadioButton GoDownRadio;
		private System.Windows.Forms.RadioButton StayRadio;
		private System.Windows.Forms.RadioButton GoUpRadio;
		private GridPanel gridPanel;
		private System.Windows.Forms.Button RightBtn;
		private System.Windows.Forms.Button bkwdRightBtn;
		private System.Windows.Forms.Button BkwdBtn;
		private System.Windows.Forms.Button BkwdLeftBtn;
		private System.Windows.Forms.Button LeftBtn;
		private System.Windows.Forms.Button FwdRightBtn;
		private System.Windows.Forms.Button FwdBtn;
		private System.Windows.Forms.Button FwdLeftBtn;
		private System.Windows.Forms.Label paInfo;
		private System.ComponentModel.IContainer components;
		public  Mutanor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Setup runs before any other Itfc call here, including GetDataPath below. Save stays
			// disabled until LoadGame succeeds.
			Itfc.Setup();
			menuItem5.Enabled = false;
			// Places the grid under the tab control with an 8-pixel gap. With MainTab.Bottom at
			// 256, the height is the form height minus 336, with 72 of that allowed for the window
			// frame.
			gridPanel.SetBounds(8, this.MainTab.Bottom + 8, this.Width - 16, this.Height - (this.MainTab.Bottom + 8 + 16 + 32 + 24 /* Windows Frame */));
			// Context-menu choices on the grid are routed to OnContextAction.
			gridPanel.cntxHandler = new EventHandler(OnContextAction);

			/* delete old xml doc */
			byte[] path = new byte[250];
			Itfc.GetDataPath(path);
			int length=0;
			while (length < 250 && path[length] != 0x00)	length++;
			string data_path = System.Text.Encoding.ASCII.GetString(path, 0, length);

			// Joined without adding a separator; the file name set in InitializeComponent already
			// starts with a backslash.
			string xml_file =  data_path + gridPanel.XmlFileName;

			// Removes any file already at that path at startup.
			if (System.IO.File.Exists(xml_file)) System.IO.File.Delete(xml_file);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Mutanor));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.MvtImgList = new System.Windows.Forms.ImageList(components);
			this.GoDownRadio = new System.Windows.Forms.RadioButton();
			this.StayRadio = new System.Windows.Forms.RadioButton();
			this.GoUpRadio = new System.Windows.Forms.RadioButton();
			this.RightBtn = new System.Windows.Forms.Button();
			this.bkwdRightBtn = new System.Windows.Forms.Button();
			this.BkwdBtn = new System.Windows.Forms.Button();
			this.BkwdLeftBtn = new System.Windows.Forms.Button();
			this.LeftBtn = new System.Windows.Forms.Button();
			this.FwdRightBtn = new System.Windows.Forms.Button();
			this.FwdBtn = new System.Windows.Forms.Button();
			this.FwdLeftBtn = new System.Windows.Forms.Button();
			this.MainTab = new System.Windows.Forms.TabControl();
			this.TabAction = new System.Windows.Forms.TabPage();
			this.paInfo = new System.Windows.Forms.Label();
			this.ProceedBtn = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.TabTreasures = new System.Windows.Forms.TabPage();
			this.lvTreasures = new System.Windows.Forms.ListView();
			this.lvt_columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.lvt_columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.lvt_columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.TabEquipment = new System.Windows.Forms.TabPage();
			this.TabMutated = new System.Windows.Forms.TabPage();
			this.TabBonusMalus = new System.Windows.Forms.TabPage();
			this.lvBonusMalus = new System.Windows.Forms.ListView();
			this.lvbm_columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.lvbm_columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.lvbm_columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.gridPanel = new GridPanel();
			this.MainTab.SuspendLayout();
			this.TabAction.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.TabTreasures.SuspendLayout();
			this.TabBonusMalus.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem2,
																					  this.menuItem3,
																					  this.menuItem4,
																					  this.menuItem5,
																					  this.menuItem6,
																					  this.menuItem7});
			this.menuItem1.Text = "Games";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "&New";
			this.menuItem2.Click += new System.EventHandler(this.OnNewGame);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "-";
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "&Load";
			this.menuItem4.Click += new System.EventHandler(this.OnLoadGame);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 3;
			this.menuItem5.Text = "&Save";
			this.menuItem5.Click += new System.EventHandler(this.OnSaveGame);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 4;
			this.menuItem6.Text = "-";
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 5;
			this.menuItem7.Text = "&Quit";
			this.menuItem7.Click += new System.EventHandler(this.OnExit);
			// 
			// MvtImgList
			// 
			this.MvtImgList.ImageSize = new System.Drawing.Size(16, 16);
			this.MvtImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("MvtImgList.ImageStream")));
			this.MvtImgList.TransparentColor = System.Drawing.Color.White;
			// 
			// GoDownRadio
			// 
			this.GoDownRadio.ImageIndex = 10;
			this.GoDownRadio.ImageList = this.MvtImgList;
			this.GoDownRadio.Location = new System.Drawing.Point(72, 120);
			this.GoDownRadio.Name = "GoDownRadio";
			this.GoDownRadio.Size = new System.Drawing.Size(48, 24);
			this.GoDownRadio.TabIndex = 22;
			this.GoDownRadio.Tag = "-";
			// 
			// StayRadio
			// 
			this.StayRadio.Checked = true;
			this.StayRadio.ImageIndex = 9;
			this.StayRadio.ImageList = this.MvtImgList;
			this.StayRadio.Location = new System.Drawing.Point(72, 104);
			this.StayRadio.Name = "StayRadio";
			this.StayRadio.Size = new System.Drawing.Size(48, 16);
			this.StayRadio.TabIndex = 21;
			this.StayRadio.TabStop = true;
			// 
			// GoUpRadio
			// 
			this.GoUpRadio.ImageIndex = 8;
			this.GoUpRadio.ImageList = this.MvtImgList;
			this.GoUpRadio.Location = new System.Drawing.Point(72, 80);
			this.GoUpRadio.Name = "GoUpRadio";
			this.GoUpRadio.Size = new System.Drawing.Size(48, 24);
			this.GoUpRadio.TabIndex = 20;
			this.GoUpRadio.Tag = "+";
			// 
			// RightBtn
			// 
			this.RightBtn.ImageIndex = 3;
			this.RightBtn.ImageList = this.MvtImgList;
			this.RightBtn.Location = new System.Drawing.Point(144, 96);
			this.RightBtn.Name = "RightBtn";
			this.RightBtn.Size = new System.Drawing.Size(32, 32);
			this.RightBtn.TabIndex = 19;
			this.RightBtn.Tag = "6";
			this.RightBtn.Click += new System.EventHandler(this.OnMove);
			// 
			// bkwdRightBtn
			// 
			this.bkwdRightBtn.ImageIndex = 4;
			this.bkwdRightBtn.ImageList = this.MvtImgList;
			this.bkwdRightBtn.Location = new System.Drawing.Point(144, 160);
			this.bkwdRightBtn.Name = "bkwdRightBtn";
			this.bkwdRightBtn.Size = new System.Drawing.Size(32, 32);
			this.bkwdRightBtn.TabIndex = 18;
			this.bkwdRightBtn.Tag = "3";
			this.bkwdRightBtn.Click += new System.EventHandler(this.OnMove);
			// 
			// BkwdBtn
			// 
			this.BkwdBtn.ImageIndex = 5;
			this.BkwdBtn.ImageList = this.MvtImgList;
			this.BkwdBtn.Location = new System.Drawing.Point(80, 160);
			this.BkwdBtn.Name = "BkwdBtn";
			this.BkwdBtn.Size = new System.Drawing.Size(32, 32);
			this.BkwdBtn.TabIndex = 17;
			this.BkwdBtn.Tag = "2";
			this.BkwdBtn.Click += new System.EventHandler(this.OnMove);
			// 
			// BkwdLeftBtn
			// 
			this.BkwdLeftBtn.ImageIndex = 6;
			this.BkwdLeftBtn.ImageList = this.MvtImgList;
			this.BkwdLeftBtn.Location = new System.Drawing.Point(16, 160);
			this.BkwdLeftBtn.Name = "BkwdLeftBtn";
			this.BkwdLeftBtn.Size = new System.Drawing.Size(32, 32);
			this.BkwdLeftBtn.TabIndex = 16;
			this.BkwdLeftBtn.Tag = "1";
			this.BkwdLeftBtn.Click += new System.EventHandler(this.OnMove);
			// 
			// LeftBtn
			// 
			this.LeftBtn.ImageIndex = 7;
			this.LeftBtn.ImageList = this.MvtImgList;
			this.LeftBtn.Location = new System.Drawing.Point(16, 96);
			this.LeftBtn.Name = "LeftBtn";
			this.LeftBtn.Size = new System.Drawing.Size(32, 32);
			this.LeftBtn.TabIndex = 15;
			this.LeftBtn.Tag = "4";
			this.LeftBtn.Click += new System.EventHandler(this.OnMove);
			// 
			// FwdRightBtn
			// 
			this.FwdRightBtn.ImageIndex = 2;
			this.FwdRightBtn.ImageList = this.MvtImgList;
			this.FwdRightBtn.Location = new System.Drawing.Point(144, 32);
			this.FwdRightBtn.Name = "FwdRightBtn";
			this.FwdRightBtn.Size = new System.Drawing.Size(32, 32);
			this.FwdRightBtn.TabIndex = 14;
			this.FwdRightBtn.Tag = "9";
			this.FwdRightBtn.Click += new System.EventHandler(this.OnMove);
			// 
			// FwdBtn
			// 
			this.FwdBtn.ImageIndex = 1;
			this.FwdBtn.ImageList = this.MvtImgList;
			this.FwdBtn.Location = new System.Drawing.Point(80, 32);
			this.FwdBtn.Name = "FwdBtn";
			this.FwdBtn.Size = new System.Drawing.Size(32, 32);
			this.FwdBtn.TabIndex = 13;
			this.FwdBtn.Tag = "8";
			this.FwdBtn.Click += new System.EventHandler(this.OnMove);
			// 
			// FwdLeftBtn
			// 
			this.FwdLeftBtn.ImageIndex = 0;
			this.FwdLeftBtn.ImageList = this.MvtImgList;
			this.FwdLeftBtn.Location = new System.Drawing.Point(16, 32);
			this.FwdLeftBtn.Name = "FwdLeftBtn";
			this.FwdLeftBtn.Size = new System.Drawing.Size(32, 32);
			this.FwdLeftBtn.TabIndex = 12;
			this.FwdLeftBtn.Tag = "7";
			this.FwdLeftBtn.Click += new System.EventHandler(this.OnMove);
			// 
			// MainTab
			// 
			this.MainTab.Controls.Add(this.TabAction);
			this.MainTab.Controls.Add(this.TabTreasures);
			this.MainTab.Controls.Add(this.TabEquipment);
			this.MainTab.Controls.Add(this.TabMutated);
			this.MainTab.Controls.Add(this.TabBonusMalus);
			this.MainTab.Enabled = false;
			this.MainTab.Location = new System.Drawing.Point(8, 8);
			this.MainTab.Name = "MainTab";
			this.MainTab.SelectedIndex = 0;
			this.MainTab.ShowToolTips = true;
			this.MainTab.Size = new System.Drawing.Size(496, 248);
			this.MainTab.TabIndex = 13;
			// 
			// TabAction
			// 
			this.TabAction.Controls.Add(this.paInfo);
			this.TabAction.Controls.Add(this.ProceedBtn);
			this.TabAction.Controls.Add(this.groupBox1);
			this.TabAction.Location = new System.Drawing.Point(4, 22);
			this.TabAction.Name = "TabAction";
			this.TabAction.Size = new System.Drawing.Size(488, 222);
			this.TabAction.TabIndex = 0;
			this.TabAction.Text = "Actions";
			this.TabAction.ToolTipText = "Provides action control to your Mutant";
			// 
			// paInfo
			// 
			this.paInfo.Location = new System.Drawing.Point(296, 200);
			this.paInfo.Name = "paInfo";
			this.paInfo.Size = new System.Drawing.Size(104, 16);
			this.paInfo.TabIndex = 30;
			this.paInfo.Text = "0 / 0 Action Points";
			this.paInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ProceedBtn
			// 
			this.ProceedBtn.Location = new System.Drawing.Point(408, 192);
			this.ProceedBtn.Name = "ProceedBtn";
			this.ProceedBtn.Size = new System.Drawing.Size(72, 24);
			this.ProceedBtn.TabIndex = 26;
			this.ProceedBtn.Text = "Proceed";
			this.ProceedBtn.Click += new System.EventHandler(this.OnTurn);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.bkwdRightBtn);
			this.groupBox1.Controls.Add(this.BkwdBtn);
			this.groupBox1.Controls.Add(this.BkwdLeftBtn);
			this.groupBox1.Controls.Add(this.LeftBtn);
			this.groupBox1.Controls.Add(this.FwdRightBtn);
			this.groupBox1.Controls.Add(this.FwdBtn);
			this.groupBox1.Controls.Add(this.FwdLeftBtn);
			this.groupBox1.Controls.Add(this.GoDownRadio);
			this.groupBox1.Controls.Add(this.StayRadio);
			this.groupBox1.Controls.Add(this.GoUpRadio);
			this.groupBox1.Controls.Add(this.RightBtn);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(192, 208);
			this.groupBox1.TabIndex = 24;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Movements";
			// 
			// TabTreasures
			// 
			this.TabTreasures.BackColor = System.Drawing.SystemColors.Control;
			this.TabTreasures.Controls.Add(this.lvTreasures);
			this.TabTreasures.Location = new System.Drawing.Point(4, 22);
			this.TabTreasures.Name = "TabTreasures";
			this.TabTreasures.Size = new System.Drawing.Size(488, 222);
			this.TabTreasures.TabIndex = 2;
			this.TabTreasures.Text = "Treasures";
			this.TabTreasures.ToolTipText = "List the amount of treasures you have collected. You may or sell them or combine " +
				"them to mutate yourself. ";
			// 
			// lvTreasures
			// 
			this.lvTreasures.AutoArrange = false;
			this.lvTreasures.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.lvt_columnHeader1,
																						  this.lvt_columnHeader2,
																						  this.lvt_columnHeader3});
			this.lvTreasures.FullRowSelect = true;
			this.lvTreasures.GridLines = true;
			this.lvTreasures.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvTreasures.Location = new System.Drawing.Point(0, 0);
			this.lvTreasures.Name = "lvTreasures";
			this.lvTreasures.Size = new System.Drawing.Size(496, 232);
			this.lvTreasures.TabIndex = 0;
			this.lvTreasures.View = System.Windows.Forms.View.Details;
			// 
			// lvt_columnHeader1
			// 
			this.lvt_columnHeader1.Text = "Identification";
			this.lvt_columnHeader1.Width = 270;
			// 
			// lvt_columnHeader2
			// 
			this.lvt_columnHeader2.Text = "Level";
			this.lvt_columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.lvt_columnHeader2.Width = 68;
			// 
			// lvt_columnHeader3
			// 
			this.lvt_columnHeader3.Text = "Status";
			this.lvt_columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.lvt_columnHeader3.Width = 126;
			// 
			// TabEquipment
			// 
			this.TabEquipment.Location = new System.Drawing.Point(4, 22);
			this.TabEquipment.Name = "TabEquipment";
			this.TabEquipment.Size = new System.Drawing.Size(488, 222);
			this.TabEquipment.TabIndex = 3;
			this.TabEquipment.Text = "Equipement";
			this.TabEquipment.ToolTipText = "List the equipment you have - incl. mutations";
			// 
			// TabMutated
			// 
			this.TabMutated.Location = new System.Drawing.Point(4, 22);
			this.TabMutated.Name = "TabMutated";
			this.TabMutated.Size = new System.Drawing.Size(488, 222);
			this.TabMutated.TabIndex = 1;
			this.TabMutated.Text = "Mutations";
			this.TabMutated.ToolTipText = "List the mutation you have been affected - you may choose mutations from the " +
				"list if you have enough Investment Points.";
			// 
			// TabBonusMalus
			// 
			this.TabBonusMalus.Controls.Add(this.lvBonusMalus);
			this.TabBonusMalus.Location = new System.Drawing.Point(4, 22);
			this.TabBonusMalus.Name = "TabBonusMalus";
			this.TabBonusMalus.Size = new System.Drawing.Size(488, 222);
			this.TabBonusMalus.TabIndex = 4;
			this.TabBonusMalus.Text = "Bonus/Malus";
			this.TabBonusMalus.ToolTipText = "List the bonus and malus with the time left for the mutant";
			// 
			// lvBonusMalus
			// 
			this.lvBonusMalus.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.lvbm_columnHeader1,
																						   this.lvbm_columnHeader2,
																						   this.lvbm_columnHeader3});
			this.lvBonusMalus.FullRowSelect = true;
			this.lvBonusMalus.GridLines = true;
			this.lvBonusMalus.Location = new System.Drawing.Point(0, 0);
			this.lvBonusMalus.Name = "lvBonusMalus";
			this.lvBonusMalus.Size = new System.Drawing.Size(496, 224);
			this.lvBonusMalus.TabIndex = 0;
			this.lvBonusMalus.View = System.Windows.Forms.View.Details;
			// 
			// lvbm_columnHeader1
			// 
			this.lvbm_columnHeader1.Text = "Description";
			this.lvbm_columnHeader1.Width = 321;
			// 
			// lvbm_columnHeader2
			// 
			this.lvbm_columnHeader2.Text = "Bonus/Malus";
			this.lvbm_columnHeader2.Width = 88;
			// 
			// lvbm_columnHeader3
			// 
			this.lvbm_columnHeader3.Text = "# turn";
			this.lvbm_columnHeader3.Width = 51;
			// 
			// gridPanel
			// 
			this.gridPanel.BackColor = System.Drawing.SystemColors.Control;
			this.gridPanel.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.gridPanel.GridColor = System.Drawing.Color.DarkGray;
			this.gridPanel.Location = new System.Drawing.Point(8, 264);
			this.gridPanel.MutanColor = System.Drawing.Color.DarkRed;
			this.gridPanel.Name = "gridPanel";
			this.gridPanel.PlayerBkgndColor = System.Drawing.Color.LightGoldenrodYellow;
			this.gridPanel.PlayerColor = System.Drawing.Color.DarkBlue;
			this.gridPanel.Size = new System.Drawing.Size(496, 406);
			this.gridPanel.SpecialColor = System.Drawing.Color.DarkTurquoise;
			this.gridPanel.TabIndex = 14;
			this.gridPanel.XmlFileName = "\\tmp\\zi.xml";
			// 
			// Mutanor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(520, 697);
			this.Controls.Add(this.gridPanel);
			this.Controls.Add(this.MainTab);
			this.Menu = this.mainMenu1;
			this.Name = "Mutanor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Mutanor V1.04";
			this.MainTab.ResumeLayout(false);
			this.TabAction.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.TabTreasures.ResumeLayout(false);
			this.TabBonusMalus.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Mutanor());
		}

		private string GetDefaultDir()
		{
			byte[] path = new byte[250];
			// Uses the same zero-terminated decoding as the constructor, but for the save-game
			// directory.
			Itfc.GetSaveGamePath(path);
			int length=0;
			while (length < 250 && path[length] != 0x00)	length++;
			return System.Text.Encoding.ASCII.GetString(path, 0, length);
		}

		private void OnNewGame(object sender, System.EventArgs e)
		{
			Parameters new_game = new Parameters();
			DialogResult result =  new_game.ShowDialog(this);

			if (result == DialogResult.OK) 
			{
				// Runs only when the dialog returns OK. The new game is saved and reloaded under
				// an empty name, and the dialog is disposed either way.
				Itfc.NewGame();
				Itfc.SaveGame("");
				LoadGame("");		
			}
			new_game.Dispose();
		}

		private void LoadGame(string filename)
		{
			// Repeats the constructor's layout so the grid fits the current window size.
			gridPanel.SetBounds(8, this.MainTab.Bottom + 8, this.Width - 16, this.Height - (this.MainTab.Bottom + 8 + 16 + 32 + 24 /* Windows Frame */));
			// A return of 0 counts as success. Any other value disables the tabs and Save, but the
			// display is refreshed in both cases.
			if (Itfc.LoadGame(filename) == 0)
			{
				this.MainTab.Enabled = true;
				menuItem5.Enabled = true;
			}
			else
			{
				menuItem5.Enabled = false;
				this.MainTab.Enabled = false;
			}
			DisplayDialog();
		}

		private void OnLoadGame(object sender, System.EventArgs e)
		{
			OpenFileDialog FileDialog = new OpenFileDialog();
			FileDialog.CheckFileExists = true;
			FileDialog.Multiselect = false;
			FileDialog.InitialDirectory = GetDefaultDir();
			FileDialog.Title = @"Mutanor Load Game Dialog";
			FileDialog.DefaultExt = "sav";
			FileDialog.RestoreDirectory = true;
			FileDialog.Filter = "Mutanor Saved Games (*.sav)|*.sav";
			FileDialog.ShowDialog();
			
			// The result of ShowDialog is ignored, and an empty FileName stands for a cancelled
			// dialog.
			if (FileDialog.FileName.Length > 0) LoadGame(FileDialog.FileName);
		}

		private void OnSaveGame(object sender, System.EventArgs e)
		{
			SaveFileDialog FileDialog = new SaveFileDialog();
			FileDialog.CheckFileExists = false;
			FileDialog.InitialDirectory = GetDefaultDir();
			FileDialog.Title = @"Mutanor Save Game Dialog";
			FileDialog.DefaultExt = "sav";
			FileDialog.RestoreDirectory = true;
			FileDialog.Filter = "Mutanor Saved Ganmes (*.sav)|*.sav";
			FileDialog.ShowDialog();
			
			// Same cancel test as loading; only a chosen name reaches Itfc.SaveGame.
			if (FileDialog.FileName.Length > 0) Itfc.SaveGame(FileDialog.FileName);
		}

		private void OnExit(object sender, System.EventArgs e)
		{
			// Itfc is reset before the form closes.
			Itfc.ResetGame();
			this.Close();
		}

		private void OnTurn(object sender, System.EventArgs e)
		{
			// With Stay checked the command stays empty, so Proceed sends "". Up sends "+" and
			// Down sends "-".
			string cmd = "";
			if (GoUpRadio.Checked)
			{
				cmd = GoUpRadio.Tag.ToString();
			}
			else if (GoDownRadio.Checked)
			{
				cmd = GoDownRadio.Tag.ToString();
			}
			Itfc.ProcessTurn(cmd);
			DisplayDialog();
		}

		private void DisplayDialog()
		{
			// GenZoneInfo must run before RefreshData, or the grid reads stale data. Invalidate
			// followed by Update repaints at once rather than waiting for the message loop.
			Itfc.GenZoneInfo(0);
			gridPanel.RefreshData();
			paInfo.Text = gridPanel.xml.GetAP();
			gridPanel.Invalidate();
			gridPanel.Update();
			gridPanel.UpdateTargetInfo();
		}

		private void OnMove(object sender, System.EventArgs e)
		{
			Button  btn = (Button)sender;

			string cmd = "";
			if (GoUpRadio.Checked)
			{
				cmd = GoUpRadio.Tag.ToString();
			}
			else if (GoDownRadio.Checked)
			{
				cmd = GoDownRadio.Tag.ToString();
			}
			// The direction digit follows the level sign. Up checked with FwdBtn gives "+8", and
			// Stay with LeftBtn gives "4".
			cmd += btn.Tag.ToString();

			Itfc.ProcessTurn(cmd);
			DisplayDialog();
		}

		private void OnContextAction(object sender, System.EventArgs e)
		{
			
			try
			{
				MenuItem actionMenuItem = (MenuItem)sender;
				// The command is the menu item's text followed by the current target ID.
				Itfc.ProcessTurn(actionMenuItem.Text + gridPanel.GetCurrentID().ToString());
				DisplayDialog();
			}
			catch (Exception ex)
			{
				// Any failure, including a sender that is not a MenuItem, is only written to the
				// console and skips the redraw.
				Console.WriteLine("{0} Exception caught.", ex);
			}
		}
	}
}
