using System.Drawing;
using Tool.Param;
using Xunit;

namespace EdgeLimitTests
{
    public class RunTests
    {
        [Fact]
        public void PartInsideTheAllowedRectangleIsOkAndOneInTheTwoPixelBandIsNg()
        {
            // The default search rectangle ends at column 250, the allowed one at 248.
            Assert.Equal("OK", Host.Join(Host.Draw(new Rectangle(189, 40, 60, 40))).Run());
            Assert.Equal("NG", Host.Join(Host.Draw(new Rectangle(190, 40, 60, 40))).Run());
        }

        [Fact]
        public void ModuleAddedBeforeTheImageArrivesRunsOnceItDoes()
        {
            // The job starts with no image and gets one before the run.
            Host host = Host.Join(null);
            host.source.image = Host.Draw(new Rectangle(50, 40, 60, 40));
            Assert.Equal("OK", host.Run());
        }

        [Fact]
        public void NothingFoundIsNgAndReturnsFalse()
        {
            // A plain light image has nothing to segment.
            Host host = Host.Join(Host.Draw());
            Assert.Equal("NG,标签分割异常", host.Run());
            Assert.False(host.module.ExeModule());
        }

        [Fact]
        public void NoImageFromTheLinkReturnsFalse()
        {
            Host host = Host.Join(Host.Draw(new Rectangle(50, 40, 60, 40)));
            // The source has no output of this name.
            host.module.Linkstring1 = "图像源1.无";
            Assert.False(host.module.ExeModule());
        }

        [Fact]
        public void MoreThan10000ComponentsReturnsFalse()
        {
            Host host = Host.Join(Host.Paint(graphics =>
            {
                // Dots two pixels apart touch no other dot, even 8-connected: 120 x 160 = 19200
                // components.
                for (int row = 0; row < 240; row += 2)
                    for (int column = 0; column < 320; column += 2)
                        graphics.FillRectangle(Brushes.DimGray, column, row, 1, 1);
            }));
            // The whole image is searched, so every dot counts.
            host.module.searchRegionType = RegionType.WholeImage;
            Assert.False(host.module.ExeModule());
            // Returning false here records no result at all.
            Assert.Empty(host.job.ResultsDic["边缘超限1"]);
        }

        [Fact]
        public void AnExceptionRecordsNg()
        {
            Host host = Host.Join(Host.Draw(new Rectangle(50, 40, 60, 40)));
            // Without a search region the run throws and the module records the exception verdict.
            host.module.L_regions.Clear();
            Assert.Equal("NG,模块运行异常", host.Run());
        }
    }
}
