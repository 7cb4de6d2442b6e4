/*
 * Declares serializable data types: a struct pairing one Halcon region with its position and shape
 * measures, enums naming threshold, fill and erosion choices, and an item holding a selection type
 * with area bounds.
 */
using System;
using HalconDotNet;

namespace ZenviNo
{
    [Serializable]
    public struct EdgeBlobResult
    {
        public HObject region;
        public double Row;
        public double Col;
        public double Area;
        public double CircumcircleRadius;
        public double circularity;
        public double compactness;
        public double convexity;
        public double Rectangularity;
        public double cirwith;
        public double cirheigh;
        public double cirphi;
    }

    [Serializable]
    internal enum Threshtype
    {
        threshold,
        BinaryThreshold
    }

    [Serializable]
    internal enum FillMode
    {
        Fill,
        Margin
    }

    [Serializable]
    internal enum erosiontype
    {
        rect,
        cicle
    }

    [Serializable]
    internal struct SelectItem
    {
        internal string SelectType;
        /// <summary>
        /// These bounds are long, so they hold whole numbers, while EdgeBlobResult stores Area as a
        /// double.
        /// </summary>
        internal long AreaUpLimit;
        internal long AreaDownLimit;
    }
}
