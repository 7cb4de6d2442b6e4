using System.Windows.Forms;
using Tool.Param;
using ViewWindow;
using VisionControls;

namespace ZenviNo
{
    partial class UI_EdgeLimit
    {
        internal LinkControl linkControls1;
        internal LinkControl linkControls2;
        internal RadioButton cRadioBox1;
        internal RadioButton cRadioBox2;
        internal ComboBox comboBox3;
        internal Panel panel16;
        internal Panel erzhihua;
        internal TrackBar trackBar1;
        internal TextBox textBox2;
        internal TrackBar trackBar2;
        internal TextBox textBox3;
        internal Panel junzhier;
        internal ComboBox comboBox2;
        internal ComboBox comboBox9;
        internal CheckBox cCheckBox2;
        internal CheckBox cCheckBox3;
        internal CheckBox cCheckBox4;
        internal ComboBox comboBox1;
        internal Button button1;
        internal DataGridView dataGridView1;
        internal DataGridView dataGridView2;
        internal Button button2;
        internal HWindow_Final hWindow_Final1;
        internal DataGridView dgv_result;

        private void InitializeComponent()
        {
            linkControls1 = new LinkControl { DataType = DataType.HImage, Width = 300 };
            linkControls2 = new LinkControl { DataType = DataType.XYU, Width = 300 };
            cRadioBox1 = new RadioButton { Text = "整图", AutoSize = true };
            cRadioBox2 = new RadioButton { Text = "矩形", AutoSize = true };
            comboBox3 = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
            comboBox3.Items.AddRange(new object[] { "threshold", "BinaryThreshold" });
            trackBar1 = new TrackBar { Maximum = 255, TickStyle = TickStyle.None, Location = new System.Drawing.Point(40, 0), Width = 200 };
            textBox2 = new TextBox { Location = new System.Drawing.Point(245, 0), Width = 45 };
            trackBar2 = new TrackBar { Maximum = 255, TickStyle = TickStyle.None, Location = new System.Drawing.Point(40, 40), Width = 200 };
            textBox3 = new TextBox { Location = new System.Drawing.Point(245, 40), Width = 45 };
            erzhihua = new Panel();
            erzhihua.Controls.AddRange(new Control[] { new Label { Text = "最小", Width = 40 }, trackBar1, textBox2, new Label { Text = "最大", Top = 40, Width = 40 }, trackBar2, textBox3 });
            comboBox2 = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
            comboBox2.Items.AddRange(new object[] { "max_separability", "smooth_histo" });
            comboBox9 = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250, Top = 40 };
            comboBox9.Items.AddRange(new object[] { "dark", "light" });
            junzhier = new Panel { Visible = false };
            junzhier.Controls.AddRange(new Control[] { comboBox2, comboBox9 });
            panel16 = new Panel { Width = 300, Height = 80 };
            panel16.Controls.AddRange(new Control[] { erzhihua, junzhier });
            cCheckBox2 = new CheckBox { Text = "填充显示", AutoSize = true };
            cCheckBox3 = new CheckBox { Text = "显示搜索区域", AutoSize = true };
            cCheckBox4 = new CheckBox { Text = "显示中心十字", AutoSize = true };
            comboBox1 = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            button1 = new Button { Text = "添加" };
            dataGridView1 = new DataGridView { Width = 300, Height = 110, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersVisible = false };
            dataGridView1.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "启用", Width = 40 });
            dataGridView1.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "类型", ReadOnly = true });
            dataGridView1.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "名称", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            dataGridView2 = new DataGridView { Width = 300, Height = 110, AllowUserToAddRows = false, RowHeadersVisible = false };
            dataGridView2.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "参数", ReadOnly = true, Width = 140 });
            dataGridView2.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "值", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            button2 = new Button { Text = "运行" };
            hWindow_Final1 = new HWindow_Final { Dock = DockStyle.Fill };
            dgv_result = new DataGridView { Dock = DockStyle.Bottom, Height = 150, AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false };
            foreach (string header in new[] { "序号", "面积", "行", "列", "圆度", "紧密度", "凸度", "矩形度", "外接圆半径", "宽度", "高度", "角度" })
                dgv_result.Columns.Add(header, header);

            FlowLayoutPanel settings = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 320, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            settings.Controls.AddRange(new Control[]
            {
                new Label { Text = "输入图像", AutoSize = true }, linkControls1,
                new Label { Text = "位置", AutoSize = true }, linkControls2,
                cRadioBox1, cRadioBox2, comboBox3, panel16, cCheckBox2, cCheckBox3, cCheckBox4,
                new Label { Text = "预处理", AutoSize = true }, comboBox1, button1, dataGridView1, dataGridView2, button2
            });
            Controls.Add(hWindow_Final1);
            Controls.Add(dgv_result);
            Controls.Add(settings);
            Text = "边缘超限";
            ClientSize = new System.Drawing.Size(1000, 700);

            Shown += UI_EdgeLimit_Shown;
            linkControls1.TextChanged += linkControls_TextChanged;
            linkControls2.TextChanged += linkControls_TextChanged;
            cRadioBox1.CheckedChanged += cRadioBox1_CheckedChanged;
            comboBox3.SelectedIndexChanged += comboBox3_SelectedIndexChanged;
            trackBar1.ValueChanged += trackBar_ValueChanged;
            trackBar2.ValueChanged += trackBar_ValueChanged;
            textBox2.TextChanged += textBox_TextChanged;
            textBox3.TextChanged += textBox_TextChanged;
            comboBox2.SelectedIndexChanged += comboBox2_SelectedIndexChanged;
            comboBox9.SelectedIndexChanged += comboBox9_SelectedIndexChanged;
            cCheckBox2.CheckedChanged += cCheckBox2_CheckedChanged;
            cCheckBox3.CheckedChanged += cCheckBox3_CheckedChanged;
            cCheckBox4.CheckedChanged += cCheckBox4_CheckedChanged;
            button1.Click += button1_Click;
            dataGridView1.CurrentCellDirtyStateChanged += dataGridView1_CurrentCellDirtyStateChanged;
            dataGridView1.CellValueChanged += dataGridView1_CellValueChanged;
            dataGridView1.SelectionChanged += dataGridView1_SelectionChanged;
            dataGridView2.CellValueChanged += dataGridView2_CellValueChanged;
            button2.Click += button2_Click;
            dgv_result.CellClick += dgv_result_CellClick;
            dgv_result.CellDoubleClick += dgv_result_CellDoubleClick;
        }
    }
}
