// Stand-in for the vision platform that hosts this module: jobs, modules and their outputs,
// the main window's job tree and message window. Only what the module, its form and the
// example call.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QT.VisionWindow.Forms;
using QT.VisionWindow.Model;
using Tool.Param;
using ViewWindow;

namespace QT.VisionWindow
{
    [Serializable]
    public abstract class ToolBase
    {
        public ModuleParam ModuleParam = new ModuleParam();
        public bool Runtool;
        internal string jobName;
        [NonSerialized]
        List<OutPutParam> outputs;

        protected ToolBase()
        {
            // The platform creates a module inside the job selected in its tree.
            jobName = UI_Tool.M_instance?.jobView.SelectedNode?.Text;
        }

        public abstract bool ExeModule();

        /// <summary>This module's outputs, in the order first published.</summary>
        public List<OutPutParam> Outputs
        {
            get { return outputs ?? (outputs = new List<OutPutParam>()); }
        }

        public void AddOutPutParam(string name, string type, object value)
        {
            OutPutParam output = Outputs.Find(o => o.Name == name);
            if (output == null)
                Outputs.Add(output = new OutPutParam { Name = name });
            output.Type = type;
            output.Value = value;
        }

        public void DelectOutput()
        {
            Outputs.Clear();
        }

        public Cthread GetJoeName()
        {
            return Cthread.FindJobByName(jobName);
        }

        public ImageWindowControl GetImageWindowControl()
        {
            return GetJoeName().imageWindow;
        }
    }

    public class OutPutParam
    {
        public string Name;
        public string Type;
        public object Value;
    }

    /// <summary>A job: its modules run in order; a link "module.output" names an output.</summary>
    public class Cthread
    {
        static readonly List<Cthread> jobs = new List<Cthread>();
        public string jobName;
        public Dictionary<string, List<CommonResult>> ResultsDic = new Dictionary<string, List<CommonResult>>();
        public List<ToolBase> modules = new List<ToolBase>();
        public ImageWindowControl imageWindow = new ImageWindowControl();

        public Cthread(string jobName)
        {
            this.jobName = jobName;
            jobs.Add(this);
        }

        public static Cthread FindJobByName(string jobName)
        {
            return jobs.FindLast(j => j.jobName == jobName);
        }

        public void AddModule(ToolBase module, string moduleName)
        {
            module.ModuleParam.ModuleName = moduleName;
            module.jobName = jobName;
            modules.Add(module);
        }

        public string GetoneImage()
        {
            foreach (ToolBase module in modules)
                foreach (OutPutParam output in module.Outputs)
                    if (output.Type == DataType.HImage.ToString())
                        return module.ModuleParam.ModuleName + "." + output.Name;
            return null;
        }

        public object GeOutPutParamByName(string link, DataType type)
        {
            int dot = link.LastIndexOf('.');
            ToolBase module = modules.Find(m => m.ModuleParam.ModuleName == link.Substring(0, Math.Max(dot, 0)));
            return module?.Outputs.Find(o => o.Name == link.Substring(dot + 1))?.Value;
        }
    }

    public static class Solution
    {
        public static bool starfrom;
    }

    public static class Log
    {
        public static void SaveError(Exception ex)
        {
            Console.Error.WriteLine(ex);
        }
    }
}

namespace QT.VisionWindow.Forms
{
    /// <summary>The platform's tool window: one node in jobView per job.</summary>
    public class UI_Tool : Form
    {
        public static UI_Tool M_instance;
        public TreeView jobView = new TreeView { Dock = DockStyle.Fill };

        public UI_Tool()
        {
            Controls.Add(jobView);
        }
    }

    /// <summary>The platform's message window: prints each message.</summary>
    public class UI_Out
    {
        public static UI_Out M_instance;

        public void Output(string text, Color color)
        {
            Console.WriteLine(text);
        }

        public void OutputMsg(string text, Color color)
        {
            Console.WriteLine(text);
        }
    }

    /// <summary>The job's image window on the platform's main form.</summary>
    public class ImageWindowControl
    {
        public HWindow_Final hwc_imageWindow = new HWindow_Final();
    }
}
