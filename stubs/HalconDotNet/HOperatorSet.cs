// Stand-in replacing HALCON's .NET interface (HalconDotNet): the operators called through HOperatorSet.
using System;
using System.Linq;

namespace HalconDotNet
{
    public static class HOperatorSet
    {
        static HWindow Window(HTuple t) => (HWindow)t.v[0];

        static HTuple Per<T>(HObject o, Func<Rgn, T> f) => HTuple.Of(o.Regions().Select(f));

        public static void SetDraw(HTuple windowHandle, HTuple mode) => Window(windowHandle).SetDraw(mode.ToString());

        public static void SetColor(HTuple windowHandle, HTuple color) => Window(windowHandle).SetColor(color.ToString());

        public static void DispCircle(HTuple windowHandle, HTuple row, HTuple column, HTuple radius) => Window(windowHandle).DispCircle(row, column, radius);

        // one polyline: along the angle, back to the centre, across it
        public static void GenCrossContourXld(out HObject cross, HTuple row, HTuple column, HTuple size, HTuple angle)
        {
            // Only the first point is used, so this stub makes one cross, while HALCON makes one
            // cross contour for each input point.
            double r = row, k = column, h = size.D / 2, s = Math.Sin(angle), c = Math.Cos(angle);
            cross = new HXLD(new HObject());
            cross.objs.Add(new Xld(new[] { r + h * s, r - h * s, r, r - h * c, r + h * c }, new[] { k - h * c, k + h * c, k, k - h * s, k + h * s }));
        }

        public static void VectorAngleToRigid(HTuple row1, HTuple column1, HTuple angle1, HTuple row2, HTuple column2, HTuple angle2, out HTuple homMat2D)
        {
            double a = angle2.D - angle1.D, co = Math.Cos(a), si = Math.Sin(a);
            homMat2D = new HTuple(co, -si, row2.D - co * row1.D + si * column1.D, si, co, column2.D - si * row1.D - co * column1.D);
        }

        public static void AffineTransRegion(HObject region, out HObject regionAffineTrans, HTuple homMat2D, HTuple interpolate)
        {
            // The interpolate argument is ignored in this stub, while HALCON uses it to choose how
            // the transformed region is sampled.
            var m = Enumerable.Range(0, 6).Select(homMat2D.Dbl).ToArray();
            regionAffineTrans = new HRegion(region.Regions().Select(a => a.Affine(m)));
        }

        public static void CountObj(HObject objects, out HTuple number) => number = objects.objs.Count;

        public static void Union1(HObject region, out HObject regionUnion) => regionUnion = new HRegion(region).Union1();

        public static void Connection(HObject region, out HObject connectedRegions) => connectedRegions = new HRegion(region).Connection();

        public static void SelectObj(HObject objects, out HObject objectSelected, HTuple index)
        {
            objectSelected = new HObject();
            objectSelected.objs.Add(objects.objs[(int)index - 1]);
        }

        public static void GenCircle(out HObject circle, HTuple row, HTuple column, HTuple radius) => circle = new HRegion(new[] { Rgn.Circle(row, column, radius) });

        // three values per region
        static void Split(HObject o, Func<Rgn, double[]> f, out HTuple a, out HTuple b, out HTuple c)
        {
            var v = o.Regions().Select(f).ToList();
            a = HTuple.Of(v.Select(x => x[0]));
            b = HTuple.Of(v.Select(x => x[1]));
            c = HTuple.Of(v.Select(x => x[2]));
        }

        public static void AreaCenter(HObject regions, out HTuple area, out HTuple row, out HTuple column) => Split(regions, a => a.Moments(), out area, out row, out column);

        public static void SmallestCircle(HObject regions, out HTuple row, out HTuple column, out HTuple radius) => Split(regions, a => a.Circle(), out row, out column, out radius);

        public static void Circularity(HObject regions, out HTuple circularity) => circularity = Per(regions, a => a.Circularity());

        public static void Compactness(HObject regions, out HTuple compactness) => compactness = Per(regions, a => a.Compactness());

        public static void Convexity(HObject regions, out HTuple convexity) => convexity = Per(regions, a => a.Convexity());

        public static void Rectangularity(HObject regions, out HTuple rectangularity) => rectangularity = Per(regions, a => a.Rectangularity());

        public static void OrientationRegion(HObject regions, out HTuple phi) => phi = Per(regions, a => a.Phi());

        public static void HeightWidthRatio(HObject regions, out HTuple height, out HTuple width, out HTuple ratio) =>
            Split(regions, a => new[] { a.H, a.W, a.W == 0 ? 0 : (double)a.H / a.W }, out height, out width, out ratio);
    }
}
