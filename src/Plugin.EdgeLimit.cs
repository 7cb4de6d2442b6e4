/*
 * Holds settings for region operations as serializable classes that derive from EdgeitemBase, with
 * only field defaults and empty constructors. The set-style operations (union, connection,
 * difference, intersection, symmetric difference, fill) each carry a single string field, temp.
 * The morphology operations carry a structuring-element kind, a rectangle size, an ElementSize and
 * area limits. SelectShape carries a selection key plus an upper and lower limit for each feature.
 */
using QT.VisionWindow;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using VisionControls;

namespace ZenviNo
{
    /// <summary>
    /// Serializable lets runtime serializers write every field of the object, so renaming, retyping
    /// or removing a field changes the stored shape.
    /// </summary>
    [Serializable]
    internal class Union : EdgeitemBase
    {
        internal string temp = "";

        public Union()
        {

        }

    }
    [Serializable]
    internal class Connection : EdgeitemBase
    {
        internal string temp = "";

        public Connection()
        {

        }

    }
    [Serializable]
    internal class Difference : EdgeitemBase
    {
        internal string temp = "";

        public Difference()
        {

        }

    }
    [Serializable]
    internal class Intersection : EdgeitemBase
    {
        internal string temp = "";

        public Intersection()
        {

        }

    }
    [Serializable]
    internal class Symm_difference : EdgeitemBase
    {
        internal string temp = "";

        public Symm_difference()
        {

        }

    }
    [Serializable]
    internal class Fill : EdgeitemBase
    {
        internal string temp = "";

        public Fill()
        {

        }

    }
    //腐蚀
    [Serializable]
    internal class Erosion : EdgeitemBase
    {
        /// <summary>
        /// Defaults are a circle element with ElementSize 3, a 5 by 5 rectangle and a single
        /// AreaSize of 5. Dilation, Open and Close hold a MinArea/MaxArea pair instead of AreaSize.
        /// </summary>
        internal erosiontype eytype = erosiontype.cicle;
        internal int rectwidth = 5;
        internal int rectheight = 5;
        internal double ElementSize = 3;
        internal int AreaSize = 5;
        public Erosion()
        {

        }

    }
    //膨胀
    [Serializable]
    internal class Dilation : EdgeitemBase
    {
        internal erosiontype eytype = erosiontype.cicle;
        internal int rectwidth = 5;
        internal int rectheight = 5;
        /// <summary>
        /// ElementSize defaults to 1 here, not the 3 that Erosion uses. The area window defaults to
        /// MinArea 1 and MaxArea 50.
        /// </summary>
        internal double ElementSize = 1;
        internal int MinArea = 1;
        internal int MaxArea = 50;
        public Dilation()
        {

        }

    }
    //Open
    [Serializable]
    internal class Open : EdgeitemBase
    {
        internal erosiontype eytype = erosiontype.cicle;
        internal int rectwidth = 5;
        internal int rectheight = 5;
        internal double ElementSize = 1;
        internal int MinArea = 1;
        internal int MaxArea = 50;
        public Open()
        {

        }

    }
    //Close
    [Serializable]
    internal class Close : EdgeitemBase
    {
        internal erosiontype eytype = erosiontype.cicle;
        internal int rectwidth = 5;
        internal int rectheight = 5;
        internal double ElementSize = 1;
        internal int MinArea = 1;
        internal int MaxArea = 50;
        public Close()
        {

        }

    }
    [Serializable]
    internal class SelectShape : EdgeitemBase
    {



        // 根据区域的大小 根据子区域的行和列坐标（左上角的坐标），根据子区域的圆度 球状系数 凸度 矩形度 椭圆的长轴和短轴的比值 外边界圆的半径
        // 根据子区域的最小外接矩形的方向的长度和宽度进行筛选
        internal string SelectType = "area";
        /// <summary>
        /// Area, row and column each default to a window from 10 (down) to 100 (up).
        /// </summary>
        internal double AreaUpLimit = 100;//筛选的继续范围
        internal double AreaDownLimit = 10;
        internal double RowUpLimit = 100;
        internal double RowDownLimit = 10;
        internal double ColumnUpLimit = 100;
        internal double ColumnDownLimit = 10;//根据子区域的圆度 球状系数 凸度 矩形度 椭圆的长轴和短轴的比值 外边界圆的半径
        /// <summary>
        /// Every pair from circularity through phi defaults to DownLimit 0.0 and UpLimit 1.0.
        /// </summary>
        internal double circularityUpLimit = 1.0d;
        internal double circularityDownLimit = 0.0d;
        internal double compactnessUpLimit = 1.0d;
        internal double compactnessDownLimit = 0.0d;
        internal double convexityUpLimit = 1.0d;
        internal double convexityDownLimit = 0.0d;
        internal double rectangularityUpLimit = 1.0d;
        internal double rectangularityDownLimit = 0.0d;
        internal double raUpLimit = 1.0d;
        internal double raDownLimit = 0.0d;
        internal double widthUpLimit = 1.0d;
        internal double widthDownLimit = 0.0d;
        internal double heightUpLimit = 1.0d;
        internal double heightDownLimit = 0.0d;
        internal double phiUpLimit = 1.0d;
        internal double phiDownLimit = 0.0d;


        public SelectShape()
        {
        }
    }
}
