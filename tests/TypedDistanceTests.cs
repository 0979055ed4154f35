/*
 * Types distances into the dimension text boxes shown for a clicked window. It checks that the
 * window moves so its edge lies that far from the chosen wall end, with Enter sent through
 * Dialogs.Press. Other cases cover an oversized distance, text that is no number and the
 * inner-face dimension mode.
 */
using System.Linq;
using System.Windows.Forms;
using CYNENORTextLine;
using SymeVex;
using Xunit;

namespace WindowTool.Tests
{
    public class TypedDistanceTests
    {
        /// <summary>Clicks the window (no drag), types into its left (0) or right (1) dimension box and presses Enter.</summary>
        private static void Type(Plan plan, WINDOW window, int box, string text)
        {
            // A click without a drag selects the window without moving it and brings up the
            // dimension lines with their boxes.
            plan.Click(window.insertPt.X, window.insertPt.Y);
            TextBox showtxt = plan.Scene.m_tempobjects.OfType<TextLine>().ElementAt(box).showtxt;
            Assert.True(plan.Scene.m_drawpanel.Controls.Contains(showtxt));
            showtxt.Text = text;
            Dialogs.Press(showtxt, Keys.Return);
        }

        [Fact]
        public void ATypedDistanceMovesTheWindowFromThatWallEnd()
        {
            WINDOW window;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out window);
            Type(plan, window, 0, "500");
            // 500 + 750 from the wall's start at 0.
            Assert.Equal(1250, window.insertPt.X, 2);
            Type(plan, window, 1, "500");
            // 6000 - 500 - 750: the right distance counts from the far end, which puts endPt at
            // 5500.
            Assert.Equal(6000 - 1250, window.insertPt.X, 2);
            Assert.Equal(0, window.insertPt.Y, 2);
            Assert.Equal(6000 - 500, window.endPt.X, 2);
        }

        [Fact]
        public void ATypedDistanceIsClampedToTheWallLengthLessTheWidth()
        {
            WINDOW window;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out window);
            Type(plan, window, 1, "9000");
            // 9000 is more than 6000 - 1500, so the window is pushed to the wall's start and its
            // centre lands at 750.
            Assert.Equal(750, window.insertPt.X, 2);
        }

        [Fact]
        public void TextThatIsNoNumberShowsAMessageAndMovesNothing()
        {
            WINDOW window;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out window);
            Assert.Equal(new[] { "请输入正确的大小" }, Dialogs.Answer(DialogResult.OK, () => Type(plan, window, 0, "abc")));
            // The message is closed with OK, and the window stays at 3000.
            Assert.Equal(3000, window.insertPt.X);
        }

        [Fact]
        public void OnTheInnerFaceSettingDistancesRunFromTheInnerFacesEnds()
        {
            Plan plan = new Plan();
            plan.Room();
            // Mode 1 measures from the inner faces, which begin 120 in from each wall end.
            plan.Scene.m_WallDrawType = 1;
            WINDOW window = plan.Place("普通推拉窗", 3000, 300);
            plan.Click(3000, 0);
            // 3000 - 750 - 120 = 2130 on each side.
            Assert.Equal(new[] { 2130.0, 2130.0 }, plan.Scene.m_tempobjects.OfType<TextLine>().Select(d => System.Math.Round(d.length())));
            Type(plan, window, 0, "500");
            // 120 + 500 + 750; from the right, 5880 - 500 - 750 gives 4630.
            Assert.Equal(120 + 1250, window.insertPt.X, 2);
            Type(plan, window, 1, "500");
            Assert.Equal(5880 - 1250, window.insertPt.X, 2);
        }
    }
}
