using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYNENORWall;
using ScenseBase;
using SymeVex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowTool.Tests
{
    /// <summary>A scene on a plan panel with the plug-in's operators, driven as the example drives it.</summary>
    internal class Plan
    {
        public readonly Scene Scene = new Scene(new Panel { Size = new Size(1400, 900) });

        public Plan()
        {
            Scene.loadoperates(typeof(WINDOW).Assembly);
        }

        public Wall Wall(float x1, float y1, float x2, float y2)
        {
            Wall wall = new Wall(Scene, new PointH(x1, y1), new PointH(x2, y2), 240);
            Scene.getcurhouse().addObject(wall);
            return wall;
        }

        /// <summary>A room of four walls, 6000 by 4000, drawn clockwise on screen from (0,0).</summary>
        public Wall[] Room()
        {
            return new[] { Wall(0, 0, 6000, 0), Wall(6000, 0, 6000, 4000), Wall(6000, 4000, 0, 4000), Wall(0, 4000, 0, 0) };
        }

        /// <summary>A room with one window placed from the palette.</summary>
        public static Plan RoomWith(string name, float x, float y, out WINDOW window)
        {
            Plan plan = new Plan();
            plan.Room();
            window = plan.Place(name, x, y);
            return plan;
        }

        public List<WINDOW> Windows
        {
            get { return Scene.getcurhouse().objects.OfType<WINDOW>().ToList(); }
        }

        public Point Px(float x, float y)
        {
            return Scene.toScreen(new PointH(x, y));
        }

        public void Move(float x, float y)
        {
            Scene.mousemove(Px(x, y));
        }

        public void Drag(float x1, float y1, float x2, float y2, MouseButtons button = MouseButtons.Left)
        {
            Scene.mousedown(button, Px(x1, y1));
            Move(x2, y2);
            Scene.mouseup(button, Px(x2, y2));
        }

        public void Click(float x, float y, MouseButtons button = MouseButtons.Left)
        {
            Drag(x, y, x, y, button);
        }

        /// <summary>Picks a window from the palette, moves over the plan and clicks; the window placed, or null.</summary>
        public WINDOW Place(string name, float x, float y)
        {
            int before = Windows.Count;
            Scene.pickfrompalette("windowoperate", name);
            Move(x, y);
            Click(x, y);
            return Windows.Count > before ? Windows.Last() : null;
        }
    }
}
