// Stand-in for the CAD host's scene (ScenseBase.Scene and its house, settings, click message and
// old-file data): not the maker's code, only the members that the window tool and the example
// call, written from their callers (see shared/HOST.md). The plan panel shows the world at a fixed
// scale and offset; mouse pixels are turned into world millimetres before an operator gets them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CYNENORWall;

namespace ScenseBase
{
    /// <summary>The properties that the property bar shows for the clicked object.</summary>
    public class ClickMessage
    {
        public string optype { get; set; }
        public string Y_OptName { get; set; }
        public string Y_N_Name { get; set; }
        public string Y_N_Pid3D { get; set; }
        public bool N_IsLock { get; set; }
        public float Y_N_Kuan { get; set; }
        public float Y_N_Sheng { get; set; }
        public float Y_N_Gao { get; set; }
        public float Y_N_X { get; set; }
        public float Y_N_Y { get; set; }
        public float Y_N_Z { get; set; }
        public float Y_N_XAng { get; set; }
        public float Y_N_YAng { get; set; }
        public float Y_N_ZAng { get; set; }
        public float Y_Length { get; set; }
        public float Y_Width { get; set; }
        public float Y_Heigth { get; set; }
        public float Y_Elev { get; set; }
        public float leftlength { get; set; }
        public float Rightlength { get; set; }
        public int MenKan { get; set; }
        public float MenKan_Len { get; set; }
        public int MenTao { get; set; }
        public float MenTao_Len { get; set; }
        public string Y_MenTao_Sect { get; set; }
    }

    /// <summary>A window record of an old-format plan.</summary>
    public class OldWindowDT
    {
        public PointF CenterPT;
        public string WindowName;
        public string ClassName;
        public float Width;
        public float Length;
        public float Height;
    }

    public class OldObjData
    {
        public List<OldWindowDT> Windows = new List<OldWindowDT>();
    }

    /// <summary>A name's default sizes: width, thickness (m_heigth), height (m_length), ground height.</summary>
    public class BuildStruoct
    {
        public float m_witdth;
        public float m_heigth;
        public float m_length;
        public float m_groundheigth;
    }

    /// <summary>The settings file product\systeminfo.xml.</summary>
    public class systeminfo
    {
        private readonly XmlDocument m_doc = new XmlDocument();

        public systeminfo(string path)
        {
            m_doc.Load(path);
        }

        public BuildStruoct getStructSize(string name)
        {
            BuildStruoct size = new BuildStruoct();
            foreach (XmlElement node in m_doc.DocumentElement.SelectNodes("struct"))
            {
                if (node.GetAttribute("name") == name)
                {
                    size.m_witdth = float.Parse(node.GetAttribute("width"), CultureInfo.InvariantCulture);
                    size.m_heigth = float.Parse(node.GetAttribute("thickness"), CultureInfo.InvariantCulture);
                    size.m_length = float.Parse(node.GetAttribute("height"), CultureInfo.InvariantCulture);
                    size.m_groundheigth = float.Parse(node.GetAttribute("groundheight"), CultureInfo.InvariantCulture);
                }
            }
            return size;
        }
    }

    public class House
    {
        public List<DrawObject> objects = new List<DrawObject>();

        public void addObject(DrawObject obj)
        {
            Wall wall = obj as Wall;
            if (wall != null)
            {
                foreach (Wall other in objects.OfType<Wall>())
                {
                    wall.join(other);
                }
            }
            objects.Add(obj);
        }

        public void delObject(DrawObject obj)
        {
            objects.Remove(obj);
        }

        /// <summary>The nearest object of that type within maxDistance, with the foot of p on it.</summary>
        public DrawObject GetNearObject(PointH p, ref PointH foot, float maxDistance, Object_Type type)
        {
            DrawObject nearest = null;
            foreach (DrawObject obj in objects.Where(o => o.gettype() == type))
            {
                PointH near = new PointH();
                float distance = obj.getNearverticalPoint(p, ref near);
                if (distance <= maxDistance)
                {
                    maxDistance = distance;
                    nearest = obj;
                    foot = near;
                }
            }
            return nearest;
        }

        public DrawObject FindCloneByFater(DrawObject original)
        {
            return objects.LastOrDefault(o => o.m_father == original);
        }

