// Stand-in replacing HALCON's .NET interface (HalconDotNet): iconic objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HalconDotNet
{
    // a tuple of regions, images or contours
    [Serializable]
    public class HObject : IDisposable
    {
        internal List<object> objs = new List<object>();

        public HObject()
        {
        }

        public HObject(HObject obj) => objs.AddRange(obj.objs);

        public void Dispose() => objs.Clear();

        internal List<Rgn> Regions() => objs.Select(o => o is Img i ? i.Dom : o as Rgn).Where(r => r != null).ToList();
    }

    [Serializable]
    public class HRegion : HObject
    {
        /// <summary>
        /// This stub's parameterless HRegion holds one empty region, while HALCON's parameterless
        /// constructor leaves the object uninitialized.
        /// </summary>
        public HRegion() => objs.Add(Rgn.Empty);

        public HRegion(HObject obj) : base(obj)
        {
        }

        internal HRegion(IEnumerable<Rgn> regions) => objs = regions.Cast<object>().ToList();

        HRegion Map(Func<Rgn, Rgn> f) => new HRegion(Regions().Select(f));

        HRegion Morph(int[] se, bool dilate, bool twice) => Map(a => twice ? a.Morph(se, dilate).Morph(se, !dilate) : a.Morph(se, dilate));

        HRegion Combine(HRegion b, int op)
        {
            var u = Rgn.Union(b.Regions());
            return Map(a => Rgn.Combine(a, u, op));
        }

        public void GenRectangle2(HTuple row, HTuple column, HTuple phi, HTuple length1, HTuple length2) =>
            objs = new List<object> { Rgn.Rect2(row.D, column.D, phi.D, length1.D, length2.D) };

        public HRegion Difference(HRegion sub) => Combine(sub, 1);

        public HRegion Intersection(HRegion region2) => Combine(region2, 0);

        public HRegion SymmDifference(HRegion region2) => Combine(region2, 2);

        // merging no region gives no region
        public HRegion Union1() => new HRegion(Regions().Count == 0 ? new Rgn[0] : new[] { Rgn.Union(Regions()) });

        public HRegion Connection() => new HRegion(Regions().SelectMany(a => a.Components()));

        public HRegion SelectObj(HTuple index) => new HRegion(new[] { Regions()[(int)index - 1] });

        public HRegion OpeningCircle(HTuple radius) => Morph(Rgn.Disc(radius), false, true);

        public HRegion ClosingCircle(HTuple radius) => Morph(Rgn.Disc(radius), true, true);

        public HRegion ErosionCircle(HTuple radius) => Morph(Rgn.Disc(radius), false, false);

        public HRegion DilationCircle(HTuple radius) => Morph(Rgn.Disc(radius), true, false);

        public HRegion OpeningRectangle1(HTuple width, HTuple height) => Morph(Rgn.Rect(width, height), false, true);

        public HRegion ClosingRectangle1(HTuple width, HTuple height) => Morph(Rgn.Rect(width, height), true, true);

        public HRegion ErosionRectangle1(HTuple width, HTuple height) => Morph(Rgn.Rect(width, height), false, false);

        public HRegion DilationRectangle1(HTuple width, HTuple height) => Morph(Rgn.Rect(width, height), true, false);

        public HRegion FillUp() => Map(a => a.FillUp());

        /// <summary>
        /// The operation argument is ignored in this stub; in HALCON it chooses whether several
        /// features are combined with and or with or.
        /// </summary>
        public HRegion SelectShape(HTuple features, string operation, HTuple min, HTuple max) =>
            new HRegion(Regions().Where(a => a.Get(features.ToString()) is double v && v >= min.D && v <= max.D));

        public HTuple Area => HTuple.Of(Regions().Select(a => a.Area));
    }

    [Serializable]
    public class HImage : HObject
    {
        public HImage()
        {
        }

        public HImage(string fileName) : this(Img.Load(fileName))
        {
        }

        HImage(Img image) => objs.Add(image);

        Img Image => (Img)objs[0];

        public HImage ReduceDomain(HRegion region) => new HImage(new Img(Image.W, Image.H, Image.G, Rgn.Combine(Image.Dom, Rgn.Union(region.Regions()), 0)));

        // domain pixels in the image whose grey value passes keep
        HRegion Select(Func<int, bool> keep)
        {
            var i = Image;
            var d = i.Dom;
            return new HRegion(new[] { Rgn.Build(Math.Max(d.R0, 0), Math.Max(d.C0, 0), Math.Min(d.R0 + d.H, i.H) - 1, Math.Min(d.C0 + d.W, i.W) - 1,
                (r, c) => d.Has(r, c) && keep(i.G[r * i.W + c])) });
        }

        public HRegion Threshold(HTuple minGray, HTuple maxGray) => Select(g => g >= minGray.D && g <= maxGray.D);

        public HRegion BinaryThreshold(string method, string lightDark, out HTuple usedThreshold)
        {
            var hist = new double[256];
            Select(g => hist[g]++ < 0);
            int t = method == "smooth_histo" ? SmoothHisto(hist) : Otsu(hist);
            usedThreshold = t;
            return lightDark == "light" ? Select(g => g > t) : Select(g => g <= t);
        }

        // between-class variance of g <= t and g > t
        static int Otsu(double[] h)
        {
            double n = h.Sum(), s = Enumerable.Range(0, 256).Sum(i => i * h[i]);
            return Middle(Enumerable.Range(0, 256).Select(t =>
            {
                double w = h.Take(t + 1).Sum(), m = Enumerable.Range(0, t + 1).Sum(i => i * h[i]), d = m / w - (s - m) / (n - w);
                return w == 0 || w == n ? -1 : w * (n - w) * d * d;
            }).ToArray(), 0, 255);
        }

        // smooth until at most two peaks remain, then the minimum between them
        static int SmoothHisto(double[] h)
        {
            for (int it = 0; it < 100000 && Peaks(h).Count > 2; it++)
                h = Enumerable.Range(0, 256).Select(i => (h[Math.Max(i - 1, 0)] + 2 * h[i] + h[Math.Min(i + 1, 255)]) / 4).ToArray();
            var p = Peaks(h);
            return p.Count == 2 ? Middle(h.Select(x => -x).ToArray(), p[0], p[1]) : p.Count == 1 ? p[0] : 128;
        }

        // middle of the first run of maxima in v[from..to]
        static int Middle(double[] v, int from, int to)
        {
            double best = v.Skip(from).Take(to - from + 1).Max(), e = 1e-12 * Math.Abs(best);
            int lo = Array.FindIndex(v, from, x => x >= best - e), hi = lo;
            while (hi < to && v[hi + 1] >= best - e)
                hi++;
            return (lo + hi) / 2;
        }

        // local maxima; a flat top counts once
        static List<int> Peaks(double[] h) =>
            Enumerable.Range(0, 256).Where(i => h[i] > (i > 0 ? h[i - 1] : 0) && h[i] >= (i < 255 ? h[i + 1] : 0)).ToList();
    }

    [Serializable]
    public class HXLD : HObject
    {
        public HXLD(HObject obj) : base(obj)
        {
        }
    }
}
