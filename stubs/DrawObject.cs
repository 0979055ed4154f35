// Stand-in for the CAD host's object and operator bases (ScenseBase.DrawObject, BaseOperate,
// Hitinfo and the enums): not the maker's code, only what the window tool calls and overrides,
// written from its callers (see shared/HOST.md).
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace ScenseBase
{
    public enum Object_Type
    {
        OBJTYPE_NONE,
        OBJTYPE_WALLINFO,
        OBJTYPE_WINDOW,
    }

    public enum HIT_STATE
    {
        NONE_HIT,
        SINGLE_POINT_HIT,
        LINE_HIT,
    }

    public enum MOUSE_TYPE
    {
        MOUSE_MOVE,
        MOUSE_LEFT_DOWN,
        MOUSE_LEFT_UP,
        MOUSE_RIGHT_DOWN,
        MOUSE_RIGHT_UP,
    }

    public enum Mirror_Type
    {
        UpAndDown,
        LeftAndRight,
    }

    public class Hitinfo
    {
        public HIT_STATE m_hitstate = HIT_STATE.NONE_HIT;
        public DrawObject m_hitobject;
        public PointH m_hitpoint;
        public Hitinfo m_next;
    }

    /// <summary>The `cal` helper of every object.</summary>
    public class Cal
    {
        /// <summary>The bounding rectangle of the points.</summary>
        public RectangleF check(PointH[] pts)
        {
            float minx = float.MaxValue, miny = float.MaxValue, maxx = float.MinValue, maxy = float.MinValue;
            foreach (PointH p in pts)
            {
                minx = Math.Min(minx, p.X);
                miny = Math.Min(miny, p.Y);
                maxx = Math.Max(maxx, p.X);
                maxy = Math.Max(maxy, p.Y);
            }
            return RectangleF.FromLTRB(minx, miny, maxx, maxy);
        }

        /// <summary>p moved by b − a, as a new point.</summary>
        public PointH CalVectorPoint(PointH a, PointH b, PointH p)
        {
            return new PointH(p.X + b.X - a.X, p.Y + b.Y - a.Y, p.Z);
        }

        /// <summary>Mirrors p in place: top to bottom about center's Y, or left to right about its X.</summary>
        public void mirror(PointH center, PointH p, Mirror_Type type)
        {
            if (type == Mirror_Type.UpAndDown)
            {
                p.Y = 2 * center.Y - p.Y;
            }
            else
            {
                p.X = 2 * center.X - p.X;
            }
        }

        /// <summary>Turns p in place about center, in screen coordinates.</summary>
        public void Angle(PointH center, float angle, PointH p)
        {
            double x = p.X - center.X, y = p.Y - center.Y;
            p.X = (float)(center.X + x * Math.Cos(angle) - y * Math.Sin(angle));
            p.Y = (float)(center.Y + x * Math.Sin(angle) + y * Math.Cos(angle));
        }
    }

    public class DrawObject
    {
        public Scene m_scene;
        public string m_name;
        public Graphics m_g;
        public Cal cal = new Cal();
        public string ClassName = "";
        public string N_Cx2dName = "";
        /// <summary>The object this one was copied from (CopyBase).</summary>
        public DrawObject m_father;
        private Object_Type m_type = Object_Type.OBJTYPE_NONE;
        private long m_id;
        private bool m_selected;
        private bool m_lock;

        public DrawObject(Scene sc, string name)
        {
            m_scene = sc;
            m_name = name;
            m_id = sc == null ? 0 : sc.newobjectid();
        }

        public void settype(Object_Type type)
        {
            m_type = type;
        }

        public Object_Type gettype()
        {
            return m_type;
        }

        public long getObjectID()
        {
            return m_id;
        }

        public void setname(string name)
        {
            m_name = name;
        }

        public bool isSelected()
        {
            return m_selected;
        }

        public void setselect(bool selected)
        {
            m_selected = selected;
        }

        public void SetLock(bool islock)
        {
            m_lock = islock;
        }

        public bool GetIsLock()
        {
            return m_lock;
        }

        /// <summary>Copies the base fields to the copy and records this object as its father.</summary>
        public void CopyBase(DrawObject copy)
        {
            copy.ClassName = ClassName;
            copy.N_Cx2dName = N_Cx2dName;
            copy.m_type = m_type;
            copy.m_lock = m_lock;
            copy.m_father = this;
        }

        public void LoadBaseXml(XmlElement node)
        {
            ClassName = node.GetAttribute("class");
            m_id = long.Parse(node.GetAttribute("id"));
            m_scene.reserveid(m_id);
            m_name = node.GetAttribute("name");
            m_lock = node.GetAttribute("lock") == "1";
        }

        public void SavetBaseXml(XmlElement node)
        {
            node.SetAttribute("class", ClassName);
            node.SetAttribute("id", m_id.ToString());
            node.SetAttribute("name", m_name);
            node.SetAttribute("lock", m_lock ? "1" : "0");
        }

        public virtual DrawObject clone() { return null; }
        public virtual void ActCommand(string strcommand) { }
        public virtual bool loadfromxml(XmlNode node) { return false; }
        public virtual XmlNode savetoxml(XmlDocument outdoc) { return null; }
        public virtual Hitinfo isHit(PointH p, float w = 200, bool bAddSelect = true) { return new Hitinfo(); }
        public virtual bool onhitrect(RectangleF selectrec) { return false; }
        /// <summary>The foot of inpoint on the object's centre line, and its distance.</summary>
        public virtual float getNearverticalPoint(PointH inpoint, ref PointH nearPoint) { return float.MaxValue; }
        public virtual void onProperty() { }
        public virtual void draw() { }
        public virtual void New_DrawSmallMap(Graphics smallgrap, PointH center) { }
        public virtual void DrawHouseImage(Graphics graph) { }
        public virtual RectangleF getRect() { return RectangleF.Empty; }
        public virtual void Move(PointH p) { }
        public virtual void Move(PointH center, PointH p) { }
        public virtual void rotate(float angle) { }
        public virtual void rotate(PointH center, float angle) { }
        public virtual void mirror(PointH center, Mirror_Type mirrortype = Mirror_Type.UpAndDown) { }
        public virtual void scale(float scalex, float scaley) { }
        public virtual void scale(float scale) { }
        public virtual void Delete() { }
    }

    /// <summary>The base of the operators that the host drives with mouse events and commands.</summary>
    public class BaseOperate
    {
        public Scene m_scene;
        public string m_name;

        public BaseOperate(Scene sc, string name)
        {
            m_scene = sc;
            m_name = name;
        }

        public virtual void InitUI() { }
        public virtual DrawObject instanceobject() { return null; }
        public virtual void OnBeginOp() { }
        public virtual void OnFinshOp() { }
        public virtual void ActCommand(string strcommand) { }
        public virtual void mousemove(object sender, Point e, MOUSE_TYPE tp) { }
        public virtual void mousemove(MOUSE_TYPE mousetype, int x, int y) { }
        public virtual void mousedown(MOUSE_TYPE mousetype, int x, int y) { }
        public virtual void mouseup(MOUSE_TYPE mousetype, int x, int y) { }
        public virtual void OnkeyDown(int e) { }
        public virtual void OnDragDrop(object sender, DragEventArgs e) { }
        public virtual void New_DeleteObj() { }
        public virtual void New_UpObjValue(bool isClose) { }
        public virtual void AddLock(bool isadd) { }
        public virtual void New_DropObject(string info) { }
        public virtual void New_MouseUp_DropObj(PointH downPT) { }
    }
}