        /// <summary>Inside the floor: the polygon through the start points of the walls, in the order added.</summary>
        public bool New_TestPointInGround(PointF point)
        {
            List<PointH> floor = objects.OfType<Wall>().Select(w => w.getStartpoint()).ToList();
            bool inside = false;
            for (int i = 0, j = floor.Count - 1; i < floor.Count; j = i++)
            {
                if ((floor[i].Y > point.Y) != (floor[j].Y > point.Y)
                    && point.X < (floor[j].X - floor[i].X) * (point.Y - floor[i].Y) / (floor[j].Y - floor[i].Y) + floor[i].X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }

    public class Scene
    {
        public Panel m_drawpanel;
        public Hitinfo m_HItInfo_YYF;
        /// <summary>0: dimensions and typed distances on the centre line; 1: from the inner face's ends.</summary>
        public int m_WallDrawType = 0;
        public ClickMessage New_ClickMessage = new ClickMessage();
        public OldObjData YYF_OldObjData = new OldObjData();
        public List<PointF> HoldPoint;
        public PointH Hold_StartPT;
        public PointH Hold_EndPT;
        public List<DrawObject> m_tempobjects = new List<DrawObject>();
        public List<DrawObject> m_exceptionobjects = new List<DrawObject>();
        /// <summary>The property bar that New_ShowEleBar shows.</summary>
        public PropertyGrid m_elebar = new PropertyGrid();
        /// <summary>The selection box being dragged, drawn over the plan.</summary>
        public RectangleF m_selectrect = RectangleF.Empty;
        public float m_scale = 0.1f;
        public PointF m_origin = new PointF(60, 60);
        private readonly House m_house = new House();
        private readonly Dictionary<string, BaseOperate> m_operates = new Dictionary<string, BaseOperate>();
        private readonly Dictionary<string, BaseOperate> m_classoperates = new Dictionary<string, BaseOperate>();
        private BaseOperate m_curoperate;
        private Graphics m_g;
        private long m_lastid;
        private bool m_dropping;
        private systeminfo m_systeminfo;

        public Scene(Panel panel)
        {
            m_drawpanel = panel;
            panel.Paint += (s, e) => paint(e.Graphics);
            panel.MouseDown += (s, e) => mousedown(e.Button, e.Location);
            panel.MouseMove += (s, e) => mousemove(e.Location);
            panel.MouseUp += (s, e) => mouseup(e.Button, e.Location);
            m_curoperate = new Operator(this);
            m_operates[m_curoperate.m_name] = m_curoperate;
        }

        /// <summary>Creates the operators of a plug-in assembly and calls their InitUI once.</summary>
        public void loadoperates(Assembly plugin)
        {
            foreach (Type type in plugin.GetTypes().Where(t => t.IsSubclassOf(typeof(BaseOperate)) && !t.IsAbstract))
            {
                BaseOperate op = (BaseOperate)Activator.CreateInstance(type, this);
                m_operates[op.m_name] = op;
                DrawObject made = op.instanceobject();
                if (made != null)
                {
                    m_classoperates[made.ClassName] = op;
                }
                op.InitUI();
            }
        }

        public BaseOperate getoperate(string name)
        {
            BaseOperate op;
            return m_operates.TryGetValue(name ?? "", out op) ? op : null;
        }

        public BaseOperate getcuroperate()
        {
            return m_curoperate;
        }

        /// <summary>The operator whose instanceobject() makes the object's class.</summary>
        public BaseOperate getoperatefor(string classname)
        {
            BaseOperate op;
            return m_classoperates.TryGetValue(classname, out op) ? op : null;
        }

        public void setcuroperate(string name)
        {
            BaseOperate op = m_operates[name];
            if (op != m_curoperate)
            {
                m_curoperate.OnFinshOp();
                m_curoperate = op;
                op.OnBeginOp();
            }
        }

        public void ActCommand(string strcommand)
        {
            m_curoperate.ActCommand(strcommand);
        }

        public void finshEnd()
        {
            m_dropping = false;
            setcuroperate("Operator");
        }

        public House getcurhouse()
        {
            return m_house;
        }

        public void addObject(DrawObject obj, bool bAddSelect)
        {
            m_house.addObject(obj);
            if (bAddSelect)
            {
                clearselect();
                obj.setselect(true);
            }
        }

        public void clearselect()
        {
            m_house.objects.ForEach(o => o.setselect(false));
        }

        public DrawObject GetObjectByID(long id)
        {
            return m_house.objects.FirstOrDefault(o => o.getObjectID() == id);
        }

        public long newobjectid()
        {
            return ++m_lastid;
        }

        /// <summary>Keeps new IDs above one read from a file.</summary>
        public void reserveid(long id)
        {
            m_lastid = Math.Max(m_lastid, id);
        }

        /// <summary>The objects hit at p, topmost (last added) first, or null; with bAddSelect the first is selected.</summary>
        public Hitinfo isHit(PointH p, float w, bool bAddSelect)
        {
            Hitinfo first = null, last = null;
            for (int i = m_house.objects.Count - 1; i >= 0; i--)
            {
                Hitinfo hit = m_house.objects[i].isHit(p, w, false);
                if (hit == null || hit.m_hitstate == HIT_STATE.NONE_HIT)
                {
                    continue;
                }
                if (first == null)
                {
                    first = hit;
                }
                else
                {
                    last.m_next = hit;
                }
                last = hit;
            }
            if (bAddSelect)
            {
                clearselect();
                if (first != null)
                {
                    first.m_hitobject.setselect(true);
                }
            }
            return first;
        }

        public void ResetTempObject()
        {
            m_tempobjects.Clear();
        }

        public void AddTempObject(DrawObject obj)
        {
            if (!m_tempobjects.Contains(obj))
            {
                m_tempobjects.Add(obj);
            }
        }

        public string getAppPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        }

        public systeminfo getsysteminfo()
        {
            return m_systeminfo ?? (m_systeminfo = new systeminfo(getAppPath() + "\\product\\systeminfo.xml"));
        }

        public void New_ShowEleBar(PointH where)
        {
            m_elebar.SelectedObject = New_ClickMessage;
            m_elebar.Visible = true;
        }

        /// <summary>The bar's apply button: the operator named by optype takes the bar's values.</summary>
        public void New_UpEleBar()
        {
            BaseOperate op = getoperate(New_ClickMessage.optype);
            if (op != null)
            {
                op.New_UpObjValue(false);
                draw();
            }
        }

        /// <summary>The lock and unlock buttons.</summary>
        public void New_Lock(bool islock)
        {
            BaseOperate op = getoperate(New_ClickMessage.optype);
            if (op != null)
            {
                op.AddLock(islock);
                New_ClickMessage.N_IsLock = islock;
                draw();
            }
        }

        public void New_AddExceptionObject(DrawObject obj)
        {
            m_exceptionobjects.Add(obj);
        }

        /// <summary>The maker's texture server is not part of the stand-in: nothing is fetched.</summary>
        public void New_DownLoadNotFile_ForTieTu(string info)
        {
        }

        public PointH toWorld(Point px)
        {
            return new PointH((px.X - m_origin.X) / m_scale, (px.Y - m_origin.Y) / m_scale);
        }

        public Point toScreen(PointH p)
        {
            return new Point((int)Math.Round(p.X * m_scale + m_origin.X), (int)Math.Round(p.Y * m_scale + m_origin.Y));
        }

        /// <summary>A palette pick: the operator becomes current and gets the picked name.</summary>
        public void pickfrompalette(string opname, string name)
        {
            m_dropping = false;
            setcuroperate(opname);
            m_curoperate.mousemove(name, Point.Empty, MOUSE_TYPE.MOUSE_MOVE);
        }

        /// <summary>A part dropped from the catalog: the next left button-up places it.</summary>
        public void dropobject(string opname, string info)
        {
            setcuroperate(opname);
            m_dropping = true;
            m_curoperate.New_DropObject(info);
        }

        public void mousedown(MouseButtons button, Point px)
        {
            PointH p = toWorld(px);
            m_curoperate.mousedown(button == MouseButtons.Right ? MOUSE_TYPE.MOUSE_RIGHT_DOWN : MOUSE_TYPE.MOUSE_LEFT_DOWN, (int)Math.Round(p.X), (int)Math.Round(p.Y));
        }

        public void mousemove(Point px)
        {
            PointH p = toWorld(px);
            m_curoperate.mousemove(MOUSE_TYPE.MOUSE_MOVE, (int)Math.Round(p.X), (int)Math.Round(p.Y));
        }

        public void mouseup(MouseButtons button, Point px)
        {
            PointH p = toWorld(px);
            if (m_dropping && button == MouseButtons.Left)
            {
                m_dropping = false;
                m_curoperate.New_MouseUp_DropObj(new PointH((int)Math.Round(p.X), (int)Math.Round(p.Y)));
                return;
            }
            m_curoperate.mouseup(button == MouseButtons.Right ? MOUSE_TYPE.MOUSE_RIGHT_UP : MOUSE_TYPE.MOUSE_LEFT_UP, (int)Math.Round(p.X), (int)Math.Round(p.Y));
        }

        /// <summary>Delete goes to the current operator's New_DeleteObj, other keys to OnkeyDown.</summary>
        public void keydown(Keys key)
        {
            if (key == Keys.Delete)
            {
                m_curoperate.New_DeleteObj();
            }
            else
            {
                m_curoperate.OnkeyDown((int)key);
            }
        }

        public void draw()
        {
            m_drawpanel.Invalidate();
            m_elebar.Refresh();
        }

        /// <summary>The Graphics being painted, with the world transform.</summary>
        public Graphics getGraphics()
        {
            return m_g;
        }

        /// <summary>A new Graphics on the panel with the world transform; the caller disposes it.</summary>
        public Graphics getWinGraphics()
        {
            Graphics g = m_drawpanel.CreateGraphics();
            g.TranslateTransform(m_origin.X, m_origin.Y);
            g.ScaleTransform(m_scale, m_scale);
            return g;
        }

        private void paint(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TranslateTransform(m_origin.X, m_origin.Y);
            g.ScaleTransform(m_scale, m_scale);
            m_g = g;
            foreach (DrawObject obj in m_house.objects.Concat(m_tempobjects).ToList())
            {
                obj.draw();
            }
            using (Pen pen = new Pen(Color.OrangeRed, 15f))
            {
                if (HoldPoint != null)
                {
                    HoldPoint.ForEach(p => g.DrawRectangle(pen, p.X - 50, p.Y - 50, 100, 100));
                    g.DrawLine(pen, Hold_StartPT, Hold_EndPT);
                }
                if (!m_selectrect.IsEmpty)
                {
                    g.DrawRectangle(pen, m_selectrect.X, m_selectrect.Y, m_selectrect.Width, m_selectrect.Height);
                }
            }
            m_g = null;
        }

        /// <summary>The plan drawn through each object's DrawHouseImage into a PNG.</summary>
        public void savehouseimage(string path)
        {
            RectangleF bounds = m_house.objects.Select(o => o.getRect()).Aggregate(RectangleF.Union);
            bounds.Inflate(500, 500);
            using (Bitmap image = new Bitmap((int)(bounds.Width * m_scale), (int)(bounds.Height * m_scale)))
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                g.ScaleTransform(m_scale, m_scale);
                g.TranslateTransform(-bounds.X, -bounds.Y);
                m_house.objects.ForEach(o => o.DrawHouseImage(g));
                image.Save(path, ImageFormat.Png);
            }
        }

        /// <summary>Writes every object of the house through its savetoxml under one root.</summary>
        public void savefile(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("house"));
            m_house.objects.ForEach(o => doc.DocumentElement.AppendChild(o.savetoxml(doc)));
            doc.Save(path);
        }

