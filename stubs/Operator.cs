// Stand-in for the CAD host's own select operator "Operator": not the maker's code, written from
// what the window tool and the example need of it (see shared/HOST.md). A press on an object hands
// it to the operator that makes its class (unless it is locked), a drag on empty space selects by
// box, and its commands act on the selected walls and the windows on them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYNENORTextLine;
using CYNENORWall;

namespace ScenseBase
{
    public class Operator : BaseOperate
    {
        private PointH m_boxstart;

        public Operator(Scene sc)
            : base(sc, "Operator")
        {
        }

        public override void mousedown(MOUSE_TYPE mousetype, int x, int y)
        {
            Hitinfo hit = m_scene.isHit(new PointH(x, y), 200, true);
            m_boxstart = hit == null && mousetype == MOUSE_TYPE.MOUSE_LEFT_DOWN ? new PointH(x, y) : null;
            if (hit == null)
            {
                cleartemp();
            }
            for (; hit != null; hit = hit.m_next)
            {
                BaseOperate op = m_scene.getoperatefor(hit.m_hitobject.ClassName);
                if (op != null)
                {
                    if (!hit.m_hitobject.GetIsLock())
                    {
                        m_scene.setcuroperate(op.m_name);
                        op.mousedown(mousetype, x, y);
                    }
                    break;
                }
            }
            m_scene.draw();
        }

        public override void mousemove(MOUSE_TYPE mousetype, int x, int y)
        {
            if (m_boxstart != null)
            {
                m_scene.m_selectrect = RectangleF.FromLTRB(Math.Min(x, m_boxstart.X), Math.Min(y, m_boxstart.Y), Math.Max(x, m_boxstart.X), Math.Max(y, m_boxstart.Y));
                m_scene.draw();
            }
        }

        public override void mouseup(MOUSE_TYPE mousetype, int x, int y)
        {
            if (m_boxstart != null)
            {
                mousemove(mousetype, x, y);
                m_scene.getcurhouse().objects.ForEach(o => o.setselect(o.onhitrect(m_scene.m_selectrect)));
                m_boxstart = null;
                m_scene.m_selectrect = RectangleF.Empty;
                m_scene.draw();
            }
        }

        /// <summary>Deletes the selected objects but walls, which belong to the wall tool.</summary>
        public override void New_DeleteObj()
        {
            foreach (DrawObject obj in selected().Where(o => !(o is Wall)))
            {
                m_scene.getcurhouse().delObject(obj);
                obj.Delete();
            }
            cleartemp();
            m_scene.draw();
        }

        /// <summary>Takes the dimensions of the last clicked object away.</summary>
        private void cleartemp()
        {
            m_scene.m_tempobjects.OfType<TextLine>().ToList().ForEach(d => d.showtxt.Visible = false);
            m_scene.ResetTempObject();
        }

        private List<DrawObject> selected()
        {
            return m_scene.getcurhouse().objects.Where(o => o.isSelected()).ToList();
        }

        /// <summary>"copy", "mirror" and "rotate" act on the selected walls, then on the windows on them.</summary>
        public override void ActCommand(string strcommand)
        {
            List<Wall> walls = selected().OfType<Wall>().ToList();
            if (walls.Count == 0)
            {
                return;
            }
            RectangleF box = walls.Select(w => w.getRect()).Aggregate(RectangleF.Union);
            PointH center = new PointH(box.X + box.Width / 2, box.Y + box.Height / 2);
            List<DrawObject> objs = walls.Cast<DrawObject>().Concat(walls.SelectMany(w => w.m_windows)).ToList();
            if (strcommand == "copy")
            {
                List<DrawObject> copies = new List<DrawObject>();
                foreach (DrawObject obj in objs)
                {
                    DrawObject copy = obj.clone();
                    m_scene.getcurhouse().addObject(copy);
                    copies.Add(copy);
                }
                PointH aside = new PointH(center.X + box.Width + 1000, center.Y);
                copies.ForEach(c => c.Move(center, aside));
            }
            else if (strcommand == "mirror")
            {
                objs.ForEach(o => o.mirror(center, Mirror_Type.UpAndDown));
            }
            else if (strcommand == "rotate")
            {
                objs.ForEach(o => o.rotate(center, (float)(Math.PI / 2)));
            }
            m_scene.draw();
        }
    }
}
