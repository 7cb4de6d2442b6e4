using System.Drawing;
using Xunit;
using ZenviNo;

namespace EdgeLimitTests
{
    public class ThresholdTests
    {
        [Fact]
        public void FixedLimitsKeepTheGreyValuesBetweenThem()
        {
            Host host = Host.Join(Host.Paint(graphics =>
            {
                graphics.FillRectangle(Host.Dark, 20, 20, 30, 20);
                graphics.FillRectangle(new SolidBrush(Color.FromArgb(120, 120, 120)), 100, 20, 40, 20);
            }));
            // Only the grey-120 block lies between the limits, so its 40 x 20 area (800) is all
            // that remains.
            host.module.minThreshold = 100;
            host.module.maxThreshold = 200;
            host.Run();
            Assert.Equal(800, host.module.L_resultBlob[0].Area);
        }

        [Theory]
        [InlineData("max_separability")]
        [InlineData("smooth_histo")]
        public void BinaryThresholdKeepsTheDarkOrTheLightSide(string method)
        {
            Host host = Host.Join(Host.Draw(new Rectangle(50, 40, 60, 40)));
            host.module.searchThreshtype = Threshtype.BinaryThreshold;
            host.module.Method = method;
            // The dark side is just the 60 x 40 rectangle (2400), and that yields OK.
            Assert.Equal("OK", host.Run());
            Assert.Equal(2400, host.module.L_resultBlob[0].Area);
            // Light: the rest of the search rectangle within the image (151 rows by 251 columns).
            host.module.Lighdark = "light";
            Assert.Equal("NG", host.Run());
            Assert.Equal(151 * 251 - 2400, host.module.L_resultBlob[0].Area);
        }
    }
}
