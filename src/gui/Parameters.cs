/*
 * A fixed-size dialog for choosing a player template and a name. The constructor fills the combo
 * box from Itfc and preselects the current setting, decoding each zero-terminated byte buffer with
 * ToText. OK writes the selected index and the typed name back through Itfc.SetSetting. Cancel
 * only closes the dialog, so nothing is written.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MutaGui
{
	public class Parameters : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label templateLabel;
		private System.Windows.Forms.ComboBox templateCombo;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.TextBox nameText;
		private System.Windows.Forms.Button OkBtn;
		private System.Windows.Forms.Button CancelBtn;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Parameters()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// One 250-byte buffer is reused for every template name and then for the current name.
			byte[] name = new byte[250];
			// Indices are tried from 0 upward, and enumeration stops at the first nonzero return.
			// If index 0 fails, the combo box stays empty.
			for (int No = 0; Itfc.GetPlayerTemplate(No, name) == 0; ++No)
			{
				templateCombo.Items.Add(ToText(name));
			}
			// GetSetting's return value becomes the selected index. A value outside
			// -1..Items.Count-1 makes the ComboBox setter throw.
			templateCombo.SelectedIndex = Itfc.GetSetting(name);
			nameText.Text = ToText(name);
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
			this.templateLabel = new System.Windows.Forms.Label();
			this.templateCombo = new System.Windows.Forms.ComboBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameText = new System.Windows.Forms.TextBox();
			this.OkBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// templateLabel
			// 
			this.templateLabel.Location = new System.Drawing.Point(8, 12);
			this.templateLabel.Name = "templateLabel";
			this.templateLabel.Size = new System.Drawing.Size(64, 16);
			this.templateLabel.TabIndex = 0;
			this.templateLabel.Text = "Template";
			// 
			// templateCombo
			// 
			this.templateCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.templateCombo.Location = new System.Drawing.Point(80, 8);
			this.templateCombo.Name = "templateCombo";
			this.templateCombo.Size = new System.Drawing.Size(152, 21);
			this.templateCombo.TabIndex = 1;
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(8, 44);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(64, 16);
			this.nameLabel.TabIndex = 2;
			this.nameLabel.Text = "Name";
			// 
			// nameText
			// 
			this.nameText.Location = new System.Drawing.Point(80, 40);
			this.nameText.Name = "nameText";
			this.nameText.Size = new System.Drawing.Size(152, 20);
			this.nameText.TabIndex = 3;
			// 
			// OkBtn
			// 
			this.OkBtn.Location = new System.Drawing.Point(80, 72);
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.Size = new System.Drawing.Size(72, 24);
			this.OkBtn.TabIndex = 4;
			this.OkBtn.Text = "OK";
			this.OkBtn.Click += new System.EventHandler(this.OnOK);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(160, 72);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(72, 24);
			this.CancelBtn.TabIndex = 5;
			this.CancelBtn.Text = "Cancel";
			// 
			// Parameters
			// 
			this.AcceptButton = this.OkBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(240, 104);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OkBtn);
			this.Controls.Add(this.nameText);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.templateCombo);
			this.Controls.Add(this.templateLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Parameters";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Parameters";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Decodes up to the first zero byte or the buffer's end. For example, bytes 'A','B',0 give
		/// "AB", and a buffer with no zero is decoded whole.
		/// </summary>
		private static string ToText(byte[] buffer)
		{
			int length=0;
			while (length < buffer.Length && buffer[length] != 0x00)	length++;
			return System.Text.Encoding.ASCII.GetString(buffer, 0, length);
		}

		private void OnOK(object sender, System.EventArgs e)
		{
			// Setting DialogResult is what closes the modal dialog with OK.
			Itfc.SetSetting(templateCombo.SelectedIndex, nameText.Text);
			this.DialogResult = DialogResult.OK;
		}
	}
}