        /// <summary>Reads a plan back: each object through the operator that makes its class, then "init".</summary>
        public void openfile(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            m_house.objects.Clear();
            ResetTempObject();
            foreach (XmlElement node in doc.DocumentElement.SelectNodes("object"))
            {
                string classname = node.GetAttribute("class");
                BaseOperate op = getoperatefor(classname);
                DrawObject obj = classname == "Wall" ? new Wall(this) : op == null ? null : op.instanceobject();
                if (obj != null && obj.loadfromxml(node))
                {
                    m_house.addObject(obj);
                }
            }
            m_house.objects.ToList().ForEach(o => o.ActCommand("init"));
            draw();
        }

        /// <summary>Reads old window records (centre x, centre y, name, class, width, length, height a line) and hands them to the operators.</summary>
        public void importoldfile(string path)
        {
            YYF_OldObjData.Windows = File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#"))
                .Select(l => l.Split(',').Select(f => f.Trim()).ToArray())
                .Select(f => new OldWindowDT
                {
                    CenterPT = new PointF(float.Parse(f[0], CultureInfo.InvariantCulture), float.Parse(f[1], CultureInfo.InvariantCulture)),
                    WindowName = f[2],
                    ClassName = f[3],
                    Width = float.Parse(f[4], CultureInfo.InvariantCulture),
                    Length = float.Parse(f[5], CultureInfo.InvariantCulture),
                    Height = float.Parse(f[6], CultureInfo.InvariantCulture),
                }).ToList();
            m_operates.Values.ToList().ForEach(op => op.ActCommand("ReadOldFile"));
            draw();
        }
    }
}
