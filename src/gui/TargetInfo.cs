/*
 * A tool window that lists field/value rows and an event text for one identifier, both read from a
 * ZoneInfo. Each SetIdentifier call first clears the previous display. If no info node is found,
 * the window stays empty and no event is looked up.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace MutaGui
{
	public class TargetInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView lvFields;
		private System.Windows.Forms.ColumnHeader lvf_columnHeader1;
		private System.Windows.Forms.ColumnHeader lvf_columnHeader2;
		private System.Windows.Forms.Label eventInfo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TargetInfo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.lvFields = new System.Windows.Forms.ListView();
			this.lvf_columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.lvf_columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.eventInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lvFields
			// 
			this.lvFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.lvf_columnHeader1,
																					   this.lvf_columnHeader2});
			this.lvFields.FullRowSelect = true;
			this.lvFields.GridLines = true;
			this.lvFields.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvFields.Location = new System.Drawing.Point(8, 8);
			this.lvFields.Name = "lvFields";
			this.lvFields.Size = new System.Drawing.Size(232, 128);
			this.lvFields.TabIndex = 0;
			this.lvFields.View = System.Windows.Forms.View.Details;
			// 
			// lvf_columnHeader1
			// 
			this.lvf_columnHeader1.Text = "Field";
			this.lvf_columnHeader1.Width = 80;
			// 
			// lvf_columnHeader2
			// 
			this.lvf_columnHeader2.Text = "Value";
			this.lvf_columnHeader2.Width = 140;
			// 
			// eventInfo
			// 
			this.eventInfo.Location = new System.Drawing.Point(8, 144);
			this.eventInfo.Name = "eventInfo";
			this.eventInfo.Size = new System.Drawing.Size(232, 32);
			this.eventInfo.TabIndex = 1;
			// 
			// TargetInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(248, 184);
			this.Controls.Add(this.eventInfo);
			this.Controls.Add(this.lvFields);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "TargetInfo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Target Info";
			this.ResumeLayout(false);

		}
		#endregion

		public void SetIdentifier(int id, ZoneInfo xml)
		{
			lvFields.Items.Clear();
			eventInfo.Text = "";
			XmlNode info = xml.GetInfo(id);
			if (null == info)
				return;
			foreach (XmlNode field in info.ChildNodes)
			{
				// Each child node becomes one row, with its local name in the Field column and its
				// text in the Value column. For example, <Hp>10</Hp> gives the row "Hp", "10".
				lvFields.Items.Add(new ListViewItem(new string[] { field.LocalName, field.InnerText }));
			}
			XmlNode evt = xml.GetEvent(id);
			// A found event node must have a Text child element, because its InnerText is read
			// without a null check.
			if (null != evt)
				eventInfo.Text = evt["Text"].InnerText;
		}
	}
}
