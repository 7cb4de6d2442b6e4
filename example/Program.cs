// The platform's part, and no more: one job with an image source, the module loaded from the
// solution file or created as the platform creates it, then the module's form or a run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using HalconDotNet;
using QT.VisionWindow;
using QT.VisionWindow.Forms;
using QT.VisionWindow.Model;
using Tool.Param;
using ZenviNo;

namespace Example
{
    /// <summary>The example's image source: publishes the image and, when given, the pose.</summary>
    class ImageSource : ToolBase
    {
        /// <summary>
        /// The image that ExeModule publishes; Main loads it from the first argument.
        /// </summary>
        internal HImage image;
        /// <summary>
        /// Stays null unless --pose is given, and while it is null ExeModule publishes only the
        /// image.
        /// </summary>
        internal XYU pose;

        /// <summary>
        /// Always returns true. A pose is published twice: alone under 位置 and as a one-element list
        /// under 位置集合, both tagged with the XYU type name.
        /// </summary>
        public override bool ExeModule()
        {
            AddOutPutParam("图像", DataType.HImage.ToString(), image);
            if (pose != null)
            {
                AddOutPutParam("位置", DataType.XYU.ToString(), pose);
                AddOutPutParam("位置集合", DataType.XYU.ToString(), new List<XYU> { pose });
            }
            return true;
        }
    }

    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // The image and solution paths are both required; with fewer arguments the program
            // exits with code 2 before any UI object is created.
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Example.exe IMAGE SOLUTION [--pose ROW,COL,ANGLE] [--form]");
                return 2;
            }
            // The tool and output UI singletons are created, and the job's node is added to the
            // job tree and selected, before the job gets any module.
            UI_Tool.M_instance = new UI_Tool();
            UI_Out.M_instance = new UI_Out();
            Solution.starfrom = true;
            Cthread job = new Cthread("流程1");
            UI_Tool.M_instance.jobView.SelectedNode = UI_Tool.M_instance.jobView.Nodes.Add(job.jobName);

            ImageSource source = new ImageSource { image = new HImage(args[0]) };
            // The test is poseAt > 0, not >= 0, because args[0] is the image path. The value is
            // ROW,COL,ANGLE in invariant culture: --pose 120.5,300,0.1 gives Point.X 120.5 (the
            // row), Point.Y 300 and U 0.1.
            int poseAt = Array.IndexOf(args, "--pose");
            if (poseAt > 0)
            {
                double[] p = args[poseAt + 1].Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                source.pose = new XYU { U = p[2] };
                source.pose.Point.X = p[0];
                source.pose.Point.Y = p[1];
            }
            job.AddModule(source, "图像源1");
            // Run once here so the source's outputs are published even on the --form path, where
            // no job run happens.
            source.ExeModule();

            string solution = args[1];
            ToolBase module;
            string name;
            // An existing solution file holds a serialized module that carries its own name.
            // Otherwise the first ToolBase in EdgeLimit's assembly with Category 模块列表 is created
            // and named by its DisplayName plus 1; First throws if no type matches.
            if (File.Exists(solution))
            {
                using (FileStream stream = File.OpenRead(solution))
                    module = (ToolBase)new BinaryFormatter().Deserialize(stream);
                name = module.ModuleParam.ModuleName;
            }
            else
            {
                // As the platform does: the plug-in's module type is the ToolBase listed under 模块列表.
                Type type = typeof(EdgeLimit).Assembly.GetTypes().First(t => t.IsSubclassOf(typeof(ToolBase))
                    && t.GetCustomAttribute<CategoryAttribute>()?.Category == "模块列表");
                module = (ToolBase)Activator.CreateInstance(type);
                name = type.GetCustomAttribute<DisplayNameAttribute>().DisplayName + "1";
            }
            job.AddModule(module, name);

            if (args.Contains("--form"))
            {
                // The module is cast to EdgeLimit for the form, and Application.Run blocks until
                // the form closes.
                UI_EdgeLimit.Instance.edgeLimit = (EdgeLimit)module;
                Application.Run(UI_EdgeLimit.Instance);
            }
            else
            {
                // Every module runs in job order, so the source runs a second time before the
                // module.
                foreach (ToolBase m in job.modules)
                    m.ExeModule();
                Console.WriteLine(name + ": " + string.Join(",", job.ResultsDic[name].Select(r => r.str)));
                foreach (OutPutParam output in module.Outputs)
                {
                    // A non-string IEnumerable is printed as its items joined by "; ", while
                    // strings, scalars and null are printed whole.
                    IEnumerable list = output.Value as IEnumerable;
                    Console.WriteLine(output.Name + " = " + (list == null || output.Value is string ? output.Value : string.Join("; ", list.Cast<object>())));
                }
            }

            // Both paths end here: the module, with whatever the form or the run changed, is
            // written to the solution path. On a first run this creates the file, so the next
            // start takes the deserialize branch.
            using (FileStream stream = File.Create(solution))
                new BinaryFormatter().Serialize(stream, module);
            return 0;
        }
    }
}
