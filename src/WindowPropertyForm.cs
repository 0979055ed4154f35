/*
 * Shows a window's sizes in an editing dialog and slides the window along its wall by its clear
 * distance from either wall end. setwindow must be called before the form loads, because
 * OnWindowLoad reads the wall and insert point from m_window. Load fills the fields, sets the
 * ranges of the two distance boxes and selects left mode, and only then sets m_flag so the
 * handlers start to act. Each distance edit moves the window, rebuilds the wall's door points,
 * updates the other box and redraws the scene. OK writes the typed sizes back to the window.
 */
using System;
using System.Windows.Forms;
using ScenseBase;

namespace SymeVex
{
    public partial class WindowPropertyForm : Form
    {
        private WINDOW m_window = null;
        private Scene m_scene = null;
        /// <summary>
        /// Stays 0 until OnWindowLoad finishes; every handler returns early while it is 0, so the
        /// values set during load move nothing.
        /// </summary>
        private int m_flag = 0;


        public WindowPropertyForm()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;     //固定窗口大小
        }


        public void setwindow(WINDOW window, Scene scene)
        {
            m_window = window;
            m_scene = scene;
        }


        private void OnWindowLoad(object sender, EventArgs e)
        {
            // Both boxes share the largest possible gap, which is wall length minus window width;
            // for example a 3000 wall with a 900 window gives 2100.
            float distance = (float)CalTool.GetLineLength(m_window.getWall().getStartpoint(), m_window.getWall().getEndpoint()) - m_window.Windowwidth;
            numericUpDownleftdim.Maximum = (decimal)distance;
            numericUpDownrightdim.Maximum = (decimal)distance;
            textboxwidth.Text = m_window.Windowwidth.ToString();
            textboxGNDheight.Text = m_window.elev.ToString();
            textboxheight.Text = m_window.WindowHeight.ToString();
            textBoxthickness.Text = m_window.WindowThickness.ToString();

            // Clear gap from each wall end to the window edge: distance from that end to the
            // insert point minus half the width. With the insert point 1200 from the start and
            // width 900, the left gap is 750.
            float lengthleft = (float)CalTool.GetLineLength(m_window.getWall().getStartpoint(), m_window.insertPt) - m_window.Windowwidth / 2;
            float lengthright = (float)CalTool.GetLineLength(m_window.getWall().getEndpoint(), m_window.insertPt) - m_window.Windowwidth / 2;
            // Ranges are widened rather than the gap clamped, because assigning a NumericUpDown
            // Value outside Minimum..Maximum throws ArgumentOutOfRangeException; a negative gap
            // therefore lowers Minimum below its default of 0.
            if ((decimal)lengthleft < numericUpDownleftdim.Minimum)
            {
                numericUpDownleftdim.Minimum = (decimal)lengthleft;
            }
            if ((decimal)lengthleft > numericUpDownleftdim.Maximum)
            {
                numericUpDownleftdim.Maximum = (decimal)lengthleft;
            }
            if ((decimal)lengthright < numericUpDownrightdim.Minimum)
            {
                numericUpDownrightdim.Minimum = (decimal)lengthright;
            }
            if ((decimal)lengthright > numericUpDownrightdim.Maximum)
            {
                numericUpDownrightdim.Maximum = (decimal)lengthright;
            }
            // These assignments run while m_flag is still 0, so the ValueChanged handlers do
            // nothing here.
            numericUpDownleftdim.Value = (decimal)lengthleft;
            numericUpDownrightdim.Value = (decimal)lengthright;
            // Left mode by default: only the left box is editable and drives the move.
            radioButtonleftdim.Checked = true;
            numericUpDownrightdim.Enabled = false;
            m_flag = 1;
        }



