// Stand-in for the CAD host's dimension (CYNENORTextLine.TextLine): not the maker's code, only the
// members that the window tool calls, written from its callers (see shared/HOST.md).
using System;
using System.Drawing;
using System.Windows.Forms;
using ScenseBase;

namespace CYNENORTextLine
{
    public class TextLine : DrawObject
    {
        public PointH startPt = new PointH();
        public PointH endPt = new PointH();
        /// <summary>The dimension line runs parallel to start–end through this point.</summary>
        public PointH positionPt = new PointH();
        /// <summary>The box on the plan panel that shows the length and takes a typed one.</summary>
        public TextBox showtxt = new TextBox();
        private bool m_addtxt;
        private PointH m_a = new PointH();
        private PointH m_b = new PointH();

        public TextLine(Scene sc, string name)
            : base(sc, name)
        {
            showtxt.Visible = false;
            showtxt.Width = 60;
        }

        /// <summary>While true, the length shows in showtxt at the line's middle.</summary>
        public bool m_IsAddTxtLine
        {
            get { return m_addtxt; }
            set
            {
                m_addtxt = value;
                showbox();
            }
        }

        public double length()
        {
            return CalTool.GetLineLength(startPt, endPt);
        }

        public void DimSetting()
        {
            PointH foot = CalTool.GetClosePt(startPt, endPt, positionPt, true);
            m_a = new PointH(startPt.X + positionPt.X - foot.X, startPt.Y + positionPt.Y - foot.Y);
            m_b = new PointH(endPt.X + positionPt.X - foot.X, endPt.Y + positionPt.Y - foot.Y);
            showbox();
        }

        private void showbox()
        {
            if (!m_addtxt)
            {
                return;
            }
            if (showtxt.Parent == null)
            {
                m_scene.m_drawpanel.Controls.Add(showtxt);
            }
            showtxt.Text = Math.Round(length()).ToString();
            Point mid = m_scene.toScreen(new PointH((m_a.X + m_b.X) / 2, (m_a.Y + m_b.Y) / 2));
            showtxt.Location = new Point(mid.X - showtxt.Width / 2, mid.Y - showtxt.Height / 2);
            showtxt.Visible = true;
            showtxt.BringToFront();
        }

        public override void draw()
        {
            Graphics g = m_scene.getGraphics();
            using (Pen pen = new Pen(Color.DarkGreen, 10f))
            {
                g.DrawLine(pen, m_a, m_b);
                g.DrawLine(pen, startPt, m_a);
                g.DrawLine(pen, endPt, m_b);
            }
            if (!showtxt.Visible)
            {
                using (Font font = new Font(FontFamily.GenericSansSerif, 150f, GraphicsUnit.Pixel))
                {
                    g.DrawString(Math.Round(length()).ToString(), font, Brushes.DarkGreen, (m_a.X + m_b.X) / 2, (m_a.Y + m_b.Y) / 2 - 200);
                }
            }
        }
    }
}
