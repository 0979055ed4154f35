/*
 * Represents a window set into a wall of a scene. It keeps the window's plan geometry, a 2D symbol
 * loaded from a per-product XML file, and frame, sill and 3D data, and it reads and writes all of
 * this as one XML object element. Loading only stores the wall's ID as a string; the "init"
 * command later turns it into the wall, projects the center onto the wall axis to get the insert
 * point, and calls lineToWindow. The two-point Move, the centered rotate, clone, mirror and init
 * all end in lineToWindow, which rebuilds the two ends, the four hole corners and the four-point
 * pick outline from the wall axis, insert point and width. Hit testing, drawing and saving all
 * read those rebuilt points.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using ScenseBase;
using CXML_XMLHelper;
using CYNENORWall;
using System.IO;

namespace SymeVex
{
    public class WINDOW : DrawObject
    {
        /// <summary>
        /// Filled from the XML attribute pid3D. It names the symbol file
        /// product\dwg\&lt;name&gt;.xml that loadfromxml loads, and New_GetDetailValue shows it as
        /// the item name unless Info supplies a PartsName.
        /// </summary>
        private string m_objname = "";
        public string objCNname
        {
            get { return m_objname; }
            set { m_objname = value; }
        }

        /// <summary>
        /// Saved and loaded as its integer value under the attribute "type".
        /// </summary>
        WINDOW_TYPE m_windowType = WINDOW_TYPE.PUSH_WINDOW;
        public WINDOW_TYPE WindowType
        {
            get { return m_windowType; }
            set { m_windowType = value; }
        }
        /// <summary>
        /// Angle in radians, kept in step with the symbol by reading m_window.getAngle() after
        /// Move(p), rotate and setAngle. New_GetDetailValue shows it in degrees.
        /// </summary>
        private float m_windowAngle =0.0f;
        public float WindowAngle
        {
            get { return m_windowAngle; }
            set { m_windowAngle = value; }
        }

        #region 新增属性
        /// <summary>
        /// Extra attribute groups that XMLHelper reads and writes under the key base_object_window.
        /// clone copies each inner dictionary, so a copy can be edited on its own.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> N_OtherInfos = new Dictionary<string, Dictionary<string, string>>();
        #endregion

        /// <summary>
        /// Saved and loaded under the XML attribute name mirror.
        /// </summary>
        int m_movestate =0;
        public int WindowMove
        {
            get { return m_movestate; }
            set { m_movestate = value; }
        }

        
        public bool N_CalAngle = false;

        /// <summary>
        /// Raw comma-separated key=value text from the Info attribute, written back only when
        /// non-empty; N_Info_Message holds its parsed items.
        /// </summary>
        public string N_Info = "";
        public Dictionary<string, string> N_Info_Message = new Dictionary<string, string>();

        /// <summary>
        /// Set by New_LoadImg from a .png file.
        /// </summary>
        public Image N_Info_image = null;

        private Wall m_wall = null;   //表明所属墙体指针
        private float m_width = 0.0f;   //宽度
        private PointH m_center = new PointH(0, 0);    //中心正
        // 高度
        protected float m_elev = 800f;
        protected int m_pid3D = 26;
        /// <summary>
        /// Saved and loaded as the offset attribute; m_offsettype below is saved beside it as
        /// offsettype.
        /// </summary>
        protected int m_offset = 0;
        private float m_openangle = 1.5708f;
        private int m_offsettype = 1; // 0：按中点，1:按GUI不可见  窗偏移量
        /// <summary>
        /// Depth of the window across the wall. It is saved under the XML name length, is the
        /// target height of the symbol's body when loadfromxml scales it, and sets the depth of the
        /// pick outline in lineToWindow.
        /// </summary>
        private float m_thickness = 80;
        /// <summary>
        /// Vertical height of the window, saved and loaded as height.
        /// </summary>
        private float m_height = 1500;

        #region 新增属性
        /// <summary>
        /// Point on the wall axis where the window sits. init projects Center onto the axis to get
        /// it, and lineToWindow lays the two ends out on either side of it.
        /// </summary>
        public PointH insertPt
        {
            get { return m_insertpoint; }
            set { m_insertpoint = value; }
        }
        private PointH m_insertpoint = null;
        public float N_Xang = 0.0f;
        public float N_Yang = 0.0f;
        public float N_Zang = 0.0f;
        /// <summary>
        /// 1 means a frame is present; only then are the frame's width, ZsLine values and data3D
        /// read back.
        /// </summary>
        public int Frame_IsExists = 0;
        public float Frame_width = 10f;
        public string Frame_ZSline_Sect = "";
        public float Frame_ZSline_Height = 100f;
        public float Frame_ZSline_Depth = 10;
        public string Frame_data3d = "";
        /// <summary>
        /// 1 means a sill is present. Its height, Info and data3D are always written but are read
        /// back only when this is 1.
        /// </summary>
        public int Sill_IsExists = 1;
        public float Sill_height = 10f;
        public string Sill_data3d = "";
        /// <summary>
        /// On load this text is handed to the scene's New_DownLoadNotFile_ForTieTu as soon as it is
        /// read.
        /// </summary>
        public string Sill_Info = "";
        /// <summary>
        /// Text of the top-level data3D element; that element is optional on load.
        /// </summary>
        public string Data3D = "";

        #endregion

        /// <summary>
        /// Length of the opening along the wall; lineToWindow places each end half of it away from
        /// the insert point.
        /// </summary>
        public float Windowwidth
        {
            get { return m_width; }
            set { m_width = value; }
        }
        public float WindowHeight
        {
            get { return m_height; }
            set { m_height = value; }
        }

        public float WindowThickness
        {
            get { return m_thickness; }
            set { m_thickness = value; }
        }

        public float elev
        {
            get { return m_elev; }
            set { m_elev = value; }
        }
        string m_wallid = "";   // 用于装载时建立索引
        CYNENORBaseDWG.BaseDraw m_window = new CYNENORBaseDWG.BaseDraw(); //装入base窗对象


        /// <summary>
        /// 以中心点为插入点
        /// </summary>
        public PointH Center
        {
            get { return m_center; }
            set { m_center = value; }
        }


        /// <summary>
        /// Ends of the window on the wall axis, rebuilt by lineToWindow. They are the grip points
        /// that isHit tests and that draw paints when the window is selected.
        /// </summary>
        private PointH m_start = new PointH();
        private PointH m_end = new PointH();

        /// <summary>
        /// Hole corners. start1/end1 lie half a wall width to one side of m_start/m_end and
        /// start2/end2 the same distance to the other side; draw fills the quad they form and
        /// savetoxml writes them to the hole element.
        /// </summary>
        private PointH m_start1 = new PointH();
        private PointH m_start2 = new PointH();
        private PointH m_end1 = new PointH();
        private PointH m_end2 = new PointH();

        /// <summary>
        /// Four-point pick outline in ring order, used by isHit, getRect and savetoxml. loadfromxml
        /// and lineToWindow each fill exactly four entries.
        /// </summary>
        public PointF[] pts = new PointF[4];

        /// <summary>
        /// Sets the class name and object type. The geometry stays at its defaults until
        /// loadfromxml or the setters fill it and lineToWindow runs with a wall attached.
        /// </summary>
        public WINDOW(Scene sc, string name)
            : base(sc, name)
        {
            ClassName = "Window";
            settype(Object_Type.OBJTYPE_WINDOW);
        }

        /// <summary>
        /// Builds a copy attached to the copy of this window's wall, which the current house finds
        /// from the original wall through FindCloneByFater. That wall copy has to exist before this
        /// runs, since w goes straight to setWall and addWindow.
        /// </summary>
        public override DrawObject clone()
        {
            WINDOW newob = new WINDOW(m_scene, m_name);
            //父类克隆
            CopyBase(newob);
            // The symbol goes through its own clone call instead of being shared with the copy.
            newob.Window = Window.clone();


            Wall w = (Wall)m_scene.getcurhouse().FindCloneByFater(getWall());
            newob.setWall(w);

            newob.m_windowType = m_windowType;
            newob.m_windowAngle = m_windowAngle;

            newob.m_center = m_center.Clone();
            newob.m_insertpoint = m_insertpoint.Clone();
            newob.m_offset = m_offset;
            newob.m_offsettype = m_offsettype;
            newob.m_movestate = m_movestate;
            newob.m_width = m_width;
            newob.m_thickness = m_thickness;
            newob.m_height = m_height;
            newob.m_openangle = m_openangle;
            newob.m_elev = m_elev;
            newob.m_pid3D = m_pid3D;

            // pts is first shared and then replaced with a copy whenever it has entries, so the
            // clone's outline can be rebuilt without touching this one. PointF is a struct, so
            // copying the entries copies the points.
            newob.pts = this.pts;
            if (pts != null && pts.Count() > 0)
            {
                newob.pts = new PointF[pts.Count()];
                for (int i = 0; i < pts.Count(); i++)
                {
                    newob.pts[i] = this.pts[i];
                }
            }
            newob.m_wallid = this.m_wallid;
            newob.WindowThickness = this.WindowThickness;
            newob.objCNname = this.objCNname;
            newob.Frame_IsExists = this.Frame_IsExists;
            newob.Frame_width = this.Frame_width;
            newob.Frame_ZSline_Sect = this.Frame_ZSline_Sect;
            newob.Frame_ZSline_Height = this.Frame_ZSline_Height;
            newob.Frame_ZSline_Depth = this.Frame_ZSline_Depth;
            newob.Frame_data3d = this.Frame_data3d;
            newob.Sill_IsExists = this.Sill_IsExists;
            newob.Sill_height = this.Sill_height;
            newob.Sill_data3d = this.Sill_data3d;
            newob.Sill_Info = this.Sill_Info;
            newob.N_Info = this.N_Info;
            // The Info dictionary and each nested other-info dictionary are copied one level deep,
            // so edits to the clone stay on the clone.
            newob.N_Info_Message = new Dictionary<string, string>(this.N_Info_Message);
            newob.N_OtherInfos = this.N_OtherInfos.ToDictionary(o => o.Key, o => new Dictionary<string, string>(o.Value));
            newob.Data3D = this.Data3D;


            //关键步骤
            newob.lineToWindow();
            // After lineToWindow has rebuilt the ends, hole and outline against the new wall, the
            // copy is registered with that wall and the wall refreshes through DoorToPts.
            w.addWindow(newob);
            w.DoorToPts();
            return newob;
        }

        /// <summary>
        /// Only "init" does anything. It turns the wall ID kept by loadfromxml into a wall through
        /// GetObjectByID, so it works only once that wall can be found there. With no ID or no such
        /// object the window stays without a wall, and a non-numeric ID throws from long.Parse.
        /// </summary>
        public override void ActCommand(string strcommand)
        {
            if (strcommand == "init")
            {
                if (m_wallid == "") //no assigened wall id
                {
                    return;
                }
                long l = long.Parse(m_wallid);
                m_wall = (Wall)m_scene.GetObjectByID(l);
                PointH start = new PointH();
                PointH end = new PointH();
                if (m_wall == null)
                {
                    return;
                }
                // DWType 1 walls supply their axis directly. For other walls the axis runs from
                // the midpoint of the two start corners to the midpoint of the two end corners;
                // start corners (0,120) and (0,-120) give an axis start of (0,0).
                if (m_wall.DWType == 1)
                {
                    start = m_wall.getStartpoint();
                    end = m_wall.getEndpoint();
                }
                else
                {
                    start = new PointH((m_wall.getstart1point().X + m_wall.getstart2point().X) / 2f, (m_wall.getstart1point().Y + m_wall.getstart2point().Y) / 2f);
                    end = new PointH((m_wall.getend1point().X + m_wall.getend2point().X) / 2f, (m_wall.getend1point().Y + m_wall.getend2point().Y) / 2f);
                }
                
                m_insertpoint = CalTool.GetClosePt(start, end, m_center);
                lineToWindow();
            }
        }

        //读内部置参数
        public override bool loadfromxml(XmlNode Module)
        {
            try
            {
                LoadBaseXml((XmlElement)Module);  // load实体
                XmlElement windownode = (XmlElement)Module.SelectSingleNode("window");

                #region N_Other
                Dictionary<string, string> Dic_N_Other = XMLHelper.New_GetOtherData(windownode);
                XMLHelper.New_GetOtherDatas(this.N_OtherInfos, "base_object_window", Dic_N_Other);
                #endregion

                // These attributes are required. GetAttribute returns an empty string for a
                // missing attribute, and int.Parse or float.Parse then throws, which lands in the
                // catch.
                m_windowType = (WINDOW_TYPE)int.Parse(windownode.GetAttribute("type")); // 
                m_offset = int.Parse(windownode.GetAttribute("offset"));
                m_offsettype = int.Parse(windownode.GetAttribute("offsettype"));
                m_windowAngle = float.Parse(windownode.GetAttribute("angle"));
                m_movestate = int.Parse(windownode.GetAttribute("mirror"));
                m_center = PointTool.getPoint("position", windownode);
                // savetoxml writes the elevation as the Z of position. A Z of exactly 0 falls back
                // to the elev attribute, which savetoxml writes with the same value.
                if (m_center.Z != 0)
                {
                    m_elev = m_center.Z;
                }
                else
                {
                    m_elev = float.Parse(windownode.GetAttribute("elev"));
                }

                #region N_Info
                string New_Info = windownode.GetAttribute("Info");
                if (New_Info != "")
                {
                    N_Info = New_Info;
                    New_ReadInfo(New_Info);
                }
                #endregion

                m_width = float.Parse(windownode.GetAttribute("width"));
                // The XML attribute length holds the thickness, matching what savetoxml writes.
                m_thickness = float.Parse(windownode.GetAttribute("length"));
                m_height = float.Parse(windownode.GetAttribute("height"));
                m_openangle = float.Parse(windownode.GetAttribute("openangle"));
                objCNname = windownode.GetAttribute("pid3D");
                // The wall ID is only stored here; ActCommand("init") resolves it into a wall
                // later.
                if (windownode.GetAttribute("assowallID") != "")   // 暂存墙号
                {
                    m_wallid = windownode.GetAttribute("assowallID");
                }

                XmlElement hole = (XmlElement)Module.SelectSingleNode("hole");
                // The hole points read here are rebuilt by lineToWindow whenever it runs with a
                // wall attached.
                m_insertpoint = PointTool.getPoint("center", hole);
                m_start1 = PointTool.getPoint("start1", hole);
                m_end1 = PointTool.getPoint("end1", hole);
                m_start2 = PointTool.getPoint("start2", hole);
                m_end2 = PointTool.getPoint("end2", hole);


                XmlElement object2dSelf = (XmlElement)Module.SelectSingleNode("object2dSelf");
                XmlNodeList windowptnodes = object2dSelf.SelectNodes("windowpt");
                // The first four windowpt nodes are read by index into the four outline slots.
                pts[0] = PointTool.getPoint("pos", (XmlElement)windowptnodes[0]);
                pts[1] = PointTool.getPoint("pos", (XmlElement)windowptnodes[1]);
                pts[2] = PointTool.getPoint("pos", (XmlElement)windowptnodes[2]);
                pts[3] = PointTool.getPoint("pos", (XmlElement)windowptnodes[3]);

                #region 门套
                XmlElement xmlDoorMenTao = (XmlElement)Module.SelectSingleNode("frame");
                // A missing frame element makes this line throw, and the load then fails. The same
                // holds for the sill below, unlike the optional top-level data3D.
                Frame_IsExists = int.Parse(xmlDoorMenTao.GetAttribute("Exists"));
                if (Frame_IsExists == 1)
                {
                    XMLHelper.New_GetXmlAttract<float>(xmlDoorMenTao, "width", ref Frame_width);
                    XmlElement xmlDoorMenTao_ZsLine = (XmlElement)xmlDoorMenTao.SelectSingleNode("ZsLine");
                    XMLHelper.New_GetXmlAttract<float>(xmlDoorMenTao_ZsLine, "height", ref Frame_ZSline_Height);
                    XMLHelper.New_GetXmlAttract<float>(xmlDoorMenTao_ZsLine, "depth", ref Frame_ZSline_Depth);
                    XMLHelper.New_GetXmlAttract<string>(xmlDoorMenTao_ZsLine, "Sect", ref Frame_ZSline_Sect);

                    XmlElement xmlDoorMenTao_data = (XmlElement)xmlDoorMenTao.SelectSingleNode("data3D");
                    Frame_data3d = xmlDoorMenTao_data.InnerText;
                }
                #endregion

                #region 门槛
                XmlElement xmlDoorMenKan = (XmlElement)Module.SelectSingleNode("sill");
                Sill_IsExists = int.Parse(xmlDoorMenKan.GetAttribute("Exists"));
                if (Sill_IsExists == 1)
                {
                    XMLHelper.New_GetXmlAttract<float>(xmlDoorMenKan, "height", ref Sill_height);
                    XmlElement xmlDoorMenKan_data = (XmlElement)xmlDoorMenKan.SelectSingleNode("data3D");
                    Sill_data3d = xmlDoorMenKan_data.InnerText;
                    XMLHelper.New_GetXmlAttract<string>(xmlDoorMenKan, "Info", ref Sill_Info);
                    m_scene.New_DownLoadNotFile_ForTieTu(Sill_Info);
                }
                #endregion


                // The symbol path is the application path, then product\dwg\, then the pid3D name
                // read above, so objCNname has to be set before this line.
                String path = m_scene.getAppPath() + "\\product\\dwg\\" + objCNname + ".xml";
                Window.LoadXML(path);
                // Scales the symbol so its body rectangle matches the window's width and
                // thickness; a body 1000 by 100 with width 1500 and thickness 80 gives factors 1.5
                // and 0.8. After that the symbol is rotated, then moved, and Move re-reads the
                // angle from the symbol.
                scale(m_width / Window.BodyRect.Width, m_thickness / Window.BodyRect.Height);
                rotate(m_windowAngle);
                Move(m_center.Clone());

                XmlElement data3D = (XmlElement)Module.SelectSingleNode("data3D");
                if (data3D != null)
                {
                    Data3D = data3D.InnerText;
                }
                return true;
            }
            catch (Exception)
            {

                return false;
            }

        }//read

        //写入置参数
        public override XmlNode savetoxml(XmlDocument outdoc)
        {
            XmlElement objectnode = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "object", "");
            SavetBaseXml(objectnode);

            XmlElement windownode = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "window", "");
            #region N_Other
            XMLHelper.New_SetOtherData(windownode, "base_object_window", this.N_OtherInfos);
            #endregion

            objectnode.AppendChild(windownode);

            windownode.SetAttribute("type", ((int)m_windowType).ToString());
            windownode.SetAttribute("offset", m_offset.ToString());
            windownode.SetAttribute("offsettype", m_offsettype.ToString());
            windownode.SetAttribute("angle", m_windowAngle.ToString());
            windownode.SetAttribute("mirror", m_movestate.ToString());
            // Center is cloned before its Z is set to the elevation, so m_center itself keeps its
            // own Z.
            PointH pt = m_center.Clone();
            pt.Z = m_elev;
            windownode.SetAttribute("position", PointTool.getPoint(pt));

            #region N_Info
            if (N_Info != "")
            {
                windownode.SetAttribute("Info", N_Info);
            }
            #endregion

            windownode.SetAttribute("width", m_width.ToString());
            windownode.SetAttribute("length", m_thickness.ToString());

            windownode.SetAttribute("height", m_height.ToString());
            windownode.SetAttribute("openangle", m_openangle.ToString());

            windownode.SetAttribute("elev", m_elev.ToString());
            windownode.SetAttribute("pid3D", objCNname);
            // assowallID and wallid are written only when a wall is attached. A window saved
            // without one loads with no wall ID, and init then leaves it without a wall.
            if (m_wall != null)
                windownode.SetAttribute("assowallID", m_wall.getObjectID().ToString());


            XmlElement holenode = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "hole", "");
            objectnode.AppendChild(holenode);
            if (m_insertpoint != null)
                holenode.SetAttribute("center", PointTool.getPoint(m_insertpoint));
            holenode.SetAttribute("start1", PointTool.getPoint(m_start1));
            holenode.SetAttribute("end1", PointTool.getPoint(m_end1));
            holenode.SetAttribute("start2", PointTool.getPoint(m_start2));
            holenode.SetAttribute("end2", PointTool.getPoint(m_end2));

            XmlElement directnode = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "direct", "");
            objectnode.AppendChild(directnode);
            directnode.SetAttribute("permit", "1");
            directnode.InnerText = "1";

            XmlElement depthnode = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "depth", "");
            objectnode.AppendChild(depthnode);
            depthnode.SetAttribute("type", "0");
            depthnode.InnerText = "100";

            XmlElement topnode = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "top", "");
            objectnode.AppendChild(topnode);
            topnode.SetAttribute("type", "1");
            topnode.SetAttribute("height", "500");
            topnode.SetAttribute("location", "0");

            XmlElement object2dSelfnode = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "object2dSelf", "");
            objectnode.AppendChild(object2dSelfnode);

            XmlElement wallid = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "wallid", "");
            object2dSelfnode.AppendChild(wallid);
            if (m_wall != null)
                wallid.SetAttribute("wallid", m_wall.getObjectID().ToString());

            // One windowpt per outline entry is written, without Z.
            foreach (PointF ptf in pts)
            {
                XmlElement ptnode = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "windowpt", "");
                object2dSelfnode.AppendChild(ptnode);
                ptnode.SetAttribute("pos", PointTool.getPoint(new PointH(ptf.X, ptf.Y)));
            }

            #region 门套
            XmlElement xmlDoorMenTao = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "frame", "");
            objectnode.AppendChild(xmlDoorMenTao);
            xmlDoorMenTao.SetAttribute("Exists", this.Frame_IsExists.ToString());
            // The frame's width, ZsLine and data3D are written only when a frame is present,
            // matching what load reads.
            if (Frame_IsExists == 1)
            {
                xmlDoorMenTao.SetAttribute("width", this.Frame_width.ToString());
                XmlElement xmlDoorMenTao_ZsLine = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "ZsLine", "");
                xmlDoorMenTao.AppendChild(xmlDoorMenTao_ZsLine);
                xmlDoorMenTao_ZsLine.SetAttribute("Exists", "1");
                xmlDoorMenTao_ZsLine.SetAttribute("Sect", Frame_ZSline_Sect);
                xmlDoorMenTao_ZsLine.SetAttribute("height", Frame_ZSline_Height.ToString());
                xmlDoorMenTao_ZsLine.SetAttribute("depth", Frame_ZSline_Depth.ToString());

                XmlElement xmlDoorMenTao_data = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "data3D", "");
                xmlDoorMenTao.AppendChild(xmlDoorMenTao_data);
                xmlDoorMenTao_data.InnerText = Frame_data3d;
            }
            #endregion

            #region 门槛
            XmlElement xmlDoorMenKan = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "sill", "");
            objectnode.AppendChild(xmlDoorMenKan);
            // The sill's attributes and data3D are written whatever Exists says; load skips them
            // unless Exists is 1.
            xmlDoorMenKan.SetAttribute("Exists", this.Sill_IsExists.ToString());
            xmlDoorMenKan.SetAttribute("Info", this.Sill_Info);
            xmlDoorMenKan.SetAttribute("height", this.Sill_height.ToString());


            XmlElement xmlDoorMenKan_data = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "data3D", "");
            xmlDoorMenKan.AppendChild(xmlDoorMenKan_data);
            xmlDoorMenKan_data.InnerText = this.Sill_data3d;
            #endregion

            #region Data3D
            XmlElement xmlDoorData3D = (XmlElement)outdoc.CreateNode(XmlNodeType.Element, "data3D", "");
            xmlDoorData3D.InnerText = this.Data3D;
            objectnode.AppendChild(xmlDoorData3D);
            #endregion

            return objectnode;
        }

        #region 新加
        /// <summary>
        /// Reads the key=value items of an Info string into N_Info_Message.
        /// </summary>
        public void New_ReadInfo(string info)
        {
            // Items are split on commas and then on '='. An item without '=' stops the loop, so
            // "a=1,x,b=2" yields only a=1. Text after a second '=' is dropped, so "k=1=2" stores
            // 1, and a key that is already present keeps its first value.
            foreach (string str in info.Split(','))
            {
                string[] New_Strs = str.Split('=');
                if (New_Strs.Length <= 1) break;
                if (!this.N_Info_Message.Keys.Contains(New_Strs[0]))
                {
                    this.N_Info_Message.Add(New_Strs[0], New_Strs[1]);
                }
            }
        }

        /// <summary>
        /// Copies the window's values into the scene's click-message record and shows the element
        /// bar at the corner of the outline's rectangle. It needs a wall, because the gaps to the
        /// wall ends are measured from it.
        /// </summary>
        internal void New_GetDetailValue()
        {
            m_scene.New_ClickMessage.Y_N_Name = this.objCNname;
            m_scene.New_ClickMessage.N_IsLock = this.GetIsLock();
            RectangleF rect = this.getRect();
            m_scene.New_ShowEleBar(new PointH(rect.X, rect.Y));
            m_scene.New_ClickMessage.Y_N_Pid3D = this.getObjectID().ToString();
            m_scene.New_ClickMessage.Y_N_Kuan = m_width;
            m_scene.New_ClickMessage.Y_N_Sheng = m_thickness;
            m_scene.New_ClickMessage.Y_N_Gao = m_height;
            m_scene.New_ClickMessage.Y_N_X = m_center.X;
            m_scene.New_ClickMessage.Y_N_Y = m_center.Y;
            m_scene.New_ClickMessage.Y_N_Z = this.m_elev;
            m_scene.New_ClickMessage.Y_N_XAng = 0;
            m_scene.New_ClickMessage.Y_N_YAng = 0;
            // Converts radians to degrees; 1.5708 gives about 90.
            m_scene.New_ClickMessage.Y_N_ZAng = System.Convert.ToSingle(this.m_windowAngle / Math.PI * 180);

            #region N_Other
            // PartsName and PartsNumber from Info, when present, replace the name and the object
            // ID set above.
            if (this.N_Info != "")
            {
                if (this.N_Info_Message.Keys.Contains("PartsName"))
                {
                    m_scene.New_ClickMessage.Y_N_Name = this.N_Info_Message["PartsName"];
                }
                if (this.N_Info_Message.Keys.Contains("PartsNumber"))
                {
                    m_scene.New_ClickMessage.Y_N_Pid3D = this.N_Info_Message["PartsNumber"];
                }
            }
            #endregion

            m_scene.New_ClickMessage.Y_Length = this.Windowwidth;
            m_scene.New_ClickMessage.Y_Width = this.WindowThickness;
            m_scene.New_ClickMessage.Y_Heigth = this.WindowHeight;
            // Gap from each end of the wall to the near edge of the window. With wall start (0,0),
            // insert point (1000,0) and width 900, the gap is 1000 − 450 = 550. The wall's own
            // start and end points are used whatever its DWType is.
            m_scene.New_ClickMessage.leftlength = (float)CalTool.GetLineLength(this.getWall().getStartpoint().Clone(), this.insertPt.Clone()) - this.Windowwidth / 2f;
            m_scene.New_ClickMessage.Rightlength = (float)CalTool.GetLineLength(this.getWall().getEndpoint().Clone(), this.insertPt.Clone()) - this.Windowwidth / 2f;
            m_scene.New_ClickMessage.Y_Elev = this.elev;
            m_scene.New_ClickMessage.Y_MenTao_Sect = this.Frame_ZSline_Sect;
            m_scene.New_ClickMessage.MenKan_Len = this.Sill_height;
            m_scene.New_ClickMessage.MenKan = this.Sill_IsExists;
            m_scene.New_ClickMessage.MenTao = this.Frame_IsExists;
            m_scene.New_ClickMessage.MenTao_Len = this.Frame_ZSline_Depth;
            m_scene.New_ClickMessage.Y_OptName = "窗户";
        }
        #endregion

        /// <summary>
        /// Grips are checked first. A point within 120 of m_start, or failing that within 120 of
        /// m_end, gives a single-point hit at that end and is recorded on the scene, and m_start
        /// wins when both are in range. Otherwise a point inside the four-point outline gives a
        /// line hit, and any other point returns the fresh Hitinfo as it was created. The 120
        /// matches the radius of the grip discs that draw paints.
        /// </summary>
        public override Hitinfo isHit(PointH p, float w = 200, bool bAddSelect = true)
        {
            Hitinfo hit = new Hitinfo();
            double lengths = CalTool.GetLineLength(p, m_start);
            if (lengths <= 120)
            {
                hit.m_hitstate = HIT_STATE.SINGLE_POINT_HIT;
                hit.m_hitobject = this;
                hit.m_hitpoint = m_start;
                m_scene.m_HItInfo_YYF = hit;
                return hit;
            }
            double lengthe = CalTool.GetLineLength(p, m_end);

            if (lengthe <= 120)
            {
                hit.m_hitstate = HIT_STATE.SINGLE_POINT_HIT;
                hit.m_hitobject = this;
                hit.m_hitpoint = m_end;
                m_scene.m_HItInfo_YYF = hit;
                return hit;
            }

            GraphicsPath ph = new System.Drawing.Drawing2D.GraphicsPath();
            // The four outline points form the quad, and the region closes it back to the first
            // point.
            ph.AddLines(pts);
            Region rgn = new Region(ph);
            if (rgn.IsVisible(p))
            {
                hit.m_hitstate = HIT_STATE.LINE_HIT;
                hit.m_hitobject = this;
            }
            rgn.Dispose();
            ph.Dispose();
            return hit;
        }

        public override bool onhitrect(RectangleF selectrec)
        {

            // A rectangle region, not one built from a path: Mono's GDI+ turns a path region into a
            // bitmap and aborts the program for a box larger than about 1.4 m a side.
            Region rgn = new Region(selectrec);
            bool yOnHit = false;
            // The window counts as box-selected when its center lies inside the selection
            // rectangle.
            if (rgn.IsVisible(m_center))
            {
                yOnHit = true;
            }
            rgn.Dispose();
            return yOnHit;

        }
        //得到窗中线与inpoint垂直的点
        public override float getNearverticalPoint(PointH inpoint, ref PointH nearPoint)
        {
            return 0f;
        }
        public override void onProperty()
        {
            WindowPropertyForm dlg = new WindowPropertyForm();
            dlg.setwindow(this, m_scene);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
            }
        }

        public PointF[] WindowFourPts
        {
            get { return pts; }
        }

        /// <summary>
        /// Only sets the reference; it neither adds the window to the wall nor rebuilds the
        /// geometry. clone follows it with lineToWindow and addWindow.
        /// </summary>
        public void setWall(Wall w)
        {
            m_wall = w;
        }

        public Wall getWall()
        {
            return m_wall;
        }

        /// <summary>
        /// Draws on the scene's window Graphics and disposes it afterwards. draw() takes
        /// getGraphics instead and does not dispose it. Both go through inDraw, which draws on
        /// whatever m_g holds.
        /// </summary>
        public void DrawWin()
        {
            m_g = m_scene.getWinGraphics();

            inDraw();
            m_g.Dispose();
        }

        public override void draw()
        {
            m_g = m_scene.getGraphics();
            inDraw();
        }

        public override void New_DrawSmallMap(Graphics smallgrap, PointH center)
        {

        }

        /// <summary>
        /// Fills the hole quad in ring order end1, end2, start2, start1, light blue on
        /// AboveDoorHole walls and white otherwise, and then draws the symbol over it.
        /// </summary>
        public void draw(Graphics g)
        {
            List<PointF> pp = new List<PointF>();
            pp.Add(getend1point());
            pp.Add(getend2point());
            pp.Add(getstart2point());
            pp.Add(getstart1point());
            GraphicsPath gp = new GraphicsPath();
            gp.AddLines(pp.ToArray());

            if (this.getWall() != null && this.getWall().N_WallType == CXML_XMLHelper.WallType.AboveDoorHole)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(191, 239, 255)))
                {
                    g.FillPath(brush, gp);
                }
            }
            else
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, 255, 255)))
                {
                    g.FillPath(brush, gp);
                }
            }
            gp.Dispose();
            m_window.Draw(g);

            // A pen 120 wide stroked along a circle of diameter 120 paints a solid disc of radius
            // 120 around each end, the same reach that isHit uses.
            if (this.isSelected())
            {
                //实心
                using (System.Drawing.Pen grip = new System.Drawing.Pen(Color.FromArgb(27, 122, 252), 120f))
                {
                    g.DrawEllipse(grip, m_start.X - 60f, m_start.Y - 60f, 120f, 120f);
                    g.DrawEllipse(grip, m_end.X - 60f, m_end.Y - 60f, 120f, 120f);
                }

                // An arrow 300 long from Center at WindowAngle − π/2, a quarter turn from the
                // window's angle, shows the window's orientation.
                PointH p = CalTool.New_CalPoint_ByAngAndLenth(this.Center, 300.0f,Convert.ToSingle(this.WindowAngle-Math.PI/2));
                System.Drawing.Pen New_Pen = new System.Drawing.Pen(Color.FromArgb(27, 122, 252), 100f);
                New_Pen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                g.DrawLine(New_Pen, this.Center,p);
                New_Pen.Dispose();

            }
        }

        /// <summary>
        /// Draws the same picture as draw onto the Graphics passed in.
        /// </summary>
        public override void DrawHouseImage(Graphics graph)
        {
            this.draw(graph);
        }

        private void inDraw()
        {
            draw(m_g);
        }

        /// <summary>
        /// get四个点的矩形坐标
        /// </summary>
        /// <returns></returns>
        public override RectangleF getRect()
        {
            // Copies the outline into PointH values and lets cal.check produce the rectangle.
            // New_GetDetailValue places the element bar at its X,Y.
            PointH[] pts1 = new PointH[pts.Length];
            for (int i = 0; i < pts.Length; i++)
            {
                pts1[i] = new PointH(pts[i].X, pts[i].Y);
            }

            return cal.check(pts1);
        }

        /// <summary>
        /// Moves the symbol to p, keeps a copy of p as Center and re-reads the angle from the
        /// symbol. The insert point, ends and hole keep their old values until lineToWindow next
        /// runs.
        /// </summary>
        public override void Move(PointH p)
        {
            m_window.move(p);
            m_center = p.Clone();
            m_windowAngle = m_window.getAngle();
        }

        /// <summary>
        /// Shifts Center by the drag vector p − center, so a drag from (0,0) to (100,50) moves
        /// Center from (1000,0) to (1100,50), and then moves the symbol there. It passes the insert
        /// point and both ends through cal.CalVectorPoint, and lineToWindow then rebuilds the ends
        /// from the insert point whenever a wall is set.
        /// </summary>
        public override void Move(PointH center, PointH p)
        {
            PointH offsetv = new PointH(p.X - center.X, p.Y - center.Y);
            m_center = new PointH(m_center.X + offsetv.X, m_center.Y + offsetv.Y);
            m_window.move(m_center);

            m_insertpoint = cal.CalVectorPoint(center, p, m_insertpoint);
            m_start = cal.CalVectorPoint(center, p, m_start);
            m_end = cal.CalVectorPoint(center, p, m_end);
            lineToWindow();
        }


        /// <summary>
        /// Turns only the symbol and re-reads its angle; the insert point and hole are not rebuilt.
        /// </summary>
        public override void rotate(float angle)
        {
            m_window.angle(angle);
            m_windowAngle = m_window.getAngle();
        }

        /// <summary>
        /// JinXiagMove uses this to set the symbol's angle; WindowAngle follows the symbol.
        /// </summary>
        public void setAngle(float angle)
        {
            m_window.setAngle(angle);
            m_windowAngle = m_window.getAngle();
        }


        /// <summary>
        /// Each point is replaced by its own copy before cal.mirror changes it, so a PointH
        /// instance that another object also holds is left alone. JinXiagMove then re-orients the
        /// window and re-seats it at the mirrored center.
        /// </summary>
        public override void mirror(PointH center, Mirror_Type mirrortype = Mirror_Type.UpAndDown)
        {
            m_insertpoint = m_insertpoint.Clone();
            cal.mirror(center, m_insertpoint, mirrortype);

            m_center = m_center.Clone();
            cal.mirror(center, m_center, mirrortype);
            m_start = m_start.Clone();
            cal.mirror(center, m_start, mirrortype);
            m_end = m_end.Clone();
            cal.mirror(center, m_end, mirrortype);
            JinXiagMove(m_center);
        }

        /// <summary>
        /// 窗户松
        /// </summary>
        public void JinXiagMove(PointH cur)
        {
            // Orients the window by its wall and by the wall face that cur is nearer to, moves the
            // symbol to cur and rebuilds the hole. It needs a wall.
            Wall l_wall = this.m_wall;
            PointH l_start = new PointH(), l_end = new PointH();
            if (l_wall.DWType == 1)
            {
                l_start = l_wall.getStartpoint().Clone();
                l_end = l_wall.getEndpoint().Clone();
            }
            else
            {
                l_start = new PointH((l_wall.getstart1point().X + l_wall.getstart2point().X) / 2, (l_wall.getstart1point().Y + l_wall.getstart2point().Y) / 2);
                l_end = new PointH((l_wall.getend1point().X + l_wall.getend2point().X) / 2, (l_wall.getend1point().Y + l_wall.getend2point().Y) / 2);
            }

            float l_angle = CalTool.GetLineAngle(l_start, l_end);

            int l_M_flag = 0;

            // Side 1 is the line start1–end1 and side 2 the line start2–end2. If cur is nearer
            // side 1 the angle is π − a, otherwise 2π − a, where a is the axis angle. For a = 0
            // that is π or 2π, half a turn apart, so the symbol flips with the side; equal
            // distances count as side 2.
            if (CalTool.GetLengthPtToLine(l_wall.getstart1point(), l_wall.getend1point(), cur) < CalTool.GetLengthPtToLine(l_wall.getstart2point(), l_wall.getend2point(), cur))
            {
                l_M_flag = 1;
            }
            else
            {
                l_M_flag = 0;
            }

            if (l_M_flag == 0)
            {
                this.setAngle((float)(2 * Math.PI) - l_angle);
            }
            else
            {
                this.setAngle((float)Math.PI - l_angle);
            }

            // Only the symbol moves here and m_center is left unchanged, so the caller sets Center
            // first, as mirror does.
            this.m_window.move(cur);
            lineToWindow();
            l_wall.DoorToPts();
        }


        public override void rotate(PointH center, float angle)
        {

            // Turns the symbol and each stored point in place about center, then rebuilds the
            // geometry from the turned insert point.
            m_window.angle(center, angle);
            m_windowAngle = m_window.getAngle();

            cal.Angle(center, angle, m_center);
            cal.Angle(center, angle, m_insertpoint);
            cal.Angle(center, angle, m_start);
            cal.Angle(center, angle, m_end);

            //操作门区用的四点坐标
            if (pts != null)
            {
                // The pick outline turns with the window; lineToWindow below then rebuilds it and
                // the hole around the turned insert point.
                for (int i = 0; i < pts.Count(); i++)
                {
                    PointF ptf = pts[i];
                    PointH ph = new PointH(ptf.X, ptf.Y);
                    cal.Angle(center, angle, ph);
                    pts[i].X = ph.X;
                    pts[i].Y = ph.Y;
                }
            }
            lineToWindow();
        }

        public void lineToWindow()
        {
            // Does nothing without a wall. It also stops before changing anything when the insert
            // point lies within 0.001 of the axis start, because the direction along the wall
            // cannot be taken from the two points.
            if (m_wall == null)
            {
                return;
            }

            PointH start = new PointH();
            PointH end = new PointH();
            if (m_wall.DWType == 1)
            {
                start = m_wall.getStartpoint();
                end = m_wall.getEndpoint();
            }
            else
            {
                start = new PointH((m_wall.getstart1point().X + m_wall.getstart2point().X) / 2f, (m_wall.getstart1point().Y + m_wall.getstart2point().Y) / 2f);
                end = new PointH((m_wall.getend1point().X + m_wall.getend2point().X) / 2f, (m_wall.getend1point().Y + m_wall.getend2point().Y) / 2f);
            }

            PointH p1 = new PointH();
            PointH p2 = new PointH();
            // The ends lie half a width from the insert point, along the direction from the axis
            // start. With start (0,0), insert point (1000,0) and width 900, li is 1000, m_start
            // becomes (550,0) and m_end (1450,0), the end farther from the axis start.
            float li = (float)CalTool.GetLineLength(m_insertpoint, start);
            if (li < 0.001)
            {
                return;
            }
            p2.X = m_insertpoint.X + (m_insertpoint.X - start.X) * Windowwidth / (2 * li);//m_width
            p2.Y = m_insertpoint.Y + (m_insertpoint.Y - start.Y) * Windowwidth / (2 * li);//m_width
            p1.X = m_insertpoint.X - (m_insertpoint.X - start.X) * Windowwidth / (2 * li);
            p1.Y = m_insertpoint.Y - (m_insertpoint.Y - start.Y) * Windowwidth / (2 * li);

            m_start = p1;
            m_end = p2;

            // m_end − m_start is m_width long, so dividing by 2·m_width gives a perpendicular of
            // half the wall width. Continuing the example with wallwidth 240, offX is −120 and
            // offY is 0, which gives start1 (550,120), start2 (550,−120), end1 (1450,120) and end2
            // (1450,−120).
            float offY = -(m_end.Y - m_start.Y) * m_wall.wallwidth / (m_width * 2.0f);
            float offX = -(m_end.X - m_start.X) * m_wall.wallwidth / (m_width * 2.0f);

            m_start2.X = m_start.X - offY;
            m_start2.Y = m_start.Y + offX;
            m_end2.X = m_end.X - offY;
            m_end2.Y = m_end.Y + offX;

            m_start1.X = m_start.X + offY;
            m_start1.Y = m_start.Y - offX;
            m_end1.X = m_end.X + offY;
            m_end1.Y = m_end.Y - offX;

            PointF l_cp = new PointF();
            // When the symbol's center lies exactly on the line through the ends, the outline is
            // the hole itself, taken in ring order start1, end1, end2, start2.
            if (CalTool.GetLengthPtToLine(m_start, m_end, Window.Center) == 0)
            {
                pts[0] = m_start1;
                pts[1] = m_end1;
                pts[2] = m_end2;
                pts[3] = m_start2;
            }
            else
            {
                // Otherwise the outline is a rectangle one thickness deep, centered on Center and
                // turned along the direction from l_cp, the foot point of the symbol's center on
                // the end line, toward that center. With Center and the symbol at (1000,50), l_cp
                // (1000,0), l_Len 50 and thickness 80, the corners are (550,90), (1450,90),
                // (1450,10) and (550,10). They are stored as a1, a2, a4, a3 so the outline runs
                // round the rectangle.
                float l_Len = CalTool.GetLengthPtToLine(m_start, m_end, Window.Center);

                l_cp = CalTool.GetClosePt(m_start, m_end, Window.Center);

                PointF l_a1 = new PointF(Center.X + (Center.X - l_cp.X) * WindowThickness / (2 * l_Len) + (m_start.X - l_cp.X), Center.Y + (Center.Y - l_cp.Y) * WindowThickness / (2 * l_Len) + (m_start.Y - l_cp.Y));
                PointF l_a2 = new PointF(Center.X + (Center.X - l_cp.X) * WindowThickness / (2 * l_Len) + (m_end.X - l_cp.X), Center.Y + (Center.Y - l_cp.Y) * WindowThickness / (2 * l_Len) + (m_end.Y - l_cp.Y));

                PointF l_a3 = new PointF(Center.X + (l_cp.X - Center.X) * WindowThickness / (2 * l_Len) + (m_start.X - l_cp.X), Center.Y + (l_cp.Y - Center.Y) * WindowThickness / (2 * l_Len) + (m_start.Y - l_cp.Y));
                PointF l_a4 = new PointF(Center.X + (l_cp.X - Center.X) * WindowThickness / (2 * l_Len) + (m_end.X - l_cp.X), Center.Y + (l_cp.Y - Center.Y) * WindowThickness / (2 * l_Len) + (m_end.Y - l_cp.Y));
                pts[0] = l_a1;
                pts[1] = l_a2;
                pts[2] = l_a4;
                pts[3] = l_a3;
            }
        }

        /// <summary>
        /// These getters return the stored PointH instances, not copies, so changing one changes
        /// the hole until the next lineToWindow.
        /// </summary>
        public PointH getend1point()
        {
            return m_end1;
        }

        public PointH getend2point()
        {
            return m_end2;
        }

        public PointH getstart1point()
        {
            return m_start1;
        }

        public PointH getstart2point()
        {
            return m_start2;
        }

        /// <summary>
        /// A value set through startPt or endPt is replaced by the next lineToWindow that runs with
        /// a wall.
        /// </summary>
        public PointH startPt
        {
            get { return m_start; }
            set { this.m_start = value; }
        }
        public PointH endPt
        {
            get { return m_end; }
            set { this.m_end = value; }
        }


        /// <summary>
        /// Both scale overloads scale only the symbol; Windowwidth and WindowThickness stay
        /// unchanged.
        /// </summary>
        public override void scale(float scalex, float scaley)
        {
            m_window.Scale(scalex, scaley);
        }

        public override void scale(float scale)
        {
            Window.Scale(scale);
        }

        public void YYF_Move(PointH newpt, PointH olept)
        {
            // The symbol's YYF_Move returns the offset it applied, and that offset is added to
            // Center. The insert point and hole are not rebuilt here.
            PointH l_NewP = m_window.YYF_Move(newpt, olept);
            m_center = new PointH(this.m_center.X + l_NewP.X, this.m_center.Y + l_NewP.Y);
        }

        public void YYF_Setscale(float W, float H, PointH center)
        {
            // Sets the symbol's body rectangle and keeps width, thickness and Center matching it.
            // The hole is rebuilt only when lineToWindow next runs.
            m_window.YYF_SetetBodyRect(W, H, center);
            this.Windowwidth = W;
            this.WindowThickness = H;
            this.Center = center;
        }

        public CYNENORBaseDWG.BaseDraw Window
        {
            get { return m_window; }
            set { m_window = value; }
        }

        public override void Delete()
        {
            // Detaches the window through its wall's RemoveWindow, so it needs a wall.
            this.getWall().RemoveWindow(this);
        }

        /// <summary>
        /// Returns true only when the file exists and its path contains ".png" anywhere, with case
        /// counting: "a.png" passes and "a.PNG" does not. If the file is not a readable image,
        /// Image.FromStream throws out of this method.
        /// </summary>
        public bool New_LoadImg(string imgFilePath)
        {
            if (File.Exists(imgFilePath))
            {
                if (imgFilePath.Contains(".png"))
                {
                    // The image reads its pixels from its stream as long as it lives, so it gets a
                    // copy of the file in memory and the file is closed, even when no image is read.
                    using (FileStream fs = new FileStream(imgFilePath, FileMode.Open, FileAccess.Read))//可以是其他重载方法
                    {
                        MemoryStream ms = new MemoryStream();
                        fs.CopyTo(ms);
                        this.N_Info_image = Image.FromStream(ms);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
