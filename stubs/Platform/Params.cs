// Stand-in for the vision platform that hosts this module: its parameter and result types.
using System;

namespace Tool.Param
{
    public enum DataType { HImage, Bool, Double, XYU, HRegion, Region, RegionList, xld }

    public enum RegionType { Rectangle1, WholeImage, Xld }

    public enum SortMode { Row }

    [Serializable]
    public class ModuleParam
    {
        public string ModuleName;
    }
}

namespace QT.VisionWindow.Model
{
    [Serializable]
    public struct PointXY
    {
        public double X;
        public double Y;
    }

    [Serializable]
    public class XYU
    {
        public PointXY Point;
        public double U;

        public override string ToString()
        {
            return FormattableString.Invariant($"{Point.X},{Point.Y},{U}");
        }
    }

    [Serializable]
    public class CommonResult
    {
        public string str;
    }
}
