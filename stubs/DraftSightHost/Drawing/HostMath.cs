// Stand-in for the CAD host: the math utility (points, vectors, lines) and the geometry tests behind window selection.
using System;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    public class HostMathUtility : MathUtility
    {
        public HostMathUtility() { }

        public MathPoint CreatePoint(double x, double y, double z) => new HostMathPoint(new HostXyz(x, y, z));
        public MathVector CreateVector(double x, double y, double z) => new HostMathVector(new HostXyz(x, y, z));

        public MathLine CreateLine(double x1, double y1, double z1, double x2, double y2, double z2, dsMathLineType_e type) =>
            new HostMathLine(new HostXyz(x1, y1, z1), new HostXyz(x2, y2, z2), type);
    }

    public class HostMathPoint : MathPoint
    {
        internal readonly HostXyz P;
        internal HostMathPoint(HostXyz p) { P = p; }
        public void GetPosition(out double x, out double y, out double z) { x = P.X; y = P.Y; z = P.Z; }
    }

    public class HostMathVector : MathVector
    {
        internal readonly HostXyz V;
        internal HostMathVector(HostXyz v) { V = v; }
        public void GetCoordinates(out double x, out double y, out double z) { x = V.X; y = V.Y; z = V.Z; }
    }

    /// <summary>A line through two points: bounded (the segment), a ray from the start, or infinite.</summary>
    public class HostMathLine : MathLine
    {
        private readonly HostXyz start, end;
        private readonly dsMathLineType_e type;

        internal HostMathLine(HostXyz start, HostXyz end, dsMathLineType_e type) { this.start = start; this.end = end; this.type = type; }

        public MathPoint StartPoint => new HostMathPoint(start);
        public MathPoint EndPoint => new HostMathPoint(end);
        public void GetDirection(out MathVector direction) => direction = new HostMathVector((end - start).Unit);

        /// <summary>The point where the two lines meet within both their extents; null if parallel, skew or apart.</summary>
        public MathPoint IntersectWithLinearObject(MathLine other)
        {
            if (!(other is HostMathLine o)) return null;
            HostXyz d = end - start, e = o.end - o.start, w = start - o.start;
            double a = d.Dot(d), b = d.Dot(e), c = e.Dot(e), dw = d.Dot(w), ew = e.Dot(w), den = a * c - b * b;
            if (a == 0 || c == 0 || Math.Abs(den) <= 1e-12 * a * c) return null;
            double t = (b * ew - c * dw) / den, s = (a * ew - b * dw) / den;
            HostXyz p = start + d * t, q = o.start + e * s;
            if ((p - q).Length > HostGeometry.Tolerance || !Within(t, type) || !Within(s, o.type)) return null;
            return new HostMathPoint((p + q) * 0.5);
        }

        private static bool Within(double t, dsMathLineType_e type) =>
            type == dsMathLineType_e.dsMathLineType_Infinite || t >= -1e-9 && (type == dsMathLineType_e.dsMathLineType_Ray || t <= 1 + 1e-9);
    }

    /// <summary>Tests of whether a curve crosses or touches an axis-aligned window (all in the XY plane).</summary>
    internal struct HostRect
    {
        public readonly double MinX, MinY, MaxX, MaxY;

        public HostRect(HostXyz a, HostXyz b)
        {
            MinX = Math.Min(a.X, b.X); MaxX = Math.Max(a.X, b.X);
            MinY = Math.Min(a.Y, b.Y); MaxY = Math.Max(a.Y, b.Y);
        }

        public bool Contains(HostXyz p) =>
            p.X >= MinX - HostGeometry.Tolerance && p.X <= MaxX + HostGeometry.Tolerance
            && p.Y >= MinY - HostGeometry.Tolerance && p.Y <= MaxY + HostGeometry.Tolerance;
    }

    internal static class HostGeometry
    {
        public const double Tolerance = 1e-9;

        /// <summary>Liang-Barsky clipping: true if some part of the segment lies in the closed window.</summary>
        public static bool SegmentCrosses(HostXyz a, HostXyz b, HostRect r)
        {
            double t0 = 0, t1 = 1, dx = b.X - a.X, dy = b.Y - a.Y, tol = Tolerance;
            return Clip(-dx, a.X - (r.MinX - tol), ref t0, ref t1) && Clip(dx, r.MaxX + tol - a.X, ref t0, ref t1)
                && Clip(-dy, a.Y - (r.MinY - tol), ref t0, ref t1) && Clip(dy, r.MaxY + tol - a.Y, ref t0, ref t1);
        }

        private static bool Clip(double p, double q, ref double t0, ref double t1)
        {
            if (p == 0) return q >= 0;
            double t = q / p;
            if (p < 0) { if (t > t1) return false; if (t > t0) t0 = t; }
            else { if (t < t0) return false; if (t < t1) t1 = t; }
            return true;
        }

        /// <summary>The circle (the curve, not the disc) meets the window when the window's nearest point is inside it and its farthest outside.</summary>
        public static bool CircleCrosses(HostXyz c, double radius, HostRect r)
        {
            double nx = Math.Max(r.MinX, Math.Min(c.X, r.MaxX)) - c.X, ny = Math.Max(r.MinY, Math.Min(c.Y, r.MaxY)) - c.Y;
            double fx = Math.Max(Math.Abs(r.MinX - c.X), Math.Abs(r.MaxX - c.X)), fy = Math.Max(Math.Abs(r.MinY - c.Y), Math.Abs(r.MaxY - c.Y));
            return Math.Sqrt(nx * nx + ny * ny) <= radius + Tolerance && Math.Sqrt(fx * fx + fy * fy) >= radius - Tolerance;
        }

        /// <summary>An arc crosses the window if an end lies in it or the circle meets an edge of the window within the arc's sweep.</summary>
        public static bool ArcCrosses(HostXyz c, double radius, double startAngle, double sweep, HostRect r)
        {
            if (r.Contains(PointAt(c, radius, startAngle)) || r.Contains(PointAt(c, radius, startAngle + sweep))) return true;
            var corners = new[]
            {
                new HostXyz(r.MinX, r.MinY, 0), new HostXyz(r.MaxX, r.MinY, 0), new HostXyz(r.MaxX, r.MaxY, 0), new HostXyz(r.MinX, r.MaxY, 0),
            };
            for (int i = 0; i < 4; i++)
            {
                HostXyz a = corners[i], d = corners[(i + 1) % 4] - a, w = a - c;
                double qa = d.X * d.X + d.Y * d.Y, qb = 2 * (d.X * w.X + d.Y * w.Y), qc = w.X * w.X + w.Y * w.Y - radius * radius;
                double disc = qb * qb - 4 * qa * qc;
                if (qa == 0 || disc < 0) continue;
                foreach (double t in new[] { (-qb - Math.Sqrt(disc)) / (2 * qa), (-qb + Math.Sqrt(disc)) / (2 * qa) })
                {
                    if (t < -Tolerance || t > 1 + Tolerance) continue;
                    HostXyz p = a + d * t;
                    if (Normalize(Math.Atan2(p.Y - c.Y, p.X - c.X) - startAngle) <= sweep + Tolerance) return true;
                }
            }
            return false;
        }

        public static HostXyz PointAt(HostXyz c, double radius, double angle) =>
            new HostXyz(c.X + radius * Math.Cos(angle), c.Y + radius * Math.Sin(angle), c.Z);

        /// <summary>An angle brought into [0, 2π).</summary>
        public static double Normalize(double angle)
        {
            double a = angle % (2 * Math.PI);
            return a < 0 ? a + 2 * Math.PI : a;
        }
    }
}
