/*
 * Exercises the window's right-click menu and the Delete key in the 6000 by 4000 test room. Each
 * test drives the plan with mouse events, answers whatever modal dialogs open through
 * Dialogs.Answer, and then checks the house, the wall's window list and the active operator. The
 * properties test nests one Answer inside another. The message raised by the dialog's own OK
 * button is answered there while the dialog itself stays open.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SymeVex;
using Xunit;

namespace WindowTool.Tests
{
    public class ContextMenuTests
    {
        /// <summary>Right-clicks the plan and picks an item of the menu that comes up.</summary>
        private static void Menu(Plan plan, float x, float y, string item)
        {
            plan.Click(x, y, MouseButtons.Right);
            // Single throws unless exactly one item has that text, so a renamed or doubled menu
            // entry fails here instead of clicking the wrong item.
            plan.Scene.m_drawpanel.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // The search is recursive through child controls. Single fails on a missing or
            // duplicated name, and the cast fails if the control is of another type.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void ThePropertiesDialogMovesTheWindowLiveAndAppliesItsSizes()
        {
            WINDOW window;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out window);
            decimal[] shown = null;
            float kept = 0;
            List<string> refused = null;
            // The callback runs on each timer tick for every open modal form, so it is entered
            // twice for the properties dialog: first to make the edits, then, once refused is set,
            // to finish.
            var seen = Dialogs.Answer(form =>
            {
                if (refused != null)
                {
                    // Still open after the refused 确认: the height is mended and confirmed.
                    Find<TextBox>(form, "textboxheight").Text = "1400";
                    Find<Button>(form, "btnOK").PerformClick();
                    return;
                }
                Assert.Equal("1500", Find<TextBox>(form, "textboxwidth").Text);
                NumericUpDown left = Find<NumericUpDown>(form, "numericUpDownleftdim");
                NumericUpDown right = Find<NumericUpDown>(form, "numericUpDownrightdim");
                left.Value = 500;
                shown = new[] { right.Value };
                Find<RadioButton>(form, "radioButtonrightdim").PerformClick();
                right.Value = 1000;
                // Read after the radio switch, left.Value has been recomputed from the right
                // distance: 6000 - 1000 - 1500 = 3500. The centre moves to 6000 - 1000 - 750 =
                // 4250.
                shown = new[] { shown[0], left.Value, (decimal)window.insertPt.X };
                Find<TextBox>(form, "textboxwidth").Text = "1200";
                Find<TextBox>(form, "textboxheight").Text = "";
                // The inner Answer closes only forms other than the properties dialog, which is
                // the message raised by the empty height, and collects that message in refused.
                refused = Dialogs.Answer(f => { if (f != form) f.DialogResult = DialogResult.OK; }, () => Find<Button>(form, "btnOK").PerformClick());
                kept = window.Windowwidth;
            }, () => Menu(plan, 3000, 0, "属性"));

            Assert.Equal(new[] { "门窗参数", "门窗参数" }, seen);
            // An empty height shows a message, keeps the dialog open and applies nothing.
            Assert.Contains("请输入正确的大小", refused);
            Assert.Equal(1500, kept);
            // 500 from the left end leaves 6000 - 500 - 1500 on the right; 1000 from the right, 3500 on the left.
            Assert.Equal(new[] { 4000m, 3500m, 4250m }, shown);
            Assert.Equal(1200, window.Windowwidth);
            Assert.Equal(1400, window.WindowHeight);
            Assert.Equal(1200, window.Window.BodyRect.Width, 2);
            // The width of 1200 is laid out about the centre kept at 4250, 600 on either side.
            Assert.Equal(4250 - 600, window.startPt.X, 2);
            Assert.Equal(4250 + 600, window.endPt.X, 2);
        }

        [Fact]
        public void DeletingAWindowAsksAndCancelKeepsIt()
        {
            Plan plan = new Plan();
            CYNENORWall.Wall top = plan.Room()[0];
            WINDOW window = plan.Place("普通推拉窗", 3000, 300);

            Assert.Equal(new[] { "确定删除窗?" }, Dialogs.Answer(DialogResult.Cancel, () => Menu(plan, 3000, 0, "删除窗")));
            Assert.Contains(window, plan.Windows);

            Dialogs.Answer(DialogResult.OK, () => Menu(plan, 3000, 0, "删除窗"));
            Assert.Empty(plan.Windows);
            Assert.Empty(top.m_windows);
            // After an accepted delete the scene is back on the Operator operator and has no
            // context menu.
            Assert.Equal("Operator", plan.Scene.getcuroperate().m_name);
            Assert.Null(plan.Scene.m_drawpanel.ContextMenuStrip);
        }

        [Fact]
        public void TheDeleteKeyDeletesTheSelectedWindow()
        {
            Plan plan = new Plan();
            CYNENORWall.Wall top = plan.Room()[0];
            plan.Place("普通推拉窗", 1000, 300);
            WINDOW kept = plan.Place("普通推拉窗", 4000, 300);
            // The click at x = 1000 selects only the first window, so Delete removes that one from
            // both the house and the wall's list.
            plan.Click(1000, 0);
            plan.Scene.keydown(Keys.Delete);
            Assert.Equal(new[] { kept }, plan.Windows);
            Assert.Equal(new[] { kept }, top.m_windows);
        }
    }
}
