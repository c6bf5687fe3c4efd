/*
 * Plays whole games through the main window: a new game started from the Parameters dialog, a save
 * that is reloaded over another game, a load of a non-save file, and quitting. Core.NewGame stores
 * the template and name before pressing OK, so each test reads its player straight from the grid's
 * zone as ID 1. Playing is the shared check for whether a game is under way.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace MutaGui.Tests
{
	[TestFixture]
	public class GameTest
	{
		/// <summary>
		/// Fails the test when the tabs and menuItem5 differ, because the tests expect the two to
		/// be enabled and disabled together.
		/// </summary>
		static bool Playing(Mutanor main)
		{
			bool tabs = ((TabControl)Core.Field(main, "MainTab")).Enabled;
			Assert.AreEqual(tabs, ((MenuItem)Core.Field(main, "menuItem5")).Enabled);
			return tabs;
		}

		[Test]
		public void NewGameShowsThePlayerInTheGrid()
		{
			Core.Use();
			using (Mutanor main = Core.NewGame(1, "Rex"))
			{
				Assert.IsTrue(Playing(main));
				Assert.AreEqual("6 / 6 Action Points", ((Label)Core.Field(main, "paInfo")).Text);
				ZoneInfo zone = Core.Zone(main);
				// After a new game, the player (ID 1) is the first ID in area (0, 0).
				Assert.AreEqual(1, zone.GetAreaID(zone.GetArea(0, 0), 0));
				Assert.AreEqual("Rex", zone.GetInfo(1)["Name"].InnerText);
				Assert.AreEqual(1, zone.GetIDType(2));
			}
		}

		[Test]
		public void LoadBringsBackTheSavedGameAndRefusesOtherFiles()
		{
			string file = Core.Use() + "/save/rex.sav";
			using (Mutanor main = Core.NewGame(0, "Rex"))
			{
				((Button)main.Controls.Find("FwdBtn", true)[0]).PerformClick();
				// SaveGame returns 0 on success, and the save holds the game after one forward
				// step.
				Assert.AreEqual(0, Itfc.SaveGame(file));
				Itfc.SetSetting(2, "Zed");
				// A second game named Zed replaces Rex, so the later load can be seen to bring Rex
				// back.
				Core.Answer("OkBtn", delegate { Core.Call(main, "OnNewGame", main, EventArgs.Empty); });
				Assert.AreEqual("Zed", Core.Zone(main).GetInfo(1)["Name"].InnerText);
				Core.Call(main, "LoadGame", file);
				Assert.IsTrue(Playing(main));
				Assert.AreEqual(1, Core.Zone(main).GetAreaID(Core.Zone(main).GetArea(0, 1), 0));
				Assert.AreEqual("Rex moves to 0, 1 on level 0", Core.Zone(main).GetEvent(1)["Text"].InnerText);
				// These are the position and points left after one forward step, the same values
				// TurnTest sees after that step.
				Assert.AreEqual("3 / 4 Action Points", ((Label)Core.Field(main, "paInfo")).Text);

				// After this file is loaded, the game view is greyed, yet the grid still holds the
				// last zone with Rex.
				File.WriteAllText(file, "not a game\n");
				Core.Call(main, "LoadGame", file);
				Assert.IsFalse(Playing(main));
				Assert.AreEqual("Rex", Core.Zone(main).GetInfo(1)["Name"].InnerText);
			}
		}

		[Test]
		public void QuitResetsTheGameAndClosesTheWindow()
		{
			Core.Use();
			Mutanor main = Core.NewGame(0, "Rex");
			Core.Call(main, "OnExit", main, EventArgs.Empty);
			Assert.IsTrue(main.IsDisposed);
			// The test takes a nonzero result from SaveGame after quitting as the sign that the
			// game was reset.
			Assert.AreNotEqual(0, Itfc.SaveGame(""));
		}
	}
}
