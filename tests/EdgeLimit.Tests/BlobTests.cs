/*
 * Checks a run with one "分割区域" step on an image of four drawn rectangles. The blob areas must come
 * out as the rectangles' pixel counts (20x10, 30x20, 30x10 and 60x40) in the order 600, 200, 300,
 * 2400. The first blob's measures must be those of the 30 x 20 rectangle, and its centre must be
 * published as the "点位置" output.
 */
using System.Drawing;
using System.Linq;
using QT.VisionWindow.Model;
using Xunit;
using ZenviNo;

namespace EdgeLimitTests
{
    public class BlobTests
    {
        [Fact]
        public void BlobsAreMeasuredSortedByAreaThenRowBandsAndColumnsAndTheFirstIsPublished()
        {
            Host host = Host.Join(Host.Draw(new Rectangle(10, 10, 20, 10), new Rectangle(40, 10, 30, 20), new Rectangle(190, 10, 30, 10), new Rectangle(80, 80, 60, 40)));
            host.module.L_prePorcessing.Add(new ItemType("分割区域", "分割区域1", new Connection()));
            Assert.Equal("OK", host.Run());

            Assert.Equal(new double[] { 600, 200, 300, 2400 }, host.module.L_resultBlob.Select(blob => blob.Area));
            EdgeBlobResult first = host.module.L_resultBlob[0];
            // That rectangle covers rows 10..29 and columns 40..69, so the mean row is 19.5 and
            // the mean column is 54.5.
            Assert.Equal((19.5, 54.5, 30.0, 20.0, 0.0), (first.Row, first.Col, first.cirwith, first.cirheigh, first.cirphi));
            // 17.335 is half the diagonal between opposite corner pixel centres: sqrt(14.5² +
            // 9.5²) = sqrt(300.5).
            Assert.Equal((17.335, 1.0, 1.0), (first.CircumcircleRadius, first.convexity, first.Rectangularity));
            XYU pose = (XYU)host.Output("点位置");
            // The pose carries the row in X and the column in Y.
            Assert.Equal((19.5, 54.5, 0.0), (pose.Point.X, pose.Point.Y, pose.U));
        }
    }
}
