using System.Drawing;
using System.Linq;
using Xunit;
using ZenviNo;

namespace EdgeLimitTests
{
    public class StepTests
    {
        // A: 60 x 40 with a 10 x 10 hole (2300), B: 20 x 20 (400), C: a 1 x 30 line (30).
        static void Check(int count, double area, params ItemType[] steps)
        {
            Host host = Host.Join(Host.Paint(graphics =>
            {
                graphics.FillRectangle(Host.Dark, 20, 20, 60, 40);
                graphics.FillRectangle(Brushes.White, 40, 35, 10, 10);
                graphics.FillRectangle(Host.Dark, 120, 20, 20, 20);
                graphics.FillRectangle(Host.Dark, 160, 20, 1, 30);
            }));
            host.module.L_prePorcessing.AddRange(steps);
            host.Run();
            Assert.Equal((count, area), (host.module.L_resultBlob.Count, host.module.L_resultBlob.Sum(blob => blob.Area)));
        }

        static ItemType Step(string type, EdgeitemBase item = null, bool enable = true)
        {
            // The step type doubles as its item name.
            return new ItemType(type, type, item) { enable = enable };
        }

        [Fact]
        public void EachStepKindChangesTheRegionsAsItsCaseSays()
        {
            // Untouched, the shapes total 2300 + 400 + 30 = 2730.
            Check(1, 2730, Step("合并区域"));
            Check(3, 2730, Step("分割区域"));
            Check(1, 2300, Step("区域相减"));
            Check(1, 0, Step("区域相交"));
            Check(1, 2730, Step("区域补集"));
            // Circle of radius 1: the line goes, and so do the four outer corners of A and B.
            Check(1, 2296 + 396, Step("区域开运算", new Open()));
            Check(1, 2400 + 400 + 30, Step("区域闭运算", new Close { eytype = erosiontype.rect, rectwidth = 11, rectheight = 11 }));
            // Filling the 10 x 10 hole restores A to its full 60 x 40 (2400).
            Check(1, 2400 + 400 + 30, Step("填充区域"));
            // A shrinks to 58 x 38 (2204), its hole grows to 12 x 12 (144), B becomes 18 x 18 and
            // the line vanishes.
            Check(1, 2204 - 144 + 324, Step("区域腐蚀", new Erosion { eytype = erosiontype.rect, rectwidth = 3, rectheight = 3 }));
            Check(1, 2600 - 64 + 480 + 92, Step("区域膨胀", new Dilation()));
            Check(1, 30, Step("特征筛选", new SelectShape()));
        }

        [Fact]
        public void DisabledStepsAreSkippedAndStepsRunInListOrder()
        {
            Erosion erosion = new Erosion { eytype = erosiontype.rect, rectwidth = 3, rectheight = 3 };
            Dilation dilation = new Dilation { eytype = erosiontype.rect, rectwidth = 3, rectheight = 3 };
            Check(1, 2730, Step("区域相交", null, false));
            // Eroding first removes the line for good, so dilating restores only A and B: 2300 +
            // 400.
            Check(1, 2700, Step("区域腐蚀", erosion), Step("区域膨胀", dilation));
            // Dilating first keeps the line, and eroding then returns every shape to its size:
            // 2730.
            Check(1, 2730, Step("区域膨胀", dilation), Step("区域腐蚀", erosion));
        }
    }
}
