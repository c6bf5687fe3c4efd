/*
 * Checks forms one at a time: the main window's greyed state right after construction, the
 * Parameters dialog's effect on the stored setting, and TargetInfo showing one actor from the
 * sample zone. Each test starts from a fresh home folder through Core.Use, directly or through
 * ZoneInfoTest.Read, so stored settings and files from one test cannot reach another.
 */
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace MutaGui.Tests
{
	[TestFixture]
	public class FormsTest
	{
		[Test]
		public void StartGreysTheGameAndDeletesAnOldZoneFile()
		{
			string zone = Core.Use() + "/data/\\tmp\\zi.xml";
			// The zone file is written before the window exists, so the last assert shows that
			// constructing Mutanor removes it.
			File.WriteAllText(zone, ZoneInfoTest.Zone);
			using (Mutanor main = new Mutanor())
			{
				Assert.IsFalse(((TabControl)Core.Field(main, "MainTab")).Enabled);
				Assert.IsFalse(((MenuItem)Core.Field(main, "menuItem5")).Enabled);
				Assert.IsFalse(File.Exists(zone));
			}
		}

		[Test]
		public void ParametersStoreTheChoiceOnOkOnly()
		{
			Core.Use();
			Itfc.SetSetting(0, "Mutant");
			Parameters dlg = new Parameters();
			Assert.AreEqual("Mutant", dlg.Controls["nameText"].Text);
			((ComboBox)dlg.Controls["templateCombo"]).SelectedIndex = 2;
			dlg.Controls["nameText"].Text = "Rex";
			DialogResult result = DialogResult.None;
			// Cancel leaves the stored setting at template 0, so the dialog stores nothing unless
			// OK closes it.
			Core.Answer("CancelBtn", delegate { result = dlg.ShowDialog(); });
			Assert.AreEqual(DialogResult.Cancel, result);
			// GetSetting returns the template index and writes the name into this buffer.
			byte[] name = new byte[250];
			Assert.AreEqual(0, Itfc.GetSetting(name));
			Core.Answer("OkBtn", delegate { result = dlg.ShowDialog(); });
			Assert.AreEqual(DialogResult.OK, result);
			Assert.AreEqual(2, Itfc.GetSetting(name));
			// Only the first three bytes are compared, because the rest of the buffer is not
			// checked.
			Assert.AreEqual("Rex", System.Text.Encoding.ASCII.GetString(name, 0, 3));
			dlg.Dispose();
		}

		[Test]
		public void TargetInfoShowsTheChosenActor()
		{
			ZoneInfo zi = ZoneInfoTest.Read();
			TargetInfo dlg = new TargetInfo();
			// ID 7 is Slime in the sample zone: row 2 shows its name, and eventInfo shows the text
			// of the Event whose ID is 7.
			dlg.SetIdentifier(7, zi);
			ListView fields = (ListView)dlg.Controls["lvFields"];
			Assert.AreEqual("Slime", fields.Items[2].SubItems[1].Text);
			Assert.AreEqual("Rex hits Slime for 3", dlg.Controls["eventInfo"].Text);
			// ID 9 has no INFO entry, so the list ends up empty.
			dlg.SetIdentifier(9, zi);
			Assert.AreEqual(0, fields.Items.Count);
			dlg.Dispose();
		}
	}
}
