// Stand-in for the CAD host's plan symbol (CYNENORBaseDWG.BaseDraw): not the maker's code, only the
// members that the window tool calls, written from its callers (see shared/HOST.md). It reads the
// plain symbol files in product\dwg: a body width and height, and polylines in body coordinates
// around the body's centre.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml;
using ScenseBase;

namespace CYNENORBaseDWG
{
    public class BaseDraw
    {
        private float m_bodywidth;
        private float m_bodyheight;
        private float m_sx = 1;
        private float m_sy = 1;
        private float m_angle;
        private PointH m_center = new PointH();
        private List<PointF[]> m_lines = new List<PointF[]>();

        public bool LoadXML(string path)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                XmlElement root = doc.DocumentElement;
                m_bodywidth = float.Parse(root.GetAttribute("width"), CultureInfo.InvariantCulture);
                m_bodyheight = float.Parse(root.GetAttribute("height"), CultureInfo.InvariantCulture);
                m_lines = root.SelectNodes("line").Cast<XmlElement>().Select(line => line.GetAttribute("points")
                    .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(xy => xy.Split(',')).Select(xy => new PointF(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)))
                    .ToArray()).ToList();
                m_sx = m_sy = 1;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The current, scaled body around Center (not turned).</summary>
        public RectangleF BodyRect
        {
            get
            {
                float w = m_bodywidth * m_sx, h = m_bodyheight * m_sy;
                return new RectangleF(m_center.X - w / 2, m_center.Y - h / 2, w, h);
            }
        }

        public PointH Center
        {
            get { return m_center; }
            set { m_center = value; }
        }

        public void Scale(float sx, float sy)
        {
            m_sx *= sx;
            m_sy *= sy;
        }

        public void Scale(float s)
        {
            Scale(s, s);
        }

        public void move(PointH p)
        {
            m_center = p.Clone();
        }

        public void angle(float a)
        {
            m_angle += a;
        }

        /// <summary>Turns the symbol about a point.</summary>
        public void angle(PointH center, float a)
        {
            m_center = m_center.Clone();
            new Cal().Angle(center, a, m_center);
            m_angle += a;
        }

        public void setAngle(float a)
        {
            m_angle = a;
        }

        public float getAngle()
        {
            return m_angle;
        }

        /// <summary>A body point (around the centre, before scaling) where it stands in the world.</summary>
        public PointF toworld(PointF p)
        {
            double x = p.X * m_sx, y = p.Y * m_sy;
            return new PointF((float)(m_center.X + x * Math.Cos(m_angle) - y * Math.Sin(m_angle)),
                (float)(m_center.Y + x * Math.Sin(m_angle) + y * Math.Cos(m_angle)));
        }

        public void Draw(Graphics g)
        {
            using (Pen pen = new Pen(Color.Black, 15f))
            {
                foreach (PointF[] line in m_lines)
                {
                    g.DrawLines(pen, line.Select(toworld).ToArray());
                }
            }
        }

        public BaseDraw clone()
        {
            BaseDraw copy = (BaseDraw)MemberwiseClone();
            copy.m_center = m_center.Clone();
            return copy;
        }

        /// <summary>Moves the symbol by newpt − oldpt and returns that offset.</summary>
        public PointH YYF_Move(PointH newpt, PointH oldpt)
        {
            PointH offset = new PointH(newpt.X - oldpt.X, newpt.Y - oldpt.Y);
            m_center = new PointH(m_center.X + offset.X, m_center.Y + offset.Y);
            return offset;
        }

        /// <summary>Sets the body to w by h around center.</summary>
        public PointH YYF_SetetBodyRect(float w, float h, PointH center)
        {
            m_sx = w / m_bodywidth;
            m_sy = h / m_bodyheight;
            m_center = center.Clone();
            return m_center;
        }
    }
}
