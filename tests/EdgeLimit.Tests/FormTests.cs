/*
 * Drives the UI_EdgeLimit form against a host whose image holds one 60 x 40 rectangle. Because
 * xUnit builds a new instance of the class for each test and calls Dispose after it, every test
 * hands its own module to the form and disposes the form at the end. The tests load module
 * settings into the controls and write control changes back. They also add and edit preprocessing
 * steps, run the module from the form, and click result rows to see the blob drawn in the window.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tool.Param;
using Xunit;
using ZenviNo;

namespace EdgeLimitTests
{
    public class FormTests : IDisposable
    {
        /// <summary>
        /// The rectangle covers rows 40..79 and columns 50..109, giving one blob of 2400 pixels
        /// centred at row 59.5, column 79.5.
        /// </summary>
        readonly Host host = Host.Join(Host.Draw(new Rectangle(50, 40, 60, 40)));
        readonly UI_EdgeLimit form = UI_EdgeLimit.Instance;

        public FormTests()
        {
            form.edgeLimit = host.module;
        }

        public void Dispose()
        {
            form.Dispose();
        }

        void Show()
        {
            form.Show();
            // DoEvents handles the messages queued by showing the form before the test goes on.
            Application.DoEvents();
        }

        [Fact]
        public void LoadFromShowsTheModulesSettings()
        {
            EdgeLimit module = host.module;
            module.minThreshold = 30;
            module.Lighdark = "light";
            module.regionDrawMode = FillMode.Fill;
            module.displayCross = false;
            module.searchRegionType = RegionType.WholeImage;
            module.L_prePorcessing.Add(new ItemType("区域腐蚀", "区域腐蚀1", new Erosion()) { enable = false });
            module.LoadFrom();
            // The pairs checked are: threshold 30 to textBox2 and trackBar1, "light" to comboBox9
            // index 1, the fill mode to cCheckBox2, the hidden cross to cCheckBox4, and the
            // whole-image search region to cRadioBox1.
            Assert.Equal(("30", 30, 1, true, false, true), (form.textBox2.Text, form.trackBar1.Value, form.comboBox9.SelectedIndex, form.cCheckBox2.Checked, form.cCheckBox4.Checked, form.cRadioBox1.Checked));
            // The disabled step must appear as a row whose three cells hold the enable flag, the
            // step type and the step name.
            Assert.Equal(new object[] { false, "区域腐蚀", "区域腐蚀1" }, form.dataGridView1.Rows[0].Cells.Cast<DataGridViewCell>().Select(cell => cell.Value));
        }

        [Fact]
        public void LoadFromAddsARotatedSearchRectangleWhenThereIsNone()
        {
            host.module.L_regions.Clear();
            // With L_regions emptied, LoadFrom must leave the module able to run. The image is
            // then replaced by one whose rectangle sits at column 100, row 100, and the run must
            // still report OK.
            host.module.LoadFrom();
            host.source.image = Host.Draw(new Rectangle(100, 100, 60, 40));
            Assert.Equal("OK", host.Run());
        }

        [Fact]
        public void ControlsWriteTheSettingsBack()
        {
            EdgeLimit module = host.module;
            module.LoadFrom();
            // The three combo boxes set to index 1 must yield BinaryThreshold, "smooth_histo" and
            // "light" in the assert below.
            form.comboBox3.SelectedIndex = 1;
            form.comboBox2.SelectedIndex = 1;
            form.comboBox9.SelectedIndex = 1;
            form.textBox3.Text = "77";
            // The unparsable "7x" must leave maxThreshold at the 77 set just before, with
            // trackBar2 following it.
            form.textBox3.Text = "7x";
            // Moving trackBar1 must set minThreshold to 12 and echo "12" into textBox2.
            form.trackBar1.Value = 12;
            form.cRadioBox1.Checked = true;
            form.cCheckBox2.Checked = true;
            form.cCheckBox3.Checked = false;
            form.cCheckBox4.Checked = false;
            // A link box tells of a change once the user leaves it.
            form.linkControls1.Text = "";
            form.linkControls2.Text = "图像源1.位置";
            // Setting Text from code raises no change in the link control, so the protected
            // OnTextChanged is invoked by reflection to act as the user leaving the box.
            foreach (Control link in new Control[] { form.linkControls1, form.linkControls2 })
                typeof(Control).GetMethod("OnTextChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { EventArgs.Empty });
            // The empty link in linkControls1 must clear Linkstring1 to null, and linkControls2
            // feeds Linkstring0.
            Assert.Equal((null, "图像源1.位置"), (module.Linkstring1, module.Linkstring0));
            Assert.Equal((Threshtype.BinaryThreshold, "smooth_histo", "light", 77, 77, 12, "12"), (module.searchThreshtype, module.Method, module.Lighdark, module.maxThreshold, form.trackBar2.Value, module.minThreshold, form.textBox2.Text));
            Assert.Equal((RegionType.WholeImage, FillMode.Fill, false, false), (module.searchRegionType, module.regionDrawMode, module.displaySearchRegion, module.displayCross));
            // After these changes junzhier must be placed inside panel16.
            Assert.Same(form.panel16, form.junzhier.Parent);
        }

        [Fact]
        public void AddedStepsGetUniqueNamesAndTheirFieldsAreEdited()
        {
            Show();
            form.comboBox1.SelectedItem = "区域腐蚀";
            form.button1.PerformClick();
            // Each click on button1 with "区域腐蚀" selected adds one step, numbered on from the
            // existing names, so two clicks give 1 and 2.
            form.button1.PerformClick();
            Assert.Equal(new[] { "区域腐蚀1", "区域腐蚀2" }, host.module.L_prePorcessing.Select(step => step.itemName));
            Erosion erosion = (Erosion)host.module.L_prePorcessing[1].item;
            // dataGridView2 is expected to list the fields of the step added last (index 1) as
            // name/value rows.
            DataGridViewRow[] fields = form.dataGridView2.Rows.Cast<DataGridViewRow>().ToArray();
            fields.First(row => (string)row.Cells[0].Value == "ElementSize").Cells[1].Value = "2.5";
            fields.First(row => (string)row.Cells[0].Value == "eytype").Cells[1].Value = "rect";
            // The unparsable "x" must leave rectwidth at 5, while "2.5" and "rect" are parsed into
            // ElementSize and the enum.
            fields.First(row => (string)row.Cells[0].Value == "rectwidth").Cells[1].Value = "x";
            Assert.Equal((2.5, erosiontype.rect, 5), (erosion.ElementSize, erosion.eytype, erosion.rectwidth));
            // Unticking the first cell of the first row of dataGridView1 must disable the first
            // step.
            form.dataGridView1.Rows[0].Cells[0].Value = false;
            Assert.False(host.module.L_prePorcessing[0].enable);
        }

        [Fact]
        public void RunFillsTheResultTableAndRowClicksShowTheBlob()
        {
            Show();
            form.button2.PerformClick();
            // The first result row must hold the index 1, the area 2400 and the centre row 59.5
            // and column 79.5 worked out for the fixture's rectangle.
            Assert.Equal(new object[] { 1, 2400.0, 59.5, 79.5 }, form.dgv_result.Rows[0].Cells.Cast<DataGridViewCell>().Take(4).Select(cell => cell.Value));
            Bitmap window = null;
            foreach (string click in new[] { "OnCellClick", "OnCellDoubleClick" })
            {
                // The click handlers are protected, so they are invoked by reflection for column 0
                // of row 0.
                typeof(DataGridView).GetMethod(click, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form.dgv_result, new object[] { new DataGridViewCellEventArgs(0, 0) });
                window = (Bitmap)form.hWindow_Final1.getHWindowControl().BackgroundImage;
                // A single click draws the blob in orange, a double click fills it in green.
                Assert.Equal(click == "OnCellClick" ? Color.Orange.ToArgb() : Color.Green.ToArgb(), window.GetPixel(50, 40).ToArgb());
            }
        }
    }
}
