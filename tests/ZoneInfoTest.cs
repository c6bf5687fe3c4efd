/*
 * Holds the sample zone used by the other fixtures and checks ZoneInfo's readers against it. Read
 * writes the sample to the zone path under a fresh home and parses it, and FormsTest uses the same
 * path and text. The sample has vision 2, a 5 by 5 window starting at (-2, -2), two actors, one
 * Attack action on ID 7 and two events. A second test shows how a missing file reads.
 */
using System.Drawing;
using System.IO;
using NUnit.Framework;

namespace MutaGui.Tests
{
	[TestFixture]
	public class ZoneInfoTest
	{
		/// <summary>
		/// X, Y, Width and Height form the area rectangle, and the Area at (-1, -2) lists IDs 1 and
		/// 7 in that order.
		/// </summary>
		public const string Zone = "<ZoneInfo><Vision>2</Vision><X>-2</X><Y>-2</Y><Width>5</Width><Height>5</Height>"
			+ "<AP>4 / 5 Action Points</AP>"
			+ "<INFO><ID>1</ID><Type>2</Type><Name>Rex</Name><Health>20</Health><Level>0</Level></INFO>"
			+ "<INFO><ID>7</ID><Type>1</Type><Name>Slime</Name><Health>6</Health><Level>0</Level></INFO>"
			+ "<Area><x>-2</x><y>-2</y></Area><Area><x>-1</x><y>-2</y><id>1</id><id>7</id><Special/></Area>"
			+ "<ActionList><PlayerAction><Label>Attack</Label><TargetID>7</TargetID></PlayerAction></ActionList>"
			+ "<EventLog><Event><ID>1</ID><Text>Rex steps</Text></Event><Event><ID>7</ID><Text>Rex hits Slime for 3</Text></Event></EventLog>"
			+ "</ZoneInfo>";

		public static ZoneInfo Read()
		{
			string file = Core.Use() + "/data/\\tmp\\zi.xml";
			File.WriteAllText(file, Zone);
			return new ZoneInfo(file);
		}

		[Test]
		public void ReadsTheZoneFile()
		{
			ZoneInfo zi = Read();
			Assert.AreEqual(2, zi.vision);
			Assert.AreEqual(new Rectangle(-2, -2, 5, 5), zi.area);
			Assert.AreEqual("4 / 5 Action Points", zi.GetAP());
			// The Area at (-2, -2) exists but has no id child, while (3, 3) lies outside -2 to 2
			// and has no Area at all.
			Assert.IsNull(zi.GetArea(-2, -2)["id"]);
			Assert.IsNull(zi.GetArea(3, 3));
			Assert.AreEqual(1, zi.GetAreaID(zi.GetArea(-1, -2), 0));
			Assert.AreEqual(7, zi.GetAreaID(zi.GetArea(-1, -2), 1));
			// Index 0 gives 1 and index 1 gives 7, and index 2 runs past both ids and gives 0.
			Assert.AreEqual(0, zi.GetAreaID(zi.GetArea(-1, -2), 2));
			Assert.AreEqual("Slime", zi.GetInfo(7)["Name"].InnerText);
			Assert.IsNull(zi.GetInfo(9));
			Assert.AreEqual("Attack", zi.GetAction()["Label"].InnerText);
			Assert.AreEqual("Rex hits Slime for 3", zi.GetEvent(7)["Text"].InnerText);
			Assert.IsNull(zi.GetEvent(9));
			Assert.AreEqual(2, zi.GetIDType(1));
			Assert.AreEqual(1, zi.GetIDType(7));
			// GetIDType returns the INFO's Type: 2 for Rex, 1 for Slime, 0 for unknown ID 9.
			Assert.AreEqual(0, zi.GetIDType(9));
		}

		[Test]
		public void MissingFileLeavesAnEmptyZone()
		{
			// A missing file yields an empty rectangle, "-" for the points, and no areas.
			ZoneInfo zi = new ZoneInfo(Core.Use() + "/none.xml");
			Assert.AreEqual(Rectangle.Empty, zi.area);
			Assert.AreEqual("-", zi.GetAP());
			Assert.IsNull(zi.GetArea(0, 0));
		}
	}
}
