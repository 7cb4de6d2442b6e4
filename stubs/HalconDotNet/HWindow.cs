// Stand-in replacing HALCON's .NET interface (HalconDotNet): a window that paints into a bitmap.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace HalconDotNet
{
    public class HWindow
    {
        Bitmap image = new Bitmap(640, 480);
        readonly Control owner;
        bool fill;
        Color color = Color.White;

        internal HWindow(Control owner) => this.owner = owner;

        public static implicit operator HTuple(HWindow w) => HTuple.Of(new[] { w });

        /// <summary>
        /// Any mode other than "fill" draws margins in this stub, while HALCON's set_draw accepts
        /// only "fill" and "margin" and raises an error for any other mode.
        /// </summary>
        public void SetDraw(string mode) => fill = mode == "fill";

        public void SetColor(string color)
        {
            var c = Color.FromName(color.Replace(" ", ""));
            // A color name that System.Drawing does not know gives white in this stub, while
            // HALCON's set_color raises an error.
            this.color = c.IsKnownColor ? c : Color.White;
        }

        public void ClearWindow() => Paint(g => g.Clear(Color.Black));

        internal void DispCircle(double row, double column, double radius) => Paint(g =>
        {
            var rect = new RectangleF((float)(column - radius + 0.5), (float)(row - radius + 0.5), (float)(2 * radius), (float)(2 * radius));
            if (fill)
                g.FillEllipse(new SolidBrush(color), rect);
            else
                g.DrawEllipse(new Pen(color), rect);
        });

        // images in grey; regions filled or their border pixels; contours as lines
        public void DispObj(HObject obj)
        {
            foreach (var o in obj.objs)
            {
                if (o is Img i)
                {
                    if (image.Width != i.W || image.Height != i.H)
                        image = new Bitmap(i.W, i.H);
                    for (int k = 0; k < i.G.Length; k++)
                        image.SetPixel(k % i.W, k / i.W, Color.FromArgb(i.G[k], i.G[k], i.G[k]));
                }
                if (o is Rgn a)
                    for (int r = Math.Max(a.R0, 0); r < Math.Min(a.R0 + a.H, image.Height); r++)
                        for (int c = Math.Max(a.C0, 0); c < Math.Min(a.C0 + a.W, image.Width); c++)
                            if (a.Has(r, c) && (fill || !a.Has(r - 1, c) || !a.Has(r + 1, c) || !a.Has(r, c - 1) || !a.Has(r, c + 1)))
                                image.SetPixel(c, r, color);
                if (o is Xld x)
                    Paint(g => g.DrawLines(new Pen(color), x.R.Select((r, k) => new PointF((float)x.C[k] + 0.5f, (float)r + 0.5f)).ToArray()));
            }
            Paint(g => { });
        }

        // the control shows a copy, zoomed to fit
        void Paint(Action<Graphics> draw)
        {
            using (var g = Graphics.FromImage(image))
                draw(g);
            var copy = (Image)image.Clone();
            if (owner.InvokeRequired)
                owner.BeginInvoke((MethodInvoker)(() => owner.BackgroundImage = copy));
            else
                owner.BackgroundImage = copy;
        }
    }

    public class HWindowControl : UserControl
    {
        public HWindowControl()
        {
            DoubleBuffered = true;
            BackColor = Color.Black;
            BackgroundImageLayout = ImageLayout.Zoom;
            HalconWindow = new HWindow(this);
        }

        public HWindow HalconWindow { get; }
    }
}
