// Stand-in for the ViewWindow control (a HALCON image window with ROIs): it shows an image,
// the objects displayed on it and its ROIs. ROIs are not edited with the mouse here.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HalconDotNet;
using ViewWindow.Model;

namespace ViewWindow
{
    public class HWindow_Final : UserControl
    {
        readonly HWindowControl hWindowControl = new HWindowControl { Dock = DockStyle.Fill };
        public ROIWindow viewWindow;

        public HWindow_Final()
        {
            Controls.Add(hWindowControl);
            viewWindow = new ROIWindow(hWindowControl.HalconWindow);
        }

        public HWindowControl getHWindowControl()
        {
            return hWindowControl;
        }

        /// <summary>Shows the image alone, then the ROIs of the window over it.</summary>
        public void HobjectToHimage(HObject image)
        {
            hWindowControl.HalconWindow.ClearWindow();
            hWindowControl.HalconWindow.DispObj(image);
            viewWindow.displayROI(viewWindow.regions);
        }

        public void DispObj(HObject obj, string color)
        {
            hWindowControl.HalconWindow.SetColor(color);
            hWindowControl.HalconWindow.DispObj(obj);
        }
    }
}

namespace ViewWindow.Model
{
    /// <summary>Adds ROIs to a list and draws the list it was last given.</summary>
    public class ROIWindow
    {
        readonly HWindow window;
        internal List<ROI> regions = new List<ROI>();

        internal ROIWindow(HWindow window)
        {
            this.window = window;
        }

        public void genRect1(double row1, double col1, double row2, double col2, ref List<ROI> rois)
        {
            rois.Add(new ROI(row1, col1, row2, col2));
            displayROI(rois);
        }

        public void genRect2(double row, double col, double phi, double length1, double length2, ref List<ROI> rois)
        {
            rois.Add(new ROI(row, col, phi, length1, length2));
            displayROI(rois);
        }

        public void displayROI(List<ROI> rois)
        {
            regions = rois;
            window.SetDraw("margin");
            window.SetColor("green");
            foreach (ROI roi in rois)
                window.DispObj(roi.getRegion());
        }
    }

    /// <summary>A rectangle1 (row1, col1, row2, col2) or a rectangle2 (row, col, phi, len1, len2).</summary>
    [Serializable]
    public class ROI
    {
        readonly double[] data;

        public ROI(params double[] data)
        {
            this.data = data;
        }

        public HTuple getModelData()
        {
            return new HTuple(data);
        }

        public HRegion getRegion()
        {
            HRegion region = new HRegion();
            if (data.Length == 4)
                region.GenRectangle2((data[0] + data[2]) / 2, (data[1] + data[3]) / 2, 0, (data[3] - data[1]) / 2, (data[2] - data[0]) / 2);
            else
                region.GenRectangle2(data[0], data[1], data[2], data[3], data[4]);
            return region;
        }
    }
}