        private void btnOK_Click(object sender, EventArgs e)
        {
            // Every size is read before any is applied: empty or non-numeric text shows a message
            // and keeps the dialog open, the window unchanged. Only applied sizes close it with OK.
            // The edits are not range-checked.
            float width, elev, height, thickness;
            if (!float.TryParse(textboxwidth.Text, out width) || !float.TryParse(textboxGNDheight.Text, out elev)
                || !float.TryParse(textboxheight.Text, out height) || !float.TryParse(textBoxthickness.Text, out thickness))
            {
                MessageBox.Show("请输入正确的大小");
                return;
            }
            m_window.Windowwidth = width;
            m_window.elev = elev;
            m_window.WindowHeight = height;
            m_window.WindowThickness = thickness;
            this.DialogResult = DialogResult.OK;
        }
        private void numericUpDownleftdim_ValueChanged(object sender, EventArgs e)
        {
            if (m_flag != 1)
                return;
            // Only the selected side moves the window. When this handler sets the right box's
            // Value, the right handler returns at its own radio check, so the two boxes do not
            // feed back into each other.
            if (!radioButtonleftdim.Checked)
                return;
            // Rescales the vector from the wall start to the insert point to a length of value
            // plus half width. Start (0,0), insert (1000,0), value 500, width 800: length 1000,
            // distancex = 1000 × 900 / 1000 = 900, new insert point (900,0).
            float length = (float)CalTool.GetLineLength(m_window.insertPt, m_window.getWall().getStartpoint());
            float distancex = (m_window.insertPt.X - m_window.getWall().getStartpoint().X) * ((float)numericUpDownleftdim.Value + m_window.Windowwidth / 2) / length;


            float distancey = (m_window.insertPt.Y - m_window.getWall().getStartpoint().Y) * ((float)numericUpDownleftdim.Value + m_window.Windowwidth / 2) / length;

            PointH newinsertpoint = new PointH(m_window.getWall().getStartpoint().X + distancex, m_window.getWall().getStartpoint().Y + distancey);
            // The centre is shifted by the same offset as the insert point, so the two keep their
            // relative position.
            PointH movePoint = new PointH(m_window.Center.X + (newinsertpoint.X - m_window.insertPt.X), m_window.Center.Y + (newinsertpoint.Y - m_window.insertPt.Y));
            m_window.insertPt = newinsertpoint;
            m_window.Move(movePoint);
            m_window.lineToWindow();
            // Runs after insertPt and Move have changed the window, so the wall rebuilds its
            // points from the new placement.
            m_window.getWall().DoorToPts();

            // The right-hand clear distance, measured from the wall end point once the window has
            // moved.
            float lengthright = (float)CalTool.GetLineLength(m_window.getWall().getEndpoint(), m_window.insertPt) - m_window.Windowwidth / 2;

            // Same range widening as at load, so the Value assignment below cannot throw.
            if ((decimal)lengthright < numericUpDownrightdim.Minimum)
            {
                numericUpDownrightdim.Minimum = (decimal)lengthright;
            }
            if ((decimal)lengthright > numericUpDownrightdim.Maximum)
            {
                numericUpDownrightdim.Maximum = (decimal)lengthright;
            }

            numericUpDownrightdim.Value = (decimal)lengthright;
            // Redraws once the window and the wall points have both been updated.
            m_scene.draw();
        }


        private void numericUpDownrightdim_ValueChanged(object sender, EventArgs e)
        {
            if (m_flag != 1)
                return;
            if (!radioButtonrightdim.Checked)
                return;
            // Mirror of the left handler, measured from the wall end point; with end (3000,0),
            // insert (2000,0), value 300, width 800, the new insert point is (3000 − 700, 0) =
            // (2300,0).
            float length = (float)CalTool.GetLineLength(m_window.insertPt, m_window.getWall().getEndpoint());
            float distancex = (m_window.insertPt.X - m_window.getWall().getEndpoint().X) * ((float)numericUpDownrightdim.Value + m_window.Windowwidth / 2) / length;


            float distancey = (m_window.insertPt.Y - m_window.getWall().getEndpoint().Y) * ((float)numericUpDownrightdim.Value + m_window.Windowwidth / 2) / length;

            PointH newinsertpoint = new PointH(m_window.getWall().getEndpoint().X + distancex, m_window.getWall().getEndpoint().Y + distancey);
            PointH movePoint = new PointH(m_window.Center.X + (newinsertpoint.X - m_window.insertPt.X), m_window.Center.Y + (newinsertpoint.Y - m_window.insertPt.Y));
            m_window.insertPt = newinsertpoint;
            m_window.Move(movePoint);
            m_window.lineToWindow();
            m_window.getWall().DoorToPts();

            // Reads the left distance from the insert point once it has moved, so the left box
            // reflects the new position.
            float lengthleft = (float)CalTool.GetLineLength(m_window.getWall().getStartpoint(), m_window.insertPt) - m_window.Windowwidth / 2;

            if ((decimal)lengthleft < numericUpDownleftdim.Minimum)
            {
                numericUpDownleftdim.Minimum = (decimal)lengthleft;
            }
            if ((decimal)lengthleft > numericUpDownleftdim.Maximum)
            {
                numericUpDownleftdim.Maximum = (decimal)lengthleft;
            }

            numericUpDownleftdim.Value = (decimal)lengthleft;
            m_scene.draw();
        }
        private void radioButtonleftdim_Click(object sender, EventArgs e)
        {
            if (m_flag != 1)
                return;
            // Besides the checked state, switches which distance box is enabled, so only the
            // chosen side can be typed in.
            radioButtonleftdim.Checked = true;

            numericUpDownleftdim.Enabled = true;

            radioButtonrightdim.Checked = false;

            numericUpDownrightdim.Enabled = false;
        }

        private void radioButtonrightdim_Click(object sender, EventArgs e)
        {
            if (m_flag != 1)
                return;
            radioButtonrightdim.Checked = true;

            numericUpDownrightdim.Enabled = true;

            radioButtonleftdim.Checked = false;

            numericUpDownleftdim.Enabled = false;
        }
	}

    
}
