using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace MutaGui.Tests
{
	/// Test helper: points the core stand-in at a fresh folder, reaches a form's private members, answers its dialogs.
	public class Core
	{
		public static string Use()
		{
			// A new folder on every call keeps saves, settings and zone files from leaking between
			// tests.
			string home = Path.Combine(Path.GetTempPath(), "mutanor-test-" + Guid.NewGuid().ToString("N"));
			// This is set before Itfc.Setup runs, so setup already sees the new home.
			Environment.SetEnvironmentVariable("MUTANOR_HOME", home);
			Itfc.Setup();
			return home;
		}

		public static object Field(object owner, string name)
		{
			return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}

		public static object Call(object owner, string name, params object[] args)
		{
			// DeclaredOnly with NonPublic finds only private or protected methods declared on the
			// owner's own type. A missing name gives null and a NullReferenceException on Invoke.
			return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Invoke(owner, args);
		}

		/// A new Mutanor window, shown, whose game is started through Games > New and the Parameters dialog.
		public static Mutanor NewGame(int template, string name)
		{
			Itfc.SetSetting(template, name);
			Mutanor main = new Mutanor();
			main.Show();
			Answer("OkBtn", delegate { Call(main, "OnNewGame", main, EventArgs.Empty); });
			return main;
		}

		public static ZoneInfo Zone(Mutanor main)
		{
			return ((GridPanel)Field(main, "gridPanel")).xml;
		}

		/// Shows a modal dialog through show, then clicks its button of that name.
		public static void Answer(string button, MethodInvoker show)
		{
			// The Windows Forms timer ticks on the UI thread, and the modal dialog's message loop
			// keeps it ticking while show() blocks.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.Modal)
					{
						// Stopping before the click keeps a later tick from clicking a second
						// modal form.
						timer.Stop();
						((Button)form.Controls[button]).PerformClick();
						return;
					}
				}
			};
			timer.Start();
			show();
			// This runs only after show() returns, so the timer cannot outlive the dialog.
			timer.Dispose();
		}
	}
}
