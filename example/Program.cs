// The start: a short example that does the CAD host's part for the window tool and no more: the
// plan window with a room of walls, the palette, the mouse and keys passed to the current operator.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CYNENORWall;
using ScenseBase;
using SymeVex;

namespace Example
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms and the open and save dialogs need a single-threaded apartment on the UI
        /// thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.Run(new PlanForm());
        }
    }

    internal class PlanForm : Form
    {
        /// <summary>
        /// Every button below reaches the plan through this scene.
        /// </summary>
        private readonly Scene m_scene;
        /// <summary>
        /// AutoSize lets the top strip grow as buttons are added, and the flow layout wraps them
        /// onto new rows.
        /// </summary>
        private readonly FlowLayoutPanel m_tools = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };

        public PlanForm()
        {
            Text = "窗 - example";
            ClientSize = new Size(1250, 820);
            // This lets the form's KeyDown handler see keys before the focused child control does.
            KeyPreview = true;
            Panel plan = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            m_scene = new Scene(plan);
            // The window tool's operators must be loaded before the palette buttons ask for
            // "windowoperate" by name.
            m_scene.loadoperates(typeof(WINDOW).Assembly);

            // A room of four walls, 6000 by 4000, 240 thick.
            PointH[] corners = { new PointH(0, 0), new PointH(6000, 0), new PointH(6000, 4000), new PointH(0, 4000) };
            // (i + 1) % 4 closes the room: when i is 3 the wall runs from corners[3] (0,4000) back
            // to corners[0] (0,0).
            for (int i = 0; i < 4; i++)
            {
                m_scene.getcurhouse().addObject(new Wall(m_scene, corners[i], corners[(i + 1) % 4], 240));
            }

            // One palette button is made for each .xml file in product\dwg, named after the file
            // without its extension. Directory.GetFiles throws if that folder does not exist.
            foreach (string file in Directory.GetFiles(Path.Combine(m_scene.getAppPath(), "product", "dwg"), "*.xml"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                AddButton(name, () => m_scene.pickfrompalette("windowoperate", name));
            }

            CheckBox inner = new CheckBox { Text = "inner faces", AutoSize = true };
            inner.CheckedChanged += (s, e) => m_scene.m_WallDrawType = inner.Checked ? 1 : 0;
            m_tools.Controls.Add(inner);

            AddButton("apply bar", () => m_scene.New_UpEleBar());
            AddButton("lock", () => m_scene.New_Lock(true));
            AddButton("unlock", () => m_scene.New_Lock(false));
            // This text is passed to dropobject unchanged when "drop part" is pressed.
            TextBox info = new TextBox { Width = 300, Text = "PSTypeName=平开窗,PartsName=白色平开窗,PartsNumber=C-1001" };
            m_tools.Controls.Add(info);
            AddButton("drop part", () => m_scene.dropobject("windowoperate", info.Text));

            AddButton("save", () => WithFile(new SaveFileDialog { Filter = "plan|*.xml" }, m_scene.savefile));
            AddButton("open", () => WithFile(new OpenFileDialog { Filter = "plan|*.xml" }, m_scene.openfile));
            AddButton("import old", () => WithFile(new OpenFileDialog(), m_scene.importoldfile));

            foreach (string command in new[] { "copy", "mirror", "rotate" })
            {
                AddButton(command, () =>
                {
                    // "Operator" is made current first, so the command goes to it and not to
                    // whichever tool was active.
                    m_scene.finshEnd();
                    m_scene.ActCommand(command);
                });
            }
            AddButton("picture", () => WithFile(new SaveFileDialog { Filter = "png|*.png" }, m_scene.savehouseimage));

            m_scene.m_elebar.Dock = DockStyle.Right;
            m_scene.m_elebar.Width = 260;
            m_scene.m_elebar.Visible = false;
            // Docking works from the last added control backwards, so the toolbar takes the top
            // and the bar takes the right edge before the Fill panel gets what is left.
            Controls.Add(plan);
            Controls.Add(m_scene.m_elebar);
            Controls.Add(m_tools);
            KeyDown += (s, e) =>
            {
                // Only Delete is passed on, and not while a text box or the property grid has
                // focus, so editing there does not delete objects.
                if (e.KeyCode == Keys.Delete && !(ActiveControl is TextBoxBase) && !(ActiveControl is PropertyGrid))
                {
                    m_scene.keydown(e.KeyCode);
                }
            };
        }

        /// <summary>
        /// The action runs only on OK and gets the chosen path. Cancel does nothing.
        /// </summary>
        private static void WithFile(FileDialog dialog, Action<string> act)
        {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                act(dialog.FileName);
            }
        }

        /// <summary>
        /// Buttons appear in the order of these calls.
        /// </summary>
        private void AddButton(string text, Action click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) => click();
            m_tools.Controls.Add(button);
        }
    }
}
