// Stand-in for the CAD host's wall (CYNENORWall.Wall): not the maker's code, only the members
// that the window tool and the example call, written from their callers (see shared/HOST.md).
// Face 1 lies half the wall's width along n = (−d.Y, d.X) from the centre line, face 2 on the
// other side; where two walls meet, their faces are cut at each other (House.addObject).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Xml;
using CXML_XMLHelper;
using ScenseBase;

namespace CYNENORWall
{
    public class Wall : DrawObject
    {
        private PointH m_start = new PointH();
        private PointH m_end = new PointH();
        private PointH m_start1, m_end1, m_start2, m_end2;
        private string m_windowids = "";
        public float wallwidth = 240;
        /// <summary>1 for a real wall.</summary>
        public int DWType = 1;
        public float m_elev = 0;
        public WallType N_WallType = WallType.Normal;
        /// <summary>The openings (windows) in the wall.</summary>
        public List<DrawObject> m_windows = new List<DrawObject>();
        public PointH YYF_InStart;
        public PointH YYF_InEnd;

        public Wall(Scene sc)
            : base(sc, "墙")
        {
            ClassName = "Wall";
            settype(Object_Type.OBJTYPE_WALLINFO);
        }

        public Wall(Scene sc, PointH start, PointH end, float width)
            : this(sc)
        {
            m_start = start.Clone();
            m_end = end.Clone();
            wallwidth = width;
            float len = (float)CalTool.GetLineLength(start, end);
            float nx = -(end.Y - start.Y) / len * width / 2, ny = (end.X - start.X) / len * width / 2;
            m_start1 = new PointH(start.X + nx, start.Y + ny);
            m_end1 = new PointH(end.X + nx, end.Y + ny);
            m_start2 = new PointH(start.X - nx, start.Y - ny);
            m_end2 = new PointH(end.X - nx, end.Y - ny);
        }

        public PointH getStartpoint() { return m_start; }
        public PointH getEndpoint() { return m_end; }
        public PointH getstart1point() { return m_start1; }
        public PointH getend1point() { return m_end1; }
        public PointH getstart2point() { return m_start2; }
        public PointH getend2point() { return m_end2; }

        /// <summary>The wall's thickness.</summary>
        public float getwallweight()
        {
            return wallwidth;
        }

        private PointH[] allpoints()
        {
            return new[] { m_start, m_end, m_start1, m_end1, m_start2, m_end2 };
        }

        /// <summary>Cuts the faces of this wall and another one at each end where they meet.</summary>
        public void join(Wall other)
        {
            for (int mine = 0; mine < 2; mine++)
            {
                for (int theirs = 0; theirs < 2; theirs++)
                {
                    PointH p = mine == 0 ? m_start : m_end;
                    PointH q = theirs == 0 ? other.m_start : other.m_end;
                    if (CalTool.GetLineLength(p, q) > 1)
                    {
                        continue;
                    }
                    // An end meeting a start keeps face 1 on the same side; two starts or two ends
                    // meet face 1 with face 2.
                    bool same = mine != theirs;
                    cutface(m_start1, m_end1, mine, same ? other.m_start1 : other.m_start2, same ? other.m_end1 : other.m_end2, theirs);
                    cutface(m_start2, m_end2, mine, same ? other.m_start2 : other.m_start1, same ? other.m_end2 : other.m_end1, theirs);
                }
            }
        }

        private static void cutface(PointH s, PointH e, int mine, PointH os, PointH oe, int theirs)
        {
            PointH cross = CalTool.GetCrossPt(s, e, os, oe);
            if (cross == null)
            {
                return;
            }
            foreach (PointH p in new[] { mine == 0 ? s : e, theirs == 0 ? os : oe })
            {
                p.X = cross.X;
                p.Y = cross.Y;
            }
        }

        public void addWindow(DrawObject window)
        {
            if (!m_windows.Contains(window))
            {
                m_windows.Add(window);
            }
        }

        public void RemoveWindow(DrawObject window)
        {
            m_windows.Remove(window);
        }

        /// <summary>Orders the openings along the wall, from its start.</summary>
        public void DoorToPts()
        {
            m_windows = m_windows.Select(w => new { w, rect = w.getRect() })
                .OrderBy(o => o.rect.IsEmpty ? 0 : CalTool.GetLineLength(m_start, new PointH(o.rect.X + o.rect.Width / 2, o.rect.Y + o.rect.Height / 2)))
                .Select(o => o.w).ToList();
        }

        /// <summary>Sets YYF_InStart and YYF_InEnd to the ends of the shorter face.</summary>
        public void YYF_CalWallMinLength()
        {
            bool face1 = CalTool.GetLineLength(m_start1, m_end1) <= CalTool.GetLineLength(m_start2, m_end2);
            YYF_InStart = (face1 ? m_start1 : m_start2).Clone();
            YYF_InEnd = (face1 ? m_end1 : m_end2).Clone();
        }

        /// <summary>The start of the shorter face brought square onto the centre line.</summary>
        public PointH Get_YYFInStart()
        {
            YYF_CalWallMinLength();
            return CalTool.GetClosePt(m_start, m_end, YYF_InStart, true);
        }

        /// <summary>The end of the shorter face brought square onto the centre line.</summary>
        public PointH Get_YYFInEnd()
        {
            YYF_CalWallMinLength();
            return CalTool.GetClosePt(m_start, m_end, YYF_InEnd, true);
        }

