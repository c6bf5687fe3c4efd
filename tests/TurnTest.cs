/*
 * Plays turns in a template 0 game for Rex by clicking the main window's move buttons and radio
 * buttons, calling the grid's context handler and mouse-up, then reading position, level and the
 * points label back from the grid's zone. The helpers reach private members through Core. Aim
 * expects the grid's idAtSpot and tgtSpot arrays to run in parallel, so the index of an ID in one
 * picks its rectangle in the other.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;

namespace MutaGui.Tests
{
	[TestFixture]
	public class TurnTest
	{
		static void Click(Mutanor main, string name)
		{
			((Button)main.Controls.Find(name, true)[0]).PerformClick();
		}

		static string Player(Mutanor main, string field)
		{
			return Core.Zone(main).GetInfo(1)[field].InnerText;
		}

		static string AP(Mutanor main)
		{
			return ((Label)Core.Field(main, "paInfo")).Text;
		}

		/// Points the mouse at the actor's line in the grid, as a click there does.
		static GridPanel Aim(Mutanor main, int id)
		{
			GridPanel grid = (GridPanel)Core.Field(main, "gridPanel");
			RectangleF[] spots = (RectangleF[])Core.Field(grid, "tgtSpot");
			// IndexOf gives -1 for an ID the grid does not show, and indexing spots with it
			// throws, so Aim only works for drawn actors.
			int i = Array.IndexOf((int[])Core.Field(grid, "idAtSpot"), id);
			// The cursor goes to the middle of the rectangle, for example X 10 and Width 20 give
			// 20.
			Cursor.Position = grid.PointToScreen(new Point((int)(spots[i].X + spots[i].Width / 2), (int)(spots[i].Y + spots[i].Height / 2)));
			// Checks that the grid maps the cursor back to the same ID before the caller acts on
			// it.
			Assert.AreEqual(id, grid.GetActorAtMouse());
			return grid;
		}

		[Test]
		public void MovementStepsAndClimbsForActionPoints()
		{
			Core.Use();
			using (Mutanor main = Core.NewGame(0, "Rex"))
			{
				// One step forward from (0, 0) to (0, 1) takes 4 points down to 3.
				Click(main, "FwdBtn");
				Assert.AreEqual(1, Core.Zone(main).GetAreaID(Core.Zone(main).GetArea(0, 1), 0));
				Assert.AreEqual("3 / 4 Action Points", AP(main));
				((RadioButton)main.Controls.Find("GoDownRadio", true)[0]).Checked = true;
				// With GoDownRadio set, the step right to (1, 1) also drops the level to -1 and
				// costs 2, from 3 to 1.
				Click(main, "RightBtn");
				Assert.AreEqual(1, Core.Zone(main).GetAreaID(Core.Zone(main).GetArea(1, 1), 0));
				Assert.AreEqual("-1", Player(main, "Level"));
				Assert.AreEqual("1 / 4 Action Points", AP(main));
				// With 1 point left, the same move changes neither level nor area.
				Click(main, "RightBtn");
				Assert.AreEqual("-1", Player(main, "Level"));
				Assert.AreEqual(1, Core.Zone(main).GetAreaID(Core.Zone(main).GetArea(1, 1), 0));
				((RadioButton)main.Controls.Find("StayRadio", true)[0]).Checked = true;
				Click(main, "bkwdRightBtn");
				Click(main, "LeftBtn");
				// Ending at (2, 0) with 0 points left means only one of the last two steps was
				// made.
				Assert.AreEqual(1, Core.Zone(main).GetAreaID(Core.Zone(main).GetArea(2, 0), 0));
				Assert.AreEqual("0 / 4 Action Points", AP(main));
			}
		}

		[Test]
		public void ProceedWithUpClimbsAndRefills()
		{
			Core.Use();
			using (Mutanor main = Core.NewGame(0, "Rex"))
			{
				Click(main, "FwdBtn");
				// ID 5 has type 0 before the climb and type 1 after it.
				Assert.AreEqual(0, Core.Zone(main).GetIDType(5));
				((RadioButton)main.Controls.Find("GoUpRadio", true)[0]).Checked = true;
				// Proceeding with GoUpRadio set raises the level to 1 and fills the points back to
				// 4.
				Click(main, "ProceedBtn");
				Assert.AreEqual("1", Player(main, "Level"));
				Assert.AreEqual("4 / 4 Action Points", AP(main));
				Assert.AreEqual(1, Core.Zone(main).GetIDType(5));
			}
		}

		[Test]
		public void AttackFromTheContextMenuOnlyOnWhatItOffers()
		{
			Core.Use();
			using (Mutanor main = Core.NewGame(0, "Rex"))
			{
				Click(main, "FwdBtn");
				GridPanel grid = Aim(main, 3);
				// ID 3 is not the target of the offered action, so its health and the points stay
				// unchanged.
				grid.cntxHandler(new MenuItem("Attack"), EventArgs.Empty);
				Assert.AreEqual("9", Core.Zone(main).GetInfo(3)["Health"].InnerText);
				Assert.AreEqual("3 / 4 Action Points", AP(main));

				Assert.AreEqual("Attack", Core.Zone(main).GetAction()["Label"].InnerText);
				// The only offered action targets ID 2.
				Assert.AreEqual("2", Core.Zone(main).GetAction()["TargetID"].InnerText);
				Aim(main, 2);
				Cursor.Position = grid.PointToScreen(Point.Empty);
				Assert.AreEqual(0, grid.GetActorAtMouse());
				// The attack still lands on ID 2 although the cursor now points at nothing.
				grid.cntxHandler(new MenuItem("Attack"), EventArgs.Empty);
				Assert.AreEqual("3", Core.Zone(main).GetInfo(2)["Health"].InnerText);
				Assert.AreEqual("Rex hits Slime for 3", Core.Zone(main).GetEvent(2)["Text"].InnerText);
				// The second hit removes ID 2's INFO and the action list, and the two hits took 3
				// points down to 1.
				grid.cntxHandler(new MenuItem("Attack"), EventArgs.Empty);
				Assert.IsNull(Core.Zone(main).GetInfo(2));
				Assert.IsNull(Core.Zone(main).GetAction());
				Assert.AreEqual("1 / 4 Action Points", AP(main));
			}
		}

		[Test]
		public void TargetInfoFollowsEachTurn()
		{
			Core.Use();
			using (Mutanor main = Core.NewGame(0, "Rex"))
			{
				GridPanel grid = Aim(main, 1);
				// A left mouse-up over the player opens TargetInfoDlg, where row 2 holds the name
				// and row 4 the level.
				Core.Call(grid, "OnMouseUp", grid, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
				Form info = (Form)Core.Field(grid, "TargetInfoDlg");
				ListView fields = (ListView)info.Controls["lvFields"];
				Assert.AreEqual("Rex", fields.Items[2].SubItems[1].Text);
				Assert.AreEqual("0", fields.Items[4].SubItems[1].Text);
				((RadioButton)main.Controls.Find("GoUpRadio", true)[0]).Checked = true;
				Click(main, "ProceedBtn");
				// The open dialog shows the new level and event after the turn without being
				// opened again.
				Assert.AreEqual("1", fields.Items[4].SubItems[1].Text);
				Assert.AreEqual("Rex rests on level 1", info.Controls["eventInfo"].Text);
				info.Dispose();
			}
		}
	}
}
