/*
 * Places windows from the palette into the test room and checks which wall takes each one and
 * where along that wall it lands. It also checks width, thickness, sideways offset and angle for
 * each type. Plan.Place returns null when no window was added, which the refusal test relies on.
 */
using System;
using System.Linq;
using CYNENORTextLine;
using CYNENORWall;
using ScenseBase;
using SymeVex;
using Xunit;

namespace WindowTool.Tests
{
    public class PlaceWindowTests
    {
        [Fact]
        public void PlacesAPaletteWindowOnTheNearestWall()
        {
            Plan plan = new Plan();
            Wall top = plan.Room()[0];
            top.m_elev = 100;
            plan.Scene.pickfrompalette("windowoperate", "普通推拉窗");
            plan.Move(3000, 900);
            // The preview shows both clear distances from the wall ends to the window's edges.
            Assert.Equal(new[] { 2250.0, 2250.0 }, plan.Scene.m_tempobjects.OfType<TextLine>().Select(d => Math.Round(d.length())));
            plan.Click(3000, 900);

            WINDOW window = Assert.Single(plan.Windows);
            Assert.Same(top, window.getWall());
            Assert.Contains(window, top.m_windows);
            // The cursor's y of 900 is dropped, and the window snaps onto the wall's centre line.
            Assert.Equal(new PointH(3000, 0), window.insertPt);
            Assert.Equal(1500, window.Windowwidth);
            Assert.Equal(240, window.WindowThickness);
            // The window's elev is 1000 even though the wall's m_elev was set to 100.
            Assert.Equal(1000, window.elev);
            Assert.Equal("Operator", plan.Scene.getcuroperate().m_name);
        }

        [Fact]
        public void AClickAwayFromWallsPlacesNothing()
        {
            Plan plan = new Plan();
            plan.Room();
            Assert.Null(plan.Place("普通推拉窗", 3000, 2000));
            // A cursor 1100 from the top wall's centre line is too far, while 900 in the first
            // test was caught.
            Assert.Null(plan.Place("普通推拉窗", 3000, 1100));
        }

        [Fact]
        public void KeepsHalfAWidthFromTheWallEnds()
        {
            Plan plan = new Plan();
            plan.Room();
            // The inner face of the top wall starts at 120: the window's edge stands there.
            Assert.Equal(870, plan.Place("普通推拉窗", 300, 200).insertPt.X);
            // The margin is 120 + 750 = 870 from the left end; the same margin from the right end
            // gives 6000 - 870 = 5130.
            Assert.Equal(6000 - 870, plan.Place("普通推拉窗", 5700, 200).insertPt.X);
        }

        [Fact]
        public void ShrinksToTwoThirdsOfATooShortWallAndForgetsItForTheNextWindow()
        {
            Plan plan = new Plan();
            plan.Wall(0, 0, 1200, 0);
            plan.Wall(0, 3000, 6000, 3000);
            // The 1200 wall has no walls at its ends, and the window gets 1200 * 2 / 3 = 800.
            Assert.Equal(800, plan.Place("落地窗", 600, 100).Windowwidth);
            // The next window, on the long wall, is back to the 1500 default.
            Assert.Equal(1500, plan.Place("普通推拉窗", 3000, 3100).Windowwidth);
        }

        [Fact]
        public void PushWindowStaysOnTheCentreLineOtherTypesStandOutTowardsTheNearerFace()
        {
            Plan plan = new Plan();
            plan.Room();
            Assert.Equal(0, plan.Place("普通推拉窗", 1500, 300).Center.Y);
            WINDOW inside = plan.Place("飘窗", 4500, 300);
            // Clicked below the bottom wall at y = 4000, this cursor is outside the room.
            WINDOW outside = plan.Place("飘窗", 3000, 4300);
            // (600 - 240) / 240 of the half wall: 180 beyond the centre line, on the cursor's side.
            Assert.Equal(180, inside.Center.Y, 3);
            Assert.Equal(0, inside.insertPt.Y);
            // This is 4000 + 180, the same offset as the inside window but toward the outer face,
            // on the cursor's side.
            Assert.Equal(4180, outside.Center.Y, 3);
            Assert.Equal(600, inside.WindowThickness);
        }

        [Fact]
        public void ThreeTypesTakeTheWallsThickness()
        {
            Plan plan = new Plan();
            plan.Room();
            Assert.Equal(240, plan.Place("弧形窗", 1500, 300).WindowThickness);
            Assert.Equal(240, plan.Place("落地窗", 4000, 300).WindowThickness);
        }

        [Fact]
        public void AngleFollowsTheFaceForBayWindowsAndTheFloorForTheOthers()
        {
            Plan plan = new Plan();
            plan.Room();
            // On the inner face a bay window turns to face the room; the others face out of the floor.
            Assert.Equal(Math.PI, plan.Place("飘窗", 1500, 300).WindowAngle, 5);
            // The same bay window clicked outside the top wall, at y = -300, gets 2π instead of π.
            Assert.Equal(2 * Math.PI, plan.Place("飘窗", 4500, -300).WindowAngle, 5);
            Assert.Equal(2 * Math.PI, plan.Place("弧形窗", 3000, 300).WindowAngle, 5);
        }
    }
}
