/*
 * Drives the property bar of a clicked window. A click fills the scene's New_ClickMessage and
 * shows it in m_elebar, and New_UpEleBar writes the edited fields back to the window. Other tests
 * lock a window and drop a catalog part carrying an info string. They also parse such a string and
 * load a part picture from disk.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ScenseBase;
using SymeVex;
using Xunit;

namespace WindowTool.Tests
{
    public class PropertyBarTests
    {
        [Fact]
        public void TheBarShowsTheClickedWindowAndApplyResizesIt()
        {
            WINDOW window;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out window);
            plan.Click(3000, 0);
            ClickMessage bar = plan.Scene.New_ClickMessage;
            Assert.Same(bar, plan.Scene.m_elebar.SelectedObject);
            // The left and right lengths are 3000 - 750 = 2250 from each wall end.
            Assert.Equal(new object[] { "普通推拉窗", 1500f, 240f, 2250f, 2250f, 360f }, new object[] { bar.Y_N_Name, bar.Y_N_Kuan, bar.Y_N_Sheng, bar.leftlength, bar.Rightlength, bar.Y_N_ZAng });

            bar.Y_N_Kuan = 1200;
            bar.Y_N_Gao = 1400;
            bar.Y_N_Z = 1000;
            bar.MenKan = 0;
            bar.MenTao = 1;
            bar.MenTao_Len = 20;
            // The window changes only here. Kuan goes to width, Gao to height, Z to elev, MenKan
            // to the sill flag, MenTao to the frame flag and MenTao_Len to the frame depth.
            plan.Scene.New_UpEleBar();
            Assert.Equal(new object[] { 1200f, 1400f, 1000f, 0, 1, 20f }, new object[] { window.Windowwidth, window.WindowHeight, window.elev, window.Sill_IsExists, window.Frame_IsExists, window.Frame_ZSline_Depth });
            Assert.Equal(1200, window.Window.BodyRect.Width, 2);
            // 1200 about the centre at 3000 puts the start at 3000 - 600.
            Assert.Equal(2400, window.startPt.X, 2);
        }

        [Fact]
        public void ALockedWindowIsNotDraggedUntilUnlocked()
        {
            WINDOW window;
            Plan plan = Plan.RoomWith("普通推拉窗", 3000, 300, out window);
            plan.Click(3000, 0);
            // Locks the clicked window through the scene, and the bar reflects this in N_IsLock.
            plan.Scene.New_Lock(true);
            Assert.True(plan.Scene.New_ClickMessage.N_IsLock);
            plan.Drag(3000, 0, 4000, 0);
            Assert.Equal(3000, window.insertPt.X);

            plan.Scene.New_Lock(false);
            plan.Drag(3000, 0, 4000, 0);
            Assert.Equal(4000, window.insertPt.X);
        }

        [Fact]
        public void ADroppedCatalogPartIsPlacedAndShowsItsNameAndNumber()
        {
            Plan plan = new Plan();
            plan.Room();
            // PSTypeName 平开窗 maps to the type 普通推拉窗, while the whole string is kept as N_Info.
            plan.Scene.dropobject("windowoperate", "PSTypeName=平开窗,PartsName=白窗,PartsNumber=W-7");
            plan.Move(3000, 300);
            // The drop is completed by releasing the button alone, with no mousedown.
            plan.Scene.mouseup(System.Windows.Forms.MouseButtons.Left, plan.Px(3000, 300));
            WINDOW window = Assert.Single(plan.Windows);
            Assert.Equal("普通推拉窗", window.objCNname);
            Assert.Equal("PSTypeName=平开窗,PartsName=白窗,PartsNumber=W-7", window.N_Info);

            plan.Click(3000, 0);
            // For a catalog part, the bar shows PartsName as the name and PartsNumber as
            // Y_N_Pid3D, instead of the type name.
            Assert.Equal("白窗", plan.Scene.New_ClickMessage.Y_N_Name);
            Assert.Equal("W-7", plan.Scene.New_ClickMessage.Y_N_Pid3D);
        }

        [Fact]
        public void InfoParsingKeepsTheFirstOfTwinKeysAndStopsAtAnItemWithoutValue()
        {
            WINDOW window = new WINDOW(new Plan().Scene, "窗");
            // The string is a comma-separated list of key=value items.
            window.New_ReadInfo("PartsName=A,PartsName=B,bad,PartsNumber=N");
            Assert.Equal("A", window.N_Info_Message["PartsName"]);
            // Parsing stops at "bad", which has no '=', so the later PartsNumber is never read.
            Assert.False(window.N_Info_Message.ContainsKey("PartsNumber"));
        }

        [Fact]
        public void LoadImgTakesAPngAndRefusesAMissingFileOrAnotherKind()
        {
            WINDOW window = new WINDOW(new Plan().Scene, "窗");
            string png = Path.Combine(Path.GetTempPath(), "part-picture.png");
            string text = Path.ChangeExtension(png, ".txt");
            using (Bitmap picture = new Bitmap(4, 3))
            {
                picture.Save(png, ImageFormat.Png);
            }
            File.WriteAllText(text, "no picture");

            Assert.False(window.New_LoadImg(png + ".missing.png"));
            Assert.False(window.New_LoadImg(text));
            // Both refusals leave N_Info_image null.
            Assert.Null(window.N_Info_image);
            Assert.True(window.New_LoadImg(png));
            Assert.Equal(new Size(4, 3), window.N_Info_image.Size);
        }
    }
}
