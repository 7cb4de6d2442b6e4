using System;
using System.Drawing;
using System.IO;
using HalconDotNet;
using QT.VisionWindow;
using QT.VisionWindow.Forms;
using QT.VisionWindow.Model;
using Tool.Param;
using Example;
using Xunit;
using ZenviNo;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EdgeLimitTests
{
    /// <summary>Does the platform's part for a test: a job, an image output, the node selected, the module added.</summary>
    class Host
    {
        internal ImageSource source;
        internal Cthread job;
        internal EdgeLimit module;
        internal static readonly Brush Dark = new SolidBrush(Color.FromArgb(40, 40, 40));

        /// <summary>A 320 x 240 light image with the given dark parts.</summary>
        internal static HImage Draw(params Rectangle[] parts)
        {
            return Paint(graphics =>
            {
                foreach (Rectangle part in parts)
                    graphics.FillRectangle(Dark, part);
            });
        }

        internal static HImage Paint(Action<Graphics> paint)
        {
            // HImage is built from a file, so the drawing goes through a temporary PNG that is
            // deleted once it is loaded.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            using (Bitmap bitmap = new Bitmap(320, 240))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                paint(graphics);
                bitmap.Save(file);
            }
            HImage image = new HImage(file);
            File.Delete(file);
            return image;
        }

        internal static Host Join(HImage image, XYU pose = null, EdgeLimit module = null)
        {
            // The tool form is kept across tests; the output form is new each time.
            UI_Tool.M_instance = UI_Tool.M_instance ?? new UI_Tool();
            UI_Out.M_instance = new UI_Out();
            // A Guid in the job name keeps each test's job distinct.
            Host host = new Host { source = new ImageSource { image = image, pose = pose }, job = new Cthread("流程" + Guid.NewGuid()) };
            // The job's node is selected before any module is added.
            UI_Tool.M_instance.jobView.SelectedNode = UI_Tool.M_instance.jobView.Nodes.Add(host.job.jobName);
            host.job.AddModule(host.source, "图像源1");
            // The source runs once so its outputs exist when the module is added.
            host.source.ExeModule();
            host.module = module ?? new EdgeLimit();
            // Run and Output look the module up by this name.
            host.job.AddModule(host.module, "边缘超限1");
            return host;
        }

        /// <summary>Runs the job's modules in order and gives the module's verdict.</summary>
        internal string Run()
        {
            foreach (ToolBase m in job.modules)
                m.ExeModule();
            // The module's first result entry holds the verdict.
            return job.ResultsDic["边缘超限1"][0].str;
        }

        internal object Output(string name)
        {
            // Every output is asked for as DataType.Double, whatever its name.
            return job.GeOutPutParamByName("边缘超限1." + name, DataType.Double);
        }

        internal static XYU Pose(double row, double column)
        {
            XYU pose = new XYU();
            // X holds the row, Y the column.
            pose.Point.X = row;
            pose.Point.Y = column;
            return pose;
        }
    }
}
