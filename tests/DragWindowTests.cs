/*
 * Drags a 1500-wide window on the test room's top wall, by its body and by one end, and checks how
 * its position and width follow the cursor.
 */
using System;
using System.Linq;
using CYNENORTextLine;
using ScenseBase;
using SymeVex;
using Xunit;

namespace WindowTool.Tests
{
    public class DragWindowTests
    {
        [Fact]
        public void DraggingTheBodySlidesTheWindowAlongItsWallClampedAtTheEnd()
        {
            WINDOW window;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out window);

            plan.Drag(3000, 0, 4000, 50);
            // The drag's vertical offset is dropped, and the window stays on the wall's line.
            Assert.Equal(new PointH(4000, 0), window.insertPt);
            Assert.True(window.isSelected());
            // The left distance runs from 0 to 4000 - 750 = 3250; the right runs from 4750 to 6000
            // = 1250.
            Assert.Equal(new[] { 3250.0, 1250.0 }, plan.Scene.m_tempobjects.OfType<TextLine>().Select(d => Math.Round(d.length())));
            Assert.Equal("Operator", plan.Scene.getcuroperate().m_name);

            plan.Drag(4000, 0, 5950, 0);
            // The window is stopped where its edge meets the right wall's inner face at 5880, so
            // the centre is at 5880 - 750 = 5130.
            Assert.Equal(6000 - 120 - 750, window.insertPt.X);
        }

        [Fact]
        public void DraggingAnEndResizesTheWindowTheOtherEndStaying()
        {
            WINDOW window;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out window);

            plan.Drag(3750, 0, 4250, 30);
            Assert.Equal(2000, window.Windowwidth, 3);
            // The start end at 2250 stays put, so the width becomes 4250 - 2250 and the centre
            // moves to their midpoint, 3250.
            Assert.Equal(2250, window.startPt.X, 3);
            Assert.Equal(4250, window.endPt.X, 3);
            Assert.Equal(new PointH(3250, 0), window.insertPt);
        }

        [Fact]
        public void AResizeTo250OrLessIsRefused()
        {
            WINDOW window;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out window);

            // Moving the end to 2500 would leave 2500 - 2250 = 250, so the old width and end are
            // kept.
            plan.Drag(3750, 0, 2500, 0);
            Assert.Equal(1500, window.Windowwidth);
            Assert.Equal(3750, window.endPt.X);
        }
    }
}
