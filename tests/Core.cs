using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace MutaGui.Tests
{
	/// Test helper: points the core stand-in at a fresh folder, reads a form's private fields, answers its dialogs.
	public class Core
	{
		public static string Use()
		{
			string home = Path.Combine(Path.GetTempPath(), "mutanor-test-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("MUTANOR_HOME", home);
			Itfc.Setup();
			return home;
		}

		public static object Field(object owner, string name)
		{
			return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}

		/// Shows a modal dialog through show, then clicks its button of that name.
		public static void Answer(string button, MethodInvoker show)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.Modal)
					{
						timer.Stop();
						((Button)form.Controls[button]).PerformClick();
						return;
					}
				}
			};
			timer.Start();
			show();
			timer.Dispose();
		}
	}
}