        public override void draw()
        {
            DrawHouseImage(m_scene.getGraphics());
        }

        public override void DrawHouseImage(Graphics graph)
        {
            PointF[] band = { m_start1, m_end1, m_end2, m_start2 };
            using (Brush brush = new SolidBrush(Color.FromArgb(110, 110, 110)))
            {
                graph.FillPolygon(brush, band);
            }
            if (isSelected())
            {
                using (Pen pen = new Pen(Color.FromArgb(27, 122, 252), 40f))
                {
                    graph.DrawPolygon(pen, band);
                }
            }
        }

        public override Hitinfo isHit(PointH p, float w = 200, bool bAddSelect = true)
        {
            Hitinfo hit = new Hitinfo();
            PointH foot = new PointH();
            if (getNearverticalPoint(p, ref foot) <= wallwidth / 2)
            {
                hit.m_hitstate = HIT_STATE.LINE_HIT;
                hit.m_hitobject = this;
                hit.m_hitpoint = foot;
            }
            return hit;
        }

        public override float getNearverticalPoint(PointH inpoint, ref PointH nearPoint)
        {
            nearPoint = CalTool.GetClosePt(m_start, m_end, inpoint, false);
            return (float)CalTool.GetLineLength(nearPoint, inpoint);
        }

        public override bool onhitrect(RectangleF selectrec)
        {
            return selectrec.Contains(m_start) && selectrec.Contains(m_end);
        }

        public override RectangleF getRect()
        {
            return cal.check(new[] { m_start1, m_end1, m_start2, m_end2 });
        }

        public override void Move(PointH center, PointH p)
        {
            foreach (PointH pt in allpoints())
            {
                pt.X += p.X - center.X;
                pt.Y += p.Y - center.Y;
            }
        }

        public override void rotate(PointH center, float angle)
        {
            foreach (PointH pt in allpoints())
            {
                cal.Angle(center, angle, pt);
            }
        }

        public override void mirror(PointH center, Mirror_Type mirrortype = Mirror_Type.UpAndDown)
        {
            foreach (PointH pt in allpoints())
            {
                cal.mirror(center, pt, mirrortype);
            }
            // A mirror turns the wall's sides over: face 1 must stay along n.
            PointH s1 = m_start1, e1 = m_end1;
            m_start1 = m_start2;
            m_end1 = m_end2;
            m_start2 = s1;
            m_end2 = e1;
        }

        public override DrawObject clone()
        {
            Wall copy = new Wall(m_scene);
            CopyBase(copy);
            PointH[] pts = allpoints().Select(p => p.Clone()).ToArray();
            copy.m_start = pts[0];
            copy.m_end = pts[1];
            copy.m_start1 = pts[2];
            copy.m_end1 = pts[3];
            copy.m_start2 = pts[4];
            copy.m_end2 = pts[5];
            copy.wallwidth = wallwidth;
            copy.DWType = DWType;
            copy.m_elev = m_elev;
            copy.N_WallType = N_WallType;
            return copy;
        }

        public override XmlNode savetoxml(XmlDocument outdoc)
        {
            XmlElement objectnode = outdoc.CreateElement("object");
            SavetBaseXml(objectnode);
            XmlElement wallnode = outdoc.CreateElement("wall");
            objectnode.AppendChild(wallnode);
            string[] names = { "start", "end", "start1", "end1", "start2", "end2" };
            PointH[] pts = allpoints();
            for (int i = 0; i < names.Length; i++)
            {
                wallnode.SetAttribute(names[i], PointTool.getPoint(pts[i]));
            }
            wallnode.SetAttribute("width", wallwidth.ToString("R"));
            wallnode.SetAttribute("dwtype", DWType.ToString());
            wallnode.SetAttribute("elev", m_elev.ToString("R"));
            wallnode.SetAttribute("type", ((int)N_WallType).ToString());
            wallnode.SetAttribute("windows", string.Join(",", m_windows.Select(w => w.getObjectID())));
            return objectnode;
        }

        public override bool loadfromxml(XmlNode node)
        {
            LoadBaseXml((XmlElement)node);
            XmlElement wallnode = (XmlElement)node.SelectSingleNode("wall");
            if (wallnode == null)
            {
                return false;
            }
            m_start = PointTool.getPoint("start", wallnode);
            m_end = PointTool.getPoint("end", wallnode);
            m_start1 = PointTool.getPoint("start1", wallnode);
            m_end1 = PointTool.getPoint("end1", wallnode);
            m_start2 = PointTool.getPoint("start2", wallnode);
            m_end2 = PointTool.getPoint("end2", wallnode);
            wallwidth = float.Parse(wallnode.GetAttribute("width"));
            DWType = int.Parse(wallnode.GetAttribute("dwtype"));
            m_elev = float.Parse(wallnode.GetAttribute("elev"));
            N_WallType = (WallType)int.Parse(wallnode.GetAttribute("type"));
            m_windowids = wallnode.GetAttribute("windows");
            return true;
        }

        /// <summary>"init", after a plan is read: finds the wall's openings again by their IDs.</summary>
        public override void ActCommand(string strcommand)
        {
            if (strcommand == "init" && m_windowids != "")
            {
                m_windows = m_windowids.Split(',').Select(id => m_scene.GetObjectByID(long.Parse(id))).Where(w => w != null).ToList();
            }
        }
    }
}
