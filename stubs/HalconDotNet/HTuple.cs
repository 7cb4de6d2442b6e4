// Stand-in replacing HALCON's .NET interface (HalconDotNet): the tuple of control values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace HalconDotNet
{
    [Serializable]
    public class HTuple
    {
        internal readonly object[] v;

        public HTuple(int value) => v = new object[] { value };

        public HTuple(double value) => v = new object[] { value };

        public HTuple(string value) => v = new object[] { value };

        public HTuple(params double[] values) => v = values.Cast<object>().ToArray();

        HTuple(object[] values) => v = values;

        internal static HTuple Of<T>(IEnumerable<T> values) => new HTuple(values.Cast<object>().ToArray());

        internal double Dbl(int i) => Convert.ToDouble(v[i], CultureInfo.InvariantCulture);

        public static implicit operator HTuple(int value) => new HTuple(value);

        public static implicit operator HTuple(double value) => new HTuple(value);

        public static implicit operator HTuple(string value) => new HTuple(value);

        public static implicit operator int(HTuple t) => Convert.ToInt32(t.v[0], CultureInfo.InvariantCulture);

        public static implicit operator double(HTuple t) => t.D;

        // element-wise; int - int stays int
        public static HTuple operator -(HTuple a, HTuple b)
        {
            int n = a.Length == 0 || b.Length == 0 ? 0 : Math.Max(a.Length, b.Length);
            var r = new object[n];
            for (int i = 0; i < n; i++)
            {
                int j = a.Length == 1 ? 0 : i, k = b.Length == 1 ? 0 : i;
                r[i] = a.v[j] is int x && b.v[k] is int y ? x - y : (object)(a.Dbl(j) - b.Dbl(k));
            }
            return new HTuple(r);
        }

        public double D => Dbl(0);

        public int Length => v.Length;

        public HTuple this[int index] => new HTuple(new[] { v[index] });

        public override string ToString()
        {
            var s = v.Select(x => Convert.ToString(x, CultureInfo.InvariantCulture));
            return v.Length == 1 ? s.First() : "[" + string.Join(",", s) + "]";
        }
    }
}
