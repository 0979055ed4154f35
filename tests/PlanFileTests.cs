/*
 * Saves a plan to XML and opens it in a fresh scene, and loads one window from its own XML node.
 * It also imports old comma-separated window records into a room. The open and import cases check
 * that each window is registered with its wall and that its sizes and info are carried over.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CYNENORWall;
using SymeVex;
using Xunit;

namespace WindowTool.Tests
{
    public class PlanFileTests
    {
        [Fact]
        public void AnOpenedPlanHasEveryWindowBackOnItsWall()
        {
            WINDOW push;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out push);
            // N_Info and the frame and sill flags get non-default values so that the round trip
            // has something to carry.
            push.N_Info = "PartsName=白窗,PartsNumber=W-7";
            push.Frame_IsExists = 1;
            push.Sill_IsExists = 0;
            // The cursor is 300 from the right wall and 1500 from the top, so the bay window goes
            // on the right wall.
            WINDOW bay = plan.Place("飘窗", 5700, 1500);
            string file = Path.Combine(Path.GetTempPath(), "plan-roundtrip.xml");
            plan.Scene.savefile(file);

            Plan opened = new Plan();
            opened.Scene.openfile(file);
            Assert.Equal(4, opened.Scene.getcurhouse().objects.OfType<Wall>().Count());
            Assert.Equal(2, opened.Windows.Count);
            // Saved and opened windows are paired by position, so the opened list must come back
            // in the order the windows were placed.
            foreach (var pair in new[] { push, bay }.Zip(opened.Windows, (before, after) => new { before, after }))
            {
                WINDOW before = pair.before, after = pair.after;
                Assert.Equal(before.getWall().getObjectID(), after.getWall().getObjectID());
                Assert.Contains(after, after.getWall().m_windows);
                // The window's wall must be the very instance the scene finds by that id.
                Assert.Same(after.getWall(), opened.Scene.GetObjectByID(after.getWall().getObjectID()));
                Assert.Equal(new object[] { before.objCNname, before.Windowwidth, before.WindowThickness, before.elev, before.N_Info, before.Sill_IsExists, before.Frame_IsExists },
                    new object[] { after.objCNname, after.Windowwidth, after.WindowThickness, after.elev, after.N_Info, after.Sill_IsExists, after.Frame_IsExists });
                Assert.Equal(before.insertPt.X, after.insertPt.X, 2);
                Assert.Equal(before.insertPt.Y, after.insertPt.Y, 2);
                Assert.Equal(before.Center.Y, after.Center.Y, 2);
                Assert.Equal(before.WindowAngle, after.WindowAngle, 4);
                Assert.Equal(before.startPt.X, after.startPt.X, 2);
            }
            // N_Info_Message is rebuilt from the loaded N_Info, so the parsed part number is
            // available.
            Assert.Equal("W-7", opened.Windows[0].N_Info_Message["PartsNumber"]);
        }

        [Fact]
        public void AWindowWithoutItsHoleIsNotRead()
        {
            Plan plan = new Plan();
            plan.Room();
            XmlDocument doc = new XmlDocument();
            XmlNode node = plan.Place("普通推拉窗", 3000, 300).savetoxml(doc);
            Assert.True(new WINDOW(plan.Scene, "窗").loadfromxml(node));
            // The same node loads once; after its hole child is removed, loadfromxml returns
            // false.
            node.RemoveChild(node.SelectSingleNode("hole"));
            Assert.False(new WINDOW(plan.Scene, "窗").loadfromxml(node));
        }

        [Fact]
        public void ImportingOldRecordsMapsNamesSkipsMissingDrawingsAndFitsWideWindows()
        {
            Plan plan = new Plan();
            Wall[] walls = plan.Room();
            string file = Path.Combine(Path.GetTempPath(), "old-windows.txt");
            // Going by the checks below, the fourth field becomes N_Cx2dName and the fifth the
            // width.
            File.WriteAllLines(file, new[]
            {
                "3000,150,平开窗_,C1,1200,240,1500",
                "5850,2000,外飘窗,C2,2000,600,1600",
                "1000,3900,推拉门窗,C3,900,240,1500",
                "3000,2000,普通推拉窗,C4,900,240,1500",
                "150,2000,普通推拉窗,C5,5000,240,1500",
            });
            // Only the record whose drawing file is missing raises a message, and OK closes it.
            var seen = Dialogs.Answer(DialogResult.OK, () => plan.Scene.importoldfile(file));

            Assert.Single(seen);
            Assert.EndsWith("推拉门窗.xml  目录下缺少窗文件", seen[0]);
            // 平开窗_ maps to 普通推拉窗 and 外飘窗 to 飘窗. C3 is dropped for its missing file, and C4, 2000
            // from every wall at the room's middle, places nothing and raises no message.
            Assert.Equal(new[] { "普通推拉窗", "飘窗", "普通推拉窗" }, plan.Windows.Select(w => w.objCNname));
            Assert.Equal(new[] { "C1", "C2", "C5" }, plan.Windows.Select(w => w.N_Cx2dName));
            // Each record goes to the wall nearest its point: (3000,150) to the top wall,
            // (5850,2000) to the right and (150,2000) to the left.
            Assert.Equal(new[] { walls[0], walls[1], walls[3] }, plan.Windows.Select(w => w.getWall()));
            // 1200 fits within the top wall's 5760 inner face, so it is kept as given.
            Assert.Equal(1200, plan.Windows[0].Windowwidth);
            // 5000 is wider than the left wall's inner face (3760): 2/3 of it, symbol and width alike.
            WINDOW wide = plan.Windows[2];
            Assert.Equal(3760 * 2 / 3f, wide.Windowwidth, 1);
            Assert.Equal(wide.Windowwidth, wide.Window.BodyRect.Width, 1);
            // startPt and endPt are refitted as well, so the distance between them matches the
            // width.
            Assert.Equal(wide.Windowwidth, (float)ScenseBase.CalTool.GetLineLength(wide.startPt, wide.endPt), 1);
        }
    }
}
