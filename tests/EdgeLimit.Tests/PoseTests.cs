using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZenviNo;

namespace EdgeLimitTests
{
    public class PoseTests
    {
        [Theory]
        [InlineData("图像源1.位置集合")]
        [InlineData("图像源1.位置")]
        public void TaughtPoseMovesBothRectanglesWithThePart(string poseLink)
        {
            Host host = Host.Join(Host.Draw(new Rectangle(180, 60, 60, 40)), Host.Pose(80, 210));
            // Both the pose set and the single pose of the source must work as the link.
            host.module.Linkstring0 = poseLink;
            // Getimage and LoadFrom teach the rectangles at the pose 80, 210.
            host.module.Getimage();
            UI_EdgeLimit.Instance.edgeLimit = host.module;
            host.module.LoadFrom();

            // Part and pose move 40 columns to the right, past the taught allowed rectangle.
            host.source.image = Host.Draw(new Rectangle(220, 60, 60, 40));
            host.source.pose = Host.Pose(80, 250);
            Assert.Equal("OK", host.Run());
            host.source.pose = Host.Pose(80, 210);
            // With the old pose the rectangles stay put, and the part at columns 220..279 leaves
            // the allowed one.
            Assert.Equal("NG", host.Run());
        }

        [Fact]
        public void PoseLinkedInTheFormIsTaughtAtOnce()
        {
            Host host = Host.Join(Host.Draw(new Rectangle(180, 60, 60, 40)), Host.Pose(80, 210));
            UI_EdgeLimit.Instance.edgeLimit = host.module;
            UI_EdgeLimit.Instance.linkControls2.Text = "图像源1.位置";
            // Raising TextChanged alone teaches the pose, without LoadFrom.
            typeof(Control).GetMethod("OnTextChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(UI_EdgeLimit.Instance.linkControls2, new object[] { EventArgs.Empty });
            host.source.image = Host.Draw(new Rectangle(220, 60, 60, 40));
            host.source.pose = Host.Pose(80, 250);
            Assert.Equal("OK", host.Run());
        }
    }
}
