// Stand-in for the CAD host's geometry (ScenseBase.PointH, PointTool, CalTool): not the maker's
// code, only the members that the window tool calls, written from its callers (see shared/HOST.md).
// World units are millimetres, X to the right and Y downwards as on screen.
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace ScenseBase
{
    public class PointH
    {
        public float X;
        public float Y;
        public float Z;

        public PointH()
        {
        }

        public PointH(float x, float y, float z = 0)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public PointH Clone()
        {
            return new PointH(X, Y, Z);
        }

        public PointF ToPointF()
        {
            return new PointF(X, Y);
        }

        public static implicit operator PointF(PointH p)
        {
            return p.ToPointF();
        }

        public static bool operator ==(PointH a, PointH b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }
            return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        }

        public static bool operator !=(PointH a, PointH b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is PointH && this == (PointH)obj;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        }
    }

    /// <summary>A point written as "x,y,z" in an XML attribute and read back.</summary>
    public static class PointTool
    {
        public static string getPoint(PointH p)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:R},{1:R},{2:R}", p.X, p.Y, p.Z);
        }

        public static PointH getPoint(string name, XmlElement element)
        {
            string[] xyz = element.GetAttribute(name).Split(',');
            return new PointH(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture),
                xyz.Length > 2 ? float.Parse(xyz[2], CultureInfo.InvariantCulture) : 0);
        }
    }

    public static class CalTool
    {
        public static double GetLineLength(PointH a, PointH b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>The direction of a to b as seen on screen, counter-clockwise, in [0, 2π).</summary>
        public static float GetLineAngle(PointH a, PointH b)
        {
            double ang = Math.Atan2(-(b.Y - a.Y), b.X - a.X);
            if (ang < 0)
            {
                ang += 2 * Math.PI;
            }
            return (float)ang;
        }

        /// <summary>The foot of p on the line ab: on the endless line, or kept inside the segment.</summary>
        public static PointH GetClosePt(PointH a, PointH b, PointH p, bool endless = true)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            double len2 = dx * dx + dy * dy;
            if (len2 == 0)
            {
                return a.Clone();
            }
            double t = ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len2;
            if (!endless)
            {
                t = Math.Max(0, Math.Min(1, t));
            }
            return new PointH((float)(a.X + t * dx), (float)(a.Y + t * dy));
        }

        /// <summary>The distance of p to the endless line ab.</summary>
        public static float GetLengthPtToLine(PointH a, PointH b, PointH p)
        {
            double len = GetLineLength(a, b);
            if (len == 0)
            {
                return (float)GetLineLength(a, p);
            }
            return (float)(Math.Abs((b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X)) / len);
        }

        /// <summary>The angle between the directions a1→a2 and b1→b2, from 0 to π.</summary>
        public static double Get2LineAngle(PointH a1, PointH a2, PointH b1, PointH b2)
        {
            double ax = a2.X - a1.X, ay = a2.Y - a1.Y, bx = b2.X - b1.X, by = b2.Y - b1.Y;
            double lens = Math.Sqrt(ax * ax + ay * ay) * Math.Sqrt(bx * bx + by * by);
            if (lens == 0)
            {
                return 0;
            }
            return Math.Acos(Math.Max(-1, Math.Min(1, (ax * bx + ay * by) / lens)));
        }

        /// <summary>The point len away from p in the direction ang, turned in screen coordinates.</summary>
        public static PointH New_CalPoint_ByAngAndLenth(PointH p, float len, float ang)
        {
            return new PointH((float)(p.X + len * Math.Cos(ang)), (float)(p.Y + len * Math.Sin(ang)));
        }

        /// <summary>The point len away from the middle of s–e, square to it (−len: the other side).</summary>
        public static PointF Cal_ChuiZhi_Center_Point(PointF s, PointF e, float len)
        {
            double dx = e.X - s.X, dy = e.Y - s.Y;
            double l = Math.Sqrt(dx * dx + dy * dy);
            return new PointF((float)((s.X + e.X) / 2 - dy / l * len), (float)((s.Y + e.Y) / 2 + dx / l * len));
        }

        public static PointH PointFToPointH(PointF p)
        {
            return new PointH(p.X, p.Y);
        }

        /// <summary>The point len away from 'from' towards 'toward'.</summary>
        public static PointH Get_PointMovePoint(PointH from, PointH toward, double len)
        {
            double l = GetLineLength(from, toward);
            if (l == 0)
            {
                return from.Clone();
            }
            return new PointH((float)(from.X + (toward.X - from.X) * len / l), (float)(from.Y + (toward.Y - from.Y) * len / l));
        }

        /// <summary>Where the endless lines a1a2 and b1b2 cross, or null when they are parallel.</summary>
        public static PointH GetCrossPt(PointH a1, PointH a2, PointH b1, PointH b2)
        {
            double ax = a2.X - a1.X, ay = a2.Y - a1.Y, bx = b2.X - b1.X, by = b2.Y - b1.Y;
            double d = ax * by - ay * bx;
            // Lines less than about 0.006° apart count as parallel (float rounding of a turned wall).
            if (Math.Abs(d) < 1e-4 * Math.Sqrt((ax * ax + ay * ay) * (bx * bx + by * by)))
            {
                return null;
            }
            double t = ((b1.X - a1.X) * by - (b1.Y - a1.Y) * bx) / d;
            return new PointH((float)(a1.X + t * ax), (float)(a1.Y + t * ay));
        }
    }
}
