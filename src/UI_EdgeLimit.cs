/*
 * A single settings form that edits one EdgeLimit module: every control handler writes straight
 * into the module's fields, so edgeLimit must be assigned before the form is shown. When shown,
 * the form puts the module's link strings into the link controls, calls the module's LoadFrom,
 * shows regions and fetches the image. Preprocessing steps appear as rows of dataGridView1 and are
 * matched to the module's steps by the name in column 2. The selected step's non-public instance
 * fields are listed in dataGridView2 and written back by reflection. The run button wraps one
 * ExeModule call in Runtool, and clicks on the result grid are passed to the module.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tool.Param;

namespace ZenviNo
{
    /// <summary>
    /// 边缘超限设置界面
    /// </summary>
    public partial class UI_EdgeLimit : Form
    {
        /// <summary>
        /// Reused by Instance until it is disposed, which closing a form does, so a closed form is
        /// replaced by a new one rather than shown again.
        /// </summary>
        static UI_EdgeLimit instance;
        /// <summary>
        /// The module this form edits. The caller sets it before showing the form.
        /// </summary>
        public EdgeLimit edgeLimit;
        internal List<ViewWindow.Model.ROI> regions;
        // The step kinds by the names ExeModule's switch uses.
        static readonly Dictionary<string, Type> stepTypes = new Dictionary<string, Type>
        {
            { "合并区域", typeof(Union) }, { "分割区域", typeof(Connection) }, { "区域相减", typeof(Difference) },
            { "区域相交", typeof(Intersection) }, { "区域补集", typeof(Symm_difference) }, { "区域开运算", typeof(Open) },
            { "区域闭运算", typeof(Close) }, { "填充区域", typeof(Fill) }, { "区域腐蚀", typeof(Erosion) },
            { "区域膨胀", typeof(Dilation) }, { "特征筛选", typeof(SelectShape) }
        };

        public static UI_EdgeLimit Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                    instance = new UI_EdgeLimit();
                return instance;
            }
        }

        /// <summary>
        /// Private, so every caller goes through Instance. The first step kind is selected here so
        /// button1 always has a type to add.
        /// </summary>
        UI_EdgeLimit()
        {
            InitializeComponent();
            comboBox1.Items.AddRange(stepTypes.Keys.ToArray());
            comboBox1.SelectedIndex = 0;
        }

        private void UI_EdgeLimit_Shown(object sender, EventArgs e)
        {
            // Linkstring1 feeds the image link and Linkstring0 the pose link; a changed Text
            // raises linkControls_TextChanged, so the image is fetched and a pose link is taught
            // as the form opens.
            linkControls1.Text = edgeLimit.Linkstring1;
            linkControls2.Text = edgeLimit.Linkstring0;
            edgeLimit.LoadFrom();
            // The grid selects a row as it is added, before its name is set: show the selection now.
            dataGridView1_SelectionChanged(dataGridView1, e);
            hWindow_Final1.viewWindow.displayROI(regions);
            edgeLimit.Getimage();
        }

        private void linkControls_TextChanged(object sender, EventArgs e)
        {
            // An empty control stores null rather than "", so clearing a link removes it from the
            // module.
            string link = ((Control)sender).Text == "" ? null : ((Control)sender).Text;
            if (sender == linkControls1)
                edgeLimit.Linkstring1 = link;
            else
                edgeLimit.Linkstring0 = link;
            edgeLimit.Getimage();
            // A newly linked pose is taught at once, as it is when the form opens.
            if (sender == linkControls2)
                edgeLimit.DataUp();
        }

        private void cRadioBox1_CheckedChanged(object sender, EventArgs e)
        {
            // cRadioBox2 has no handler of its own: both buttons share one container, so checking
            // it unchecks cRadioBox1 and this handler stores Rectangle1.
            edgeLimit.searchRegionType = cRadioBox1.Checked ? RegionType.WholeImage : RegionType.Rectangle1;
        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is cast straight to Threshtype, so the enum order must match the items: 0
            // is threshold, 1 is BinaryThreshold. Index 0 shows the min/max panel, and any other
            // index shows the method and dark/light panel.
            edgeLimit.searchThreshtype = (Threshtype)comboBox3.SelectedIndex;
            Panel shown = comboBox3.SelectedIndex == 0 ? erzhihua : junzhier;
            erzhihua.Visible = shown == erzhihua;
            junzhier.Visible = shown == junzhier;
            shown.Parent = panel16;
            shown.Dock = DockStyle.Fill;
        }

        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
            if (sender == trackBar1)
            {
                edgeLimit.minThreshold = trackBar1.Value;
                textBox2.Text = trackBar1.Value.ToString();
            }
            else
            {
                edgeLimit.maxThreshold = trackBar2.Value;
                textBox3.Text = trackBar2.Value.ToString();
            }
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            TrackBar trackBar = sender == textBox2 ? trackBar1 : trackBar2;
            int value;
            // Only whole numbers within the track bar's range, 0 to 255, are taken; other text
            // changes neither the bar nor the threshold. Typing 010 when the bar is at 5 sets it
            // to 10, its ValueChanged rewrites the box as 10, and the repeated TextChanged stops
            // because the value no longer changes.
            if (int.TryParse(((TextBox)sender).Text, out value) && value >= trackBar.Minimum && value <= trackBar.Maximum)
                trackBar.Value = value;
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            edgeLimit.Method = (string)comboBox2.SelectedItem;
        }

        private void comboBox9_SelectedIndexChanged(object sender, EventArgs e)
        {
            edgeLimit.Lighdark = (string)comboBox9.SelectedItem;
        }

        private void cCheckBox2_CheckedChanged(object sender, EventArgs e)
        {
            edgeLimit.regionDrawMode = cCheckBox2.Checked ? FillMode.Fill : FillMode.Margin;
        }

        private void cCheckBox3_CheckedChanged(object sender, EventArgs e)
        {
            edgeLimit.displaySearchRegion = cCheckBox3.Checked;
        }

        private void cCheckBox4_CheckedChanged(object sender, EventArgs e)
        {
            edgeLimit.displayCross = cCheckBox4.Checked;
        }

        /// <summary>
        /// 添加预处理步骤
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string type = (string)comboBox1.SelectedItem;
            // The first free number is used, so with 合并区域1 and 合并区域3 present the new step is
            // 合并区域2.
            int n = 1;
            while (edgeLimit.FindItemByName(type + n) != null)
                n++;
            edgeLimit.L_prePorcessing.Add(new ItemType(type, type + n, (EdgeitemBase)Activator.CreateInstance(stepTypes[type])));
            int index = dataGridView1.Rows.Add(true, type, type + n);
            dataGridView1.Rows[index].Selected = true;
            // Called directly so that dataGridView2 lists the new step's fields.
            dataGridView1_SelectionChanged(dataGridView1, e);
        }

        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A check box cell otherwise commits only when the cell loses focus; committing on the
            // dirty event makes an enable toggle reach CellValueChanged at once.
            dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the 启用 column is handled; a row whose name matches no step is ignored.
            ItemType step = e.ColumnIndex == 0 ? edgeLimit.FindItemByName((string)dataGridView1.Rows[e.RowIndex].Cells[2].Value) : null;
            if (step != null)
                step.enable = (bool)dataGridView1.Rows[e.RowIndex].Cells[0].Value;
        }

        ItemType SelectedStep()
        {
            // MultiSelect is off, so at most one row is selected; the result is null when no row
            // is selected or its name matches no step.
            if (dataGridView1.SelectedRows.Count == 0)
                return null;
            return edgeLimit.FindItemByName((string)dataGridView1.SelectedRows[0].Cells[2].Value);
        }

        /// <summary>
        /// 显示所选步骤的参数
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            dataGridView2.Rows.Clear();
            ItemType step = SelectedStep();
            if (step == null)
                return;
            // Only non-public instance fields are listed, formatted with invariant culture, so
            // public fields and properties of a step never appear.
            foreach (FieldInfo field in step.item.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                dataGridView2.Rows.Add(field.Name, Convert.ToString(field.GetValue(step.item), CultureInfo.InvariantCulture));
        }

        private void dataGridView2_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            ItemType step = SelectedStep();
            if (step == null || e.ColumnIndex != 1)
                return;
            FieldInfo field = step.item.GetType().GetField((string)dataGridView2.Rows[e.RowIndex].Cells[0].Value, BindingFlags.Instance | BindingFlags.NonPublic);
            string text = Convert.ToString(dataGridView2.Rows[e.RowIndex].Cells[1].Value);
            try
            {
                // An enum field is parsed by name, and any other field goes through
                // Convert.ChangeType with invariant culture, so 2.5 fits a double field and abc
                // throws for an int field.
                field.SetValue(step.item, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, text) : Convert.ChangeType(text, field.FieldType, CultureInfo.InvariantCulture));
            }
            catch (Exception)
            {
                // A value that does not fit the field is not taken: the cell shows the kept one.
                dataGridView2.Rows[e.RowIndex].Cells[1].Value = Convert.ToString(field.GetValue(step.item), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// 运行
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // Runtool is true only while this one ExeModule call runs.
            edgeLimit.Runtool = true;
            edgeLimit.ExeModule();
            edgeLimit.Runtool = false;
        }

        private void dgv_result_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            edgeLimit.ClickResultDgv(e);
        }

        private void dgv_result_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The double-click handler also passes the result grid itself, while the single click
            // passes only the event data.
            edgeLimit.Click_Result_List(dgv_result, e);
        }
    }
}
