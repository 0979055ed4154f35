/*
 * Box-selects windows and walls in the test room and runs the scene's copy, mirror and rotate
 * commands through ActCommand. It checks that windows stay attached to their walls with their
 * offsets and angles, and that copies carry their data. The last test renders the house to a PNG
 * and samples pixels at known world points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using CYNENORWall;
using ScenseBase;
using SymeVex;
using Xunit;

namespace WindowTool.Tests
{
    public class SelectionTests
    {
        private static void SelectAll(Plan plan)
        {
            // From (-1000,-1000) to (7000,5000), the box covers the whole room including the wall
            // thickness.
            plan.Drag(-1000, -1000, 7000, 5000);
        }

        [Fact]
        public void ABoxSelectsTheWindowsWhoseCentreItHolds()
        {
            WINDOW top;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out top);
            WINDOW side = plan.Place("普通推拉窗", 5700, 2000);
            // The box spans x 2000 to 4000 and y -500 to 500. It holds the top window's centre
            // (3000,0) but not the side window's on the right wall near y 2000, and the top wall,
            // running past the box, is not picked.
            plan.Drag(2000, -500, 4000, 500);
            Assert.Equal(new DrawObject[] { top }, plan.Scene.getcurhouse().objects.Where(o => o.isSelected()));
            Assert.False(side.isSelected());
        }

        [Fact]
        public void CopiedWallsCarryCopiesOfTheirWindows()
        {
            WINDOW window;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out window);
            window.Frame_IsExists = 1;
            window.Sill_height = 30;
            window.Data3D = "box";
            window.N_Info = "PartsName=白窗";
            window.New_ReadInfo(window.N_Info);
            window.N_OtherInfos["base_object_window"] = new Dictionary<string, string> { { "color", "white" } };
            SelectAll(plan);
            plan.Scene.ActCommand("copy");

            Assert.Equal(8, plan.Scene.getcurhouse().objects.OfType<Wall>().Count());
            WINDOW copy = plan.Windows.Last();
            Assert.NotSame(window, copy);
            // The copy's wall records the original wall as m_father and holds only the copy.
            Assert.Same(window.getWall(), copy.getWall().m_father);
            Assert.Equal(new[] { copy }, copy.getWall().m_windows);
            // Aside by the selection's width (6240) and 1000.
            Assert.Equal(new PointH(3000 + 7240, 0), copy.insertPt);
            // The start is shifted by the same 7240: 10240 - 750.
            Assert.Equal(3000 + 7240 - 750, copy.startPt.X, 2);
            Assert.Equal(new PointH(3000, 0), window.insertPt);
            // The copy keeps the frame, sill, info, other infos and 3D data.
            Assert.Equal(new object[] { 1, 30f, "box", "PartsName=白窗", "白窗", "white" },
                new object[] { copy.Frame_IsExists, copy.Sill_height, copy.Data3D, copy.N_Info, copy.N_Info_Message["PartsName"], copy.N_OtherInfos["base_object_window"]["color"] });
        }

        [Fact]
        public void AMirroredWindowLandsBackOnItsWallFacingTheOtherSide()
        {
            WINDOW window;
            Plan plan = Plan.RoomWith("飘窗", 3000, 300, out window);
            Wall wall = window.getWall();
            Assert.Equal(Math.PI, window.WindowAngle, 5);
            SelectAll(plan);
            // The mirror runs about the room's middle line y = 2000, so the top wall lands on y =
            // 4000.
            plan.Scene.ActCommand("mirror");

            Assert.Equal(4000, wall.getStartpoint().Y);
            Assert.Same(wall, window.getWall());
            Assert.Equal(new PointH(3000, 4000), window.insertPt);
            // 4000 - 180: the bay window still stands out toward the room, which now lies above
            // its wall.
            Assert.Equal(3820, window.Center.Y, 2);
            Assert.Equal(2 * Math.PI, window.WindowAngle, 5);
            // The two face points sit at 4000 ± 120, half the wall's thickness on either side.
            Assert.Equal(new[] { 3880f, 4120f }, new[] { window.getstart1point().Y, window.getstart2point().Y }.OrderBy(y => y));
        }

        [Fact]
        public void RotatedWindowsTurnWithTheirWallsAndStayFitted()
        {
            WINDOW window;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out window);
            SelectAll(plan);
            plan.Scene.ActCommand("rotate");

            // A quarter turn about (3000, 2000): the top wall now runs down x = 5000.
            Assert.Equal(5000, window.getWall().getStartpoint().X, 2);
            // (3000,0) lies 2000 above the pivot, and a quarter turn puts it 2000 to the right, at
            // (5000,2000).
            Assert.Equal(5000, window.insertPt.X, 2);
            Assert.Equal(2000, window.insertPt.Y, 2);
            // The start end (2250,0) turns to (5000,1250), still 750 along the wall from the
            // centre.
            Assert.Equal(1250, window.startPt.Y, 2);
            Assert.Equal(new[] { 4880f, 5120f }, new[] { window.getstart1point().X, window.getstart2point().X }.OrderBy(x => x).Select(x => (float)Math.Round(x)));
            // The angle comes out as 2.5π, not reduced below 2π.
            Assert.Equal(2.5 * Math.PI, window.WindowAngle, 5);
        }

        [Fact]
        public void TurnedWallsCopyWithTheirFacesWhole()
        {
            WINDOW window;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out window);
            plan.Place("飘窗", 2000, 300);
            SelectAll(plan);
            plan.Scene.ActCommand("mirror");
            plan.Scene.ActCommand("rotate");
            plan.Scene.ActCommand("copy");
            // The copies meet the turned originals end to end: no face may be cut far off.
            Assert.All(plan.Scene.getcurhouse().objects.OfType<Wall>(), w => Assert.InRange(CalTool.GetLineLength(w.getstart1point(), w.getend1point()), 3700, 6300));
        }

        [Fact]
        public void TheHouseImageShowsWallsWithWindowOpeningsAndSymbols()
        {
            WINDOW window;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out window);
            plan.Click(-2000, -2000);
            string file = Path.Combine(Path.GetTempPath(), "house.png");
            plan.Scene.savehouseimage(file);
            using (Bitmap image = new Bitmap(file))
            {
                // World (x, y) stands at ((x + 620) / 10, (y + 620) / 10): the house's box less a 500 margin.
                Assert.Equal(Color.FromArgb(110, 110, 110).ToArgb(), image.GetPixel(162, 69).ToArgb());
                // Pixel (312,69) is world (2500,70), inside the window's 2250 to 3750 span, where
                // the opening is white.
                Assert.Equal(Color.White.ToArgb(), image.GetPixel(312, 69).ToArgb());
                // Pixel x 287 is world x 2250, the window's edge, where the symbol draws dark.
                Assert.True(image.GetPixel(287, 69).GetBrightness() < 0.3);
            }
        }
    }
}
