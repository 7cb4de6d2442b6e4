// Stand-in replacing HALCON's .NET interface (HalconDotNet): pixel data of regions, images and contours.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace HalconDotNet
{
    // a set of pixels: tight bounding box and mask
    [Serializable]
    internal sealed class Rgn
    {
        public readonly int R0, C0, H, W;
        public readonly bool[] M;
        public static readonly Rgn Empty = new Rgn(0, 0, 0, 0, new bool[0]);
        static readonly int[] DR = { 0, 1, 1, 1, 0, -1, -1, -1 }, DC = { 1, 1, 0, -1, -1, -1, 0, 1 };

        public Rgn(int r0, int c0, int h, int w, bool[] m) => (R0, C0, H, W, M) = (r0, c0, h, w, m);

        public int Area => M.Count(b => b);

        public bool Has(int r, int c) => r >= R0 && r < R0 + H && c >= C0 && c < C0 + W && M[(r - R0) * W + c - C0];

        // pixels of rows r0..r1 and columns c0..c1 for which f holds
        public static Rgn Build(int r0, int c0, int r1, int c1, Func<int, int, bool> f)
        {
            int h = Math.Max(r1 - r0 + 1, 0), w = Math.Max(c1 - c0 + 1, 0);
            var m = Enumerable.Range(0, h * w).Select(i => f(r0 + i / w, c0 + i % w)).ToArray();
            var rows = Enumerable.Range(0, h).Where(r => Array.IndexOf(m, true, r * w, w) >= 0).ToList();
            var cols = Enumerable.Range(0, w).Where(c => rows.Any(r => m[r * w + c])).ToList();
            if (rows.Count == 0)
                return Empty;
            int t = rows[0], l = cols[0], nh = rows.Last() - t + 1, nw = cols.Last() - l + 1;
            return new Rgn(r0 + t, c0 + l, nh, nw, Enumerable.Range(0, nh * nw).Select(i => m[(i / nw + t) * w + i % nw + l]).ToArray());
        }

        static Rgn Around(double row, double col, double er, double ec, Func<double, double, bool> f) =>
            Build((int)Math.Ceiling(row - er - 1e-9), (int)Math.Ceiling(col - ec - 1e-9), (int)Math.Floor(row + er + 1e-9), (int)Math.Floor(col + ec + 1e-9), (r, c) => f(r - row, c - col));

        public static Rgn Circle(double row, double col, double rad) => Around(row, col, rad, rad, (dr, dc) => dr * dr + dc * dc <= rad * rad + 1e-9);

        // within l1 along the direction (-sin phi, cos phi) and within l2 across it
        public static Rgn Rect2(double row, double col, double phi, double l1, double l2)
        {
            double s = Math.Sin(phi), c = Math.Cos(phi);
            return Around(row, col, l1 * Math.Abs(s) + l2 * Math.Abs(c), l1 * Math.Abs(c) + l2 * Math.Abs(s),
                (dr, dc) => Math.Abs(dc * c - dr * s) <= l1 + 1e-9 && Math.Abs(dr * c + dc * s) <= l2 + 1e-9);
        }

        public static Rgn Union(IList<Rgn> rs)
        {
            var n = rs.Where(a => a.H > 0).ToList();
            if (n.Count == 0)
                return Empty;
            int r0 = n.Min(a => a.R0), c0 = n.Min(a => a.C0), h = n.Max(a => a.R0 + a.H) - r0, w = n.Max(a => a.C0 + a.W) - c0;
            var m = new bool[h * w];
            foreach (var a in n)
                for (int i = 0; i < a.M.Length; i++)
                    m[(i / a.W + a.R0 - r0) * w + i % a.W + a.C0 - c0] |= a.M[i];
            return new Rgn(r0, c0, h, w, m);
        }

        // op: 0 intersection, 1 difference, 2 symmetric difference
        public static Rgn Combine(Rgn a, Rgn b, int op)
        {
            var u = op == 2 ? Union(new[] { a, b }) : a;
            return Build(u.R0, u.C0, u.R0 + u.H - 1, u.C0 + u.W - 1,
                (r, c) => op == 2 ? a.Has(r, c) != b.Has(r, c) : a.Has(r, c) && b.Has(r, c) == (op == 0));
        }

        // structuring elements: (row offset, first column, last column) per row
        public static int[] Disc(double rad)
        {
            int n = (int)Math.Floor(rad + 1e-9);
            Func<int, int> k = d => (int)Math.Floor(Math.Sqrt(Math.Max(0, rad * rad - d * d)) + 1e-9);
            return Enumerable.Range(-n, Math.Max(2 * n + 1, 0)).SelectMany(d => new[] { d, -k(d), k(d) }).ToArray();
        }

        public static int[] Rect(int w, int h) =>
            Enumerable.Range(-(h - 1) / 2, w > 0 ? Math.Max(h, 0) : 0).SelectMany(d => new[] { d, -(w - 1) / 2, w / 2 }).ToArray();

        // the elements hold the origin: erosion stays in the bounding box
        public Rgn Morph(int[] se, bool dilate)
        {
            int e = dilate && se.Length > 0 ? se.Max(Math.Abs) : 0;
            // row prefix sums count the pixels of a column range
            var p = new int[H * (W + 1)];
            for (int i = 0; i < M.Length; i++)
                p[i + i / W + 1] = p[i + i / W] + (M[i] ? 1 : 0);
            int Count(int r, int a, int b)
            {
                a = Math.Max(a - C0, 0);
                b = Math.Min(b - C0, W - 1);
                return r < R0 || r >= R0 + H || b < a ? 0 : p[(r - R0) * (W + 1) + b + 1] - p[(r - R0) * (W + 1) + a];
            }
            return Build(R0 - e, C0 - e, R0 + H - 1 + e, C0 + W - 1 + e, (r, c) =>
            {
                for (int k = 0; k < se.Length; k += 3)
                {
                    int a = dilate ? c - se[k + 2] : c + se[k + 1], b = dilate ? c - se[k + 1] : c + se[k + 2], n = Count(dilate ? r - se[k] : r + se[k], a, b);
                    if (dilate ? n > 0 : n <= b - a)
                        return dilate;
                }
                return !dilate;
            });
        }

        // 8-connected components in the order of their first pixel
        public List<Rgn> Components()
        {
            var seen = new bool[M.Length];
            return Enumerable.Range(0, M.Length).Where(i => M[i] && !seen[i]).Select(i => new HashSet<int>(Flood(i, H, W, true, j => M[j], seen))).Select(set =>
                Build(R0 + set.Min() / W, C0 + set.Min(q => q % W), R0 + set.Max() / W, C0 + set.Max(q => q % W), (r, c) => set.Contains((r - R0) * W + c - C0))).ToList();
        }

        // background not 4-connected to the outside becomes foreground
        public Rgn FillUp()
        {
            int w = W + 2;
            var outside = new bool[(H + 2) * w];
            Flood(0, H + 2, w, false, j => !Has(j / w - 1 + R0, j % w - 1 + C0), outside);
            return Build(R0, C0, R0 + H - 1, C0 + W - 1, (r, c) => !outside[(r - R0 + 1) * w + c - C0 + 1]);
        }

        // cells of an h x w grid reachable from start
        static List<int> Flood(int start, int h, int w, bool eight, Func<int, bool> ok, bool[] seen)
        {
            var res = new List<int> { start };
            seen[start] = true;
            for (int n = 0; n < res.Count; n++)
            {
                int r = res[n] / w, c = res[n] % w;
                for (int i = Math.Max(r - 1, 0); i <= Math.Min(r + 1, h - 1); i++)
                    for (int j = Math.Max(c - 1, 0); j <= Math.Min(c + 1, w - 1); j++)
                        if ((eight || i == r || j == c) && !seen[i * w + j] && ok(i * w + j))
                        {
                            seen[i * w + j] = true;
                            res.Add(i * w + j);
                        }
            }
            return res;
        }

        // r' = m0 r + m1 c + m2, c' = m3 r + m4 c + m5
        public Rgn Affine(double[] m)
        {
            double det = m[0] * m[4] - m[1] * m[3];
            var p = new[] { R0 - 0.5, R0 + H - 0.5 }.SelectMany(r => new[] { C0 - 0.5, C0 + W - 0.5 }.Select(c => new[] { m[0] * r + m[1] * c + m[2], m[3] * r + m[4] * c + m[5] })).ToList();
            return H == 0 ? this : Build((int)Math.Floor(p.Min(q => q[0])), (int)Math.Floor(p.Min(q => q[1])), (int)Math.Ceiling(p.Max(q => q[0])), (int)Math.Ceiling(p.Max(q => q[1])), (r, c) =>
            {
                double dr = r - m[2], dc = c - m[5];
                return Has((int)Math.Floor((m[4] * dr - m[1] * dc) / det + 0.5), (int)Math.Floor((m[0] * dc - m[3] * dr) / det + 0.5));
            });
        }

        public double Get(string feature)
        {
            switch (feature)
            {
                case "area": return Area;
                case "row": return Moments()[1];
                case "column": return Moments()[2];
                case "circularity": return Circularity();
                case "compactness": return Compactness();
                case "convexity": return Convexity();
                case "rectangularity": return Rectangularity();
                case "ra": return 2 * Math.Sqrt(Axes(Moments())[0]);
                case "width": return W;
                case "height": return H;
                case "phi": return Phi();
                default: throw new ArgumentException(feature);
            }
        }

        List<int> Set => Enumerable.Range(0, M.Length).Where(i => M[i]).ToList();

        // area, mean row, mean column, row/column variances, covariance
        public double[] Moments()
        {
            var p = Set;
            if (p.Count == 0)
                return new double[6];
            double n = p.Count, r = p.Average(i => i / W), c = p.Average(i => i % W);
            return new[] { n, R0 + r, C0 + c, p.Sum(i => (i / W - r) * (i / W - r)) / n, p.Sum(i => (i % W - c) * (i % W - c)) / n, p.Sum(i => (i / W - r) * (i % W - c)) / n };
        }

        // 0 along the columns, pi/2 along the rows (counter-clockwise on screen)
        public double Phi()
        {
            var m = Moments();
            return 0.5 * Math.Atan2(0.0 - 2 * m[5], m[4] - m[3]);
        }

        static double[] Axes(double[] m)
        {
            double t = Math.Sqrt((m[3] - m[4]) * (m[3] - m[4]) + 4 * m[5] * m[5]);
            return new[] { (m[3] + m[4] + t) / 2, Math.Max(0, (m[3] + m[4] - t) / 2) };
        }

        public double Circularity()
        {
            var m = Moments();
            double max = Set.Select(i => Math.Pow(R0 + i / W - m[1], 2) + Math.Pow(C0 + i % W - m[2], 2)).DefaultIfEmpty().Max();
            return m[0] == 0 ? 0 : max == 0 ? 1 : Math.Min(1, m[0] / (max * Math.PI));
        }

        // L: outer borders of the components
        public double Compactness() => Area == 0 ? 0 : Math.Pow(Components().Sum(a => a.Border()), 2) / (4 * Area * Math.PI);

        // length of the outer border of the first component, traced clockwise
        double Border()
        {
            int s = Array.IndexOf(M, true), r = s / W, c = s % W, d = 6, first = -1;
            double len = 0;
            while (true)
            {
                int nd = -1, start = (d % 2 == 0 ? d + 7 : d + 6) % 8;
                for (int k = start; k < start + 8 && nd < 0; k++)
                    if (Has(R0 + r + DR[k % 8], C0 + c + DC[k % 8]))
                        nd = k % 8;
                if (nd < 0 || r * W + c == s && nd == first)
                    return len;
                first = first < 0 ? nd : first;
                len += nd % 2 == 0 ? 1 : Math.Sqrt(2);
                r += DR[nd];
                c += DC[nd];
                d = nd;
            }
        }

        static double Cross(double[] o, double[] a, double[] b) => (a[0] - o[0]) * (b[1] - o[1]) - (a[1] - o[1]) * (b[0] - o[0]);

        // convex hull of the pixel centres
        List<double[]> Hull()
        {
            var p = Enumerable.Range(0, H).SelectMany(r => new[] { Array.IndexOf(M, true, r * W, W), Array.LastIndexOf(M, true, r * W + W - 1, W) })
                .Where(i => i >= 0).Select(i => new double[] { R0 + i / W, C0 + i % W }).ToList();
            var h = new List<double[]>();
            for (int pass = 0; pass < 2 && p.Count > 1; pass++)
            {
                int start = h.Count;
                foreach (var q in p)
                {
                    while (h.Count >= start + 2 && Cross(h[h.Count - 2], h[h.Count - 1], q) <= 0)
                        h.RemoveAt(h.Count - 1);
                    h.Add(q);
                }
                h.RemoveAt(h.Count - 1);
                p.Reverse();
            }
            return h.Count > 0 ? h : p;
        }

        // F / pixels in the hull (Pick's theorem)
        public double Convexity()
        {
            var h = Hull();
            double n = 1;
            for (int i = 0; i < h.Count; i++)
            {
                double[] p = h[i], q = h[(i + 1) % h.Count];
                n += (p[0] * q[1] - p[1] * q[0]) / 2 + Gcd((int)Math.Abs(p[0] - q[0]), (int)Math.Abs(p[1] - q[1])) / 2.0;
            }
            return Area / n;
        }

        static int Gcd(int a, int b) => b == 0 ? a : Gcd(b, a % b);

        // smallest circle around the pixel centres: row, column, radius
        public double[] Circle()
        {
            var p = Hull();
            var k = new double[3];
            for (int i = 0; i < p.Count; i++)
                if (i == 0 || !In(k, p[i]))
                {
                    k = new[] { p[i][0], p[i][1], 0 };
                    for (int j = 0; j < i; j++)
                        if (!In(k, p[j]))
                        {
                            k = Through(p[i], p[j], p[j]);
                            for (int l = 0; l < j; l++)
                                k = In(k, p[l]) ? k : Through(p[i], p[j], p[l]);
                        }
                }
            return k;
        }

        static bool In(double[] k, double[] q) => Math.Sqrt(Math.Pow(q[0] - k[0], 2) + Math.Pow(q[1] - k[1], 2)) <= k[2] + 1e-7;

        static double[] Through(double[] a, double[] b, double[] c)
        {
            double bx = b[0] - a[0], by = b[1] - a[1], cx = c[0] - a[0], cy = c[1] - a[1], d = 2 * (bx * cy - by * cx), bb = bx * bx + by * by, cc = cx * cx + cy * cy;
            if (Math.Abs(d) < 1e-12)
                return bb > cc ? new[] { a[0] + bx / 2, a[1] + by / 2, Math.Sqrt(bb) / 2 } : new[] { a[0] + cx / 2, a[1] + cy / 2, Math.Sqrt(cc) / 2 };
            double ux = (cy * bb - by * cc) / d, uy = (bx * cc - cx * bb) / d;
            return new[] { a[0] + ux, a[1] + uy, Math.Sqrt(ux * ux + uy * uy) };
        }

        // rectangle of equal centre, orientation and second moments
        public double Rectangularity()
        {
            var m = Moments();
            var ax = Axes(m);
            var rect = Rect2(m[1], m[2], Phi(), Math.Sqrt(3 * ax[0]), Math.Sqrt(3 * ax[1]));
            double f = rect.Area, inter = Combine(this, rect, 0).Area;
            return m[0] == 0 ? 0 : Math.Max(0, 1 - (m[0] + f - 2 * inter) / f);
        }
    }

    [Serializable]
    internal sealed class Img
    {
        public readonly int W, H;
        public readonly byte[] G;
        public readonly Rgn Dom;

        public Img(int w, int h, byte[] g, Rgn dom) => (W, H, G, Dom) = (w, h, g, dom);

        public static Img Load(string fileName)
        {
            using (var b = new Bitmap(fileName))
            {
                int w = b.Width, h = b.Height;
                // A color file becomes a single grey channel here, while HALCON's read_image keeps
                // three channels for a color image.
                var g = Enumerable.Range(0, w * h).Select(i => b.GetPixel(i % w, i / w)).Select(p => (byte)(0.299 * p.R + 0.587 * p.G + 0.114 * p.B + 0.5)).ToArray();
                return new Img(w, h, g, new Rgn(0, 0, h, w, g.Select(x => true).ToArray()));
            }
        }
    }

    [Serializable]
    internal sealed class Xld
    {
        public readonly double[] R, C;

        public Xld(double[] r, double[] c) => (R, C) = (r, c);
    }
}
