/*
 * Checks whether blobs found in a linked image stay clear of the border of a rotated-rectangle
 * search region, and reports NG when they do not. Getimage reads the image and an optional pose
 * from the owning job's outputs, using the names in Linkstring1 and Linkstring0. DataUp copies
 * that pose into templatePose as the taught reference, and ExeModule uses the live pose to move
 * the rectangle. ExeModule thresholds inside the rectangle, runs the user-ordered chain in
 * L_prePorcessing, measures and sorts each blob, and tests the first blob against a rectangle two
 * pixels smaller. LoadFrom and the two grid-click handlers fill and redraw the singleton
 * UI_EdgeLimit form, whose controls ExeModule also reads and fills.
 */
using HalconDotNet;
using QT.VisionWindow;
using QT.VisionWindow.Forms;
using QT.VisionWindow.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Tool.Param;
using ViewWindow;



namespace ZenviNo
{
    /// <summary>
    /// 斑点分析计数器
    /// </summary>
    [Serializable]
    [Category("模块列表")]
    [DisplayName("边缘超限")]
    public class EdgeLimit : ToolBase
    {
        /// <summary>
        /// Input image with its domain reduced to SehRegion, or the input image itself in
        /// whole-image mode. ExeModule rebuilds it on every run, and OnDeserialized recreates an
        /// empty one because it is not serialized.
        /// </summary>
        [NonSerialized]
        HImage searchRegionImage;      //搜索区域图像
        /// <summary>
        /// Filled by Getimage from the job output named Linkstring1. ExeModule stops with run state
        /// false while it is null.
        /// </summary>
        [NonSerialized]
        internal HImage inputImage;                //输入图像
        /// <summary>
        /// Job that owns this module, resolved lazily in Getimage through GetJoeName. Its output
        /// parameters supply the image and pose, and its ResultsDic receives the OK/NG verdict.
        /// Because it is not serialized, it stays null after loading until Getimage runs.
        /// </summary>
        [NonSerialized]
        Cthread unitCell = null;
        internal Union union1;
        internal Connection connection;
        internal Difference difference;
        internal Intersection intersection;
        internal Symm_difference symm_difference;
        internal Erosion erosion;
        internal Dilation dilation1;
        internal Open open;
        internal Close close;
        internal SelectShape selectshape;
        internal Fill fllup;

        /// <summary>
        /// Backing value for SearchRegion. Each read replaces it from the first ROI while L_regions
        /// is not empty.
        /// </summary>
        HRegion _searchRegion;                //搜索区域
        /// <summary>
        /// Rotated rectangle that ExeModule actually thresholds in. It is rebuilt from L_regions[0]
        /// on every run and then moved by the pose correction. ExeModule creates it on first use
        /// because it is not serialized.
        /// </summary>
        [NonSerialized]
        HRegion SehRegion;

        /// <summary>
        /// Poses published as outputs. After a run it holds exactly one entry: the first sorted
        /// blob's row, column and angle, or a zero pose when no blob was found.
        /// </summary>
        List<XYU> result = new List<XYU>();
        /// <summary>
        /// Output name of the linked image. The constructor defaults it to the image that the job
        /// selected in the tree view offers through GetoneImage.
        /// </summary>
        internal string Linkstring1 = null;
        /// <summary>
        /// Output name of the linked pose. While it is null, Getimage leaves point1 untouched.
        /// </summary>
        internal string Linkstring0 = null;
        /// <summary>
        /// The constructor fills this with a threshold preview of the reduced image, but only when
        /// an image is already available at construction.
        /// </summary>
        HRegion hRegion = new HRegion();        //经过运算后的区域
        #region 结果显示参数
        internal int lineWidth = 1;
        /// <summary>
        /// With SortMode.Row, ExeModule regroups the area-sorted blobs into rows and then columns
        /// using spanPixelNum. Any other value keeps the descending-area order.
        /// </summary>
        internal SortMode sortMode = SortMode.Row;
        /// <summary>
        /// Also gates the "搜索区域" output parameter, which ExeModule adds only when this flag is set
        /// and the mode is not whole-image.
        /// </summary>
        internal bool displaySearchRegion = true;
        internal bool displayCross = true;
        /// <summary>
        /// Draws each blob's smallest enclosing circle during ExeModule, and the clicked blob's
        /// circle in Click_Result_List.
        /// </summary>
        internal bool displayOutCircle = false;
        [NonSerialized]
        internal HObject outputRegion = new HObject();
        [NonSerialized]
        internal HObject inputSearchRegion = new HObject();
        #endregion

        #region 区域显示参数
        internal bool displayRegion = true;                         //显示区域

        /// <summary>
        /// Gray-value range for plain Threshold, used only when searchThreshtype is threshold.
        /// LoadFrom mirrors both values into trackBar1/trackBar2 and textBox2/textBox3.
        /// </summary>
        internal int minThreshold = 1;                              //最小阈值
        internal int maxThreshold = 254;                            //最大阈值
        /// <summary>
        /// Method and Lighdark are passed to BinaryThreshold when searchThreshtype is
        /// BinaryThreshold. LoadFrom maps "max_separability" and "dark" to combo index 0, and any
        /// other string to index 1.
        /// </summary>
        internal string Method = "max_separability";        //算法类型
        internal string Lighdark = "dark";
        /// <summary>
        /// Lock that keeps two ExeModule calls from interleaving the image fetch, thresholding,
        /// sorting and grid filling.
        /// </summary>
        object obj = new object();
        #endregion
        /// <summary>
        /// Fill draws resultRegion filled; any other value draws only its outline. cCheckBox2 shows
        /// this setting.
        /// </summary>
        internal FillMode regionDrawMode = FillMode.Margin;
        /// <summary>
        /// Half of this, by integer division, is the tolerance in pixels for SortMode.Row. Both 100
        /// and 101 give 50.
        /// </summary>
        internal int spanPixelNum = 100;    //像素点间距
        #region 斑点参数
        internal FillMode outCircleDrawMode = FillMode.Margin;
        #endregion
        /// <summary>
        /// ROIs drawn in the tool window. Only element 0 is used, and its five model values go to
        /// GenRectangle2 as row, column, angle and two half lengths. LoadFrom hands this same list
        /// object to the form, so edits there change it directly.
        /// </summary>
        internal List<ViewWindow.Model.ROI> L_regions = new List<ViewWindow.Model.ROI>();
        /// <summary>
        /// WholeImage skips the rectangle, the pose correction and the reduced domain. LoadFrom
        /// checks cRadioBox1 for it and cRadioBox2 for any other value.
        /// </summary>
        internal RegionType searchRegionType = RegionType.Rectangle1;
        internal Threshtype searchThreshtype = Threshtype.threshold;
        /// <summary>
        /// The constructor seeds this with one area filter from 100 to 10000000.
        /// </summary>
        internal List<SelectItem> L_select = new List<SelectItem>();
        /// <summary>
        /// Ordered chain that ExeModule runs after thresholding. In each entry, type selects the
        /// operation, enable=false skips it, and item holds the Open, Close, Erosion, Dilation or
        /// SelectShape settings that the matching case casts it to. A type that matches no case is
        /// passed over.
        /// </summary>
        internal List<ItemType> L_prePorcessing = new List<ItemType>();
        /// <summary>
        /// Measured blobs from the last run, in sorted order. The result grid and both click
        /// handlers read it.
        /// </summary>
        internal List<EdgeBlobResult> L_resultBlob = new List<EdgeBlobResult>();
        [NonSerialized]
        internal List<HRegion> listregion = new List<HRegion>();
        [NonSerialized]
        object linkedValue = new object();


        /// <summary>
        /// 构造函数
        /// </summary>
        public EdgeLimit()
        {
            // Reads the job currently selected in UI_Tool's job view, so construction depends on
            // that tree having a selected node and on the UI_EdgeLimit form instance.
            Linkstring1 = Cthread.FindJobByName(UI_Tool.M_instance.jobView.SelectedNode.Text).GetoneImage();
            UI_EdgeLimit.Instance.linkControls1.Text = Linkstring1;
            // Getimage must run before the preview below, since it is what sets inputImage.
            Getimage();
            // Adds a default rotated rectangle to L_regions, so L_regions[0] exists when ExeModule
            // builds SehRegion.
            UI_EdgeLimit.Instance.hWindow_Final1.viewWindow.genRect2(50, 50, 0, 200, 100, ref L_regions);
            if (inputImage != null)
                hRegion = inputImage.ReduceDomain(SearchRegion).Threshold(minThreshold, maxThreshold);
            // Default shape filter: keep components whose area lies between 100 and 10000000
            // pixels.
            SelectItem item = new SelectItem();
            item.SelectType = "area";
            item.AreaDownLimit = 100;
            item.AreaUpLimit = 10000000;
            L_select.Add(item);
        }
        /// <summary>
        /// Linear scan that returns the first step whose itemName matches exactly, or null when
        /// none does. Later steps with the same name cannot be reached through this method.
        /// </summary>
        internal ItemType FindItemByName(string itemName)
        {
            for (int i = 0; i < L_prePorcessing.Count; i++)
            {
                if (L_prePorcessing[i].itemName == itemName)
                    return L_prePorcessing[i];
            }
            return null;
        }
        /// <summary>
        /// The getter re-reads the first ROI on each access, so it follows edits made in the tool
        /// window. With no ROIs it returns the value last stored, which can be null.
        /// Click_Result_List draws this rectangle, which is not moved by the pose correction,
        /// whereas ExeModule uses SehRegion.
        /// </summary>
        internal HRegion SearchRegion
        {
            get
            {
                if (L_regions.Count > 0)
                    _searchRegion = L_regions[0].getRegion();

                return _searchRegion;
            }
            set { _searchRegion = value; }
        }
        [NonSerialized]
        HRegion resultRegion = new HRegion();       //结果区域
        /// <summary>
        /// 加载界面
        /// </summary>
        internal void LoadFrom()
        {
            // Clearing first keeps repeated calls from stacking duplicate rows.
            UI_EdgeLimit.Instance.dataGridView1.Rows.Clear();           //清除表格
            //绑定数据
            if (regionDrawMode == FillMode.Fill)
            {
                UI_EdgeLimit.Instance.cCheckBox2.Checked = true;
            }
            else
            {
                UI_EdgeLimit.Instance.cCheckBox2.Checked = false;
            }
            UI_EdgeLimit.Instance.cCheckBox3.Checked = displaySearchRegion;
            UI_EdgeLimit.Instance.cCheckBox4.Checked = displayCross;

            // One row per step in execution order. The columns are enable, type and itemName.
            for (int i = 0; i < L_prePorcessing.Count; i++)
            {
                int index = UI_EdgeLimit.Instance.dataGridView1.Rows.Add();
                ((DataGridViewCheckBoxCell)UI_EdgeLimit.Instance.dataGridView1.Rows[index].Cells[0]).Value = L_prePorcessing[i].enable;
                UI_EdgeLimit.Instance.dataGridView1.Rows[index].Cells[1].Value = L_prePorcessing[i].type;
                UI_EdgeLimit.Instance.dataGridView1.Rows[index].Cells[2].Value = L_prePorcessing[i].itemName;
            }

            // Selecting row 0 gives the form a current step to edit whenever the chain is not
            // empty.
            if (UI_EdgeLimit.Instance.dataGridView1.Rows.Count > 0)
                UI_EdgeLimit.Instance.dataGridView1.Rows[0].Selected = true;

            if (searchRegionType == RegionType.WholeImage)
                UI_EdgeLimit.Instance.cRadioBox1.Checked = true;
            else
                UI_EdgeLimit.Instance.cRadioBox2.Checked = true;

            // Both parameter panels share panel16. The chosen one is re-parented there and docked
            // to fill, and the other is hidden and undocked.
            if (searchThreshtype == Threshtype.threshold)
            {
                UI_EdgeLimit.Instance.comboBox3.SelectedIndex = 0;
                UI_EdgeLimit.Instance.erzhihua.Visible = true;
                UI_EdgeLimit.Instance.junzhier.Visible = false;
                UI_EdgeLimit.Instance.erzhihua.Parent = UI_EdgeLimit.Instance.panel16;
                UI_EdgeLimit.Instance.junzhier.Dock = DockStyle.None;
                UI_EdgeLimit.Instance.erzhihua.Dock = DockStyle.Fill;
                UI_EdgeLimit.Instance.trackBar1.Value = minThreshold;
                UI_EdgeLimit.Instance.trackBar2.Value = maxThreshold;
                UI_EdgeLimit.Instance.textBox2.Text = minThreshold.ToString();
                UI_EdgeLimit.Instance.textBox3.Text = maxThreshold.ToString();
            }
            else
            {
                UI_EdgeLimit.Instance.comboBox3.SelectedIndex = 1;
                UI_EdgeLimit.Instance.erzhihua.Visible = false;
                UI_EdgeLimit.Instance.junzhier.Visible = true;
                UI_EdgeLimit.Instance.junzhier.Parent = UI_EdgeLimit.Instance.panel16;
                UI_EdgeLimit.Instance.erzhihua.Dock = DockStyle.None;
                UI_EdgeLimit.Instance.junzhier.Dock = DockStyle.Fill;          
            }
            // Opening the form re-teaches the reference: whatever pose Getimage last put into
            // point1 becomes templatePose here.
            DataUp(); 
            if(Method== "max_separability")
                UI_EdgeLimit.Instance.comboBox2.SelectedIndex = 0;
            else
                UI_EdgeLimit.Instance.comboBox2.SelectedIndex = 1;
            if (Lighdark == "dark")
                UI_EdgeLimit.Instance.comboBox9.SelectedIndex = 0;
            else
                UI_EdgeLimit.Instance.comboBox9.SelectedIndex = 1;
            // This guarantees at least one ROI, because ExeModule reads the five rotated-rectangle
            // values of L_regions[0] whenever the search region is not the whole image.
            if (L_regions.Count == 0)
            {
                UI_EdgeLimit.Instance.hWindow_Final1.viewWindow.genRect2(225, 225, 0, 175, 175, ref L_regions);   //添加一个矩形区域
            }
            // The form and this module now share one ROI list, so no copy-back step is needed.
            UI_EdgeLimit.Instance.regions = L_regions;
        }
        internal void Getimage()
        {
            try
            {
                // Resolved once and then reused for every later call.
                if (unitCell == null)
                {
                    unitCell = GetJoeName();
                }
                if (Linkstring1 != null)
                {
                    // The link control's DataType tells the job which kind of output to return for
                    // this name.
                    DataType E = UI_EdgeLimit.Instance.linkControls1.DataType;
                    linkedValue = unitCell.GeOutPutParamByName(Linkstring1, E);
                    inputImage = (HImage)linkedValue;
                }
                if (Linkstring0 != null)
                {
                    DataType E = UI_EdgeLimit.Instance.linkControls2.DataType;
                    linkedValue = unitCell.GeOutPutParamByName(Linkstring0, E);
                    // The linked pose may arrive as a List<XYU> or as a single XYU. The list cast
                    // is tried first, and any exception falls through to the single-value cast. An
                    // empty list leaves point1 unchanged.
                    try
                    {
                        L_result0 = (List<XYU>)linkedValue;
                        if (L_result0.Count > 0)
                        {
                            point1.Point.X = L_result0[0].Point.X;
                            point1.Point.Y = L_result0[0].Point.Y;
                            point1.U = L_result0[0].U;
                        }
                    }
                    catch
                    {
                        L_result1 = (XYU)linkedValue;
                        point1.Point.X = L_result1.Point.X;
                        point1.Point.Y = L_result1.Point.Y;
                        point1.U = L_result1.U;
                    }
                }
                if (inputImage != null)
                {
                    // Repaints only while the form is open and this module's job is the one
                    // selected in the tree, so running other jobs does not overwrite the preview.
                    if (UI_EdgeLimit.Instance.Visible)
                    {
                        if (unitCell.jobName == Cthread.FindJobByName(UI_Tool.M_instance.jobView.SelectedNode.Text).jobName)
                        {
                            UI_EdgeLimit.Instance.hWindow_Final1.HobjectToHimage(inputImage);
                        }
                    }
                }
            }
            catch
            {
                // Failures are reported in the output panel and not rethrown. inputImage and
                // point1 keep whatever they held before the failing step.
                UI_Out.M_instance.Output("获取对象失败", Color.Red);
            }
        }
        /// <summary>
        /// Latest linked pose in list form. L_result1 holds it when it arrives as a single XYU
        /// instead.
        /// </summary>
        internal List<XYU> L_result0 = new List<XYU>();
        internal XYU L_result1 = new XYU();
        /// <summary>
        /// Current pose copied out of the link. ExeModule treats a zero X as "no pose" and skips
        /// the correction.
        /// </summary>
        internal XYU point1 = new XYU();
        /// <summary>
        /// Reference pose that the correction maps from. Only DataUp fills it, with a single entry.
        /// </summary>
        internal List<XYU> templatePose = new List<XYU>();
        internal void DataUp()
        {
            // The linked pose becomes the reference, whether it came as a list or as one XYU.
            if (Linkstring0 != null || L_result0.Count != 0)
            {
                templatePose.Clear();
                XYU xyu = new XYU();
                xyu.Point.X = point1.Point.X;
                xyu.Point.Y = point1.Point.Y;
                xyu.U = point1.U;
                templatePose.Add(xyu);
            }
        }
        /// <summary>
        /// Finds the clicked row's blob by comparing Area, Row and Col as text. ExeModule wrote
        /// those same rounded doubles into cells 1 to 3, so both sides format identically. The loop
        /// does not stop at the first hit, so every blob with identical values is drawn.
        /// </summary>
        internal void Click_Result_List(DataGridView dgv, DataGridViewCellEventArgs e)
        {
            try
            {
                // A click on the header row gives RowIndex -1.
                if (e.RowIndex < 0) return;
                for (int i = 0; i < L_resultBlob.Count; i++)
                {
                    if (L_resultBlob[i].Area.ToString() == dgv.Rows[e.RowIndex].Cells[1].Value.ToString() && L_resultBlob[i].Row.ToString() == dgv.Rows[e.RowIndex].Cells[2].Value.ToString() && L_resultBlob[i].Col.ToString() == dgv.Rows[e.RowIndex].Cells[3].Value.ToString())
                    {
                        UI_EdgeLimit.Instance.hWindow_Final1.HobjectToHimage(inputImage);
                        if (searchRegionType != RegionType.WholeImage)
                        {
                            // The search rectangle is drawn as an outline so the blob underneath
                            // stays visible.
                            HOperatorSet.SetDraw(UI_EdgeLimit.Instance.hWindow_Final1.getHWindowControl().HalconWindow, "margin");
                            UI_EdgeLimit.Instance.hWindow_Final1.DispObj(SearchRegion, "blue");
                        }
                        if (displayRegion)
                        {
                            HOperatorSet.SetDraw(UI_EdgeLimit.Instance.hWindow_Final1.getHWindowControl().HalconWindow, "fill");
                            UI_EdgeLimit.Instance.hWindow_Final1.DispObj(L_resultBlob[i].region, "green");
                            // Resets the draw mode to margin so that later drawing in this window
                            // shows outlines.
                            HOperatorSet.SetDraw(UI_EdgeLimit.Instance.hWindow_Final1.getHWindowControl().HalconWindow, "margin");
                        }
                        if (displayOutCircle)
                        {
                            HOperatorSet.SetColor(UI_EdgeLimit.Instance.hWindow_Final1.getHWindowControl().HalconWindow, "green");
                            HOperatorSet.DispCircle(UI_EdgeLimit.Instance.hWindow_Final1.getHWindowControl().HalconWindow, L_resultBlob[i].Row, L_resultBlob[i].Col, L_resultBlob[i].CircumcircleRadius);
                        }
                        if (displayCross)
                        {
                            HObject holocross;
                            // Marks the blob centre with a 20-pixel cross at angle 0.
                            HOperatorSet.GenCrossContourXld(out holocross, L_resultBlob[i].Row, L_resultBlob[i].Col, 20, 0);
                            UI_EdgeLimit.Instance.hWindow_Final1.DispObj(holocross, "blue");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }
        internal void ClickResultDgv(DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex == -1)
                    return;
                UI_EdgeLimit.Instance.hWindow_Final1.HobjectToHimage(inputImage);
                // Cell 0 holds the 1-based number i+1 that ExeModule wrote, so row "3" shows
                // L_resultBlob[2]. The image is redrawn first so only this blob is highlighted.
                int index = Convert.ToInt32(UI_EdgeLimit.Instance.dgv_result.Rows[e.RowIndex].Cells[0].Value);
                UI_EdgeLimit.Instance.hWindow_Final1.DispObj(L_resultBlob[index - 1].region, "orange");
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }
        [NonSerialized]
        List<CommonResult> ResultsList = new List<CommonResult>();
        [NonSerialized]
        CommonResult commonResult = new CommonResult();
        /// <summary>
        /// 执行工程
        /// </summary>
        public override bool ExeModule()
        {
            try
            {
                // Inner rectangle for the border test. It stays an empty HRegion in whole-image
                // mode.
                HRegion region = new HRegion();
                bool isOk;
                lock (obj)
                {
                    // Not serialized, so it is created here on the first run after loading.
                    if (SehRegion == null)
                        SehRegion = new HRegion();
                    Getimage();                                                 //获取图像
                    DelectOutput();                                             //刷新输出参数

                    // listregion and ResultsList are emptied per run so nothing from the previous
                    // image is carried into this verdict.
                    if (listregion == null)
                        listregion = new List<HRegion>();
                    else
                    {
                        if (listregion.Count > 0)
                            listregion.Clear();
                    }
                    if (ResultsList == null)
                        ResultsList = new List<CommonResult>();
                    if (ResultsList.Count > 0)
                        ResultsList.Clear();
                    // Registers this module's result list under its module name. When the key
                    // already exists, that list is cleared, and it is replaced by ResultsList when
                    // the verdict is stored.
                    if (unitCell.ResultsDic == null)
                        unitCell.ResultsDic = new Dictionary<string, List<CommonResult>>();
                    if (unitCell.ResultsDic.ContainsKey(ModuleParam.ModuleName) == false)
                    {
                        unitCell.ResultsDic.Add(ModuleParam.ModuleName, ResultsList);
                    }
                    else
                    {
                        unitCell.ResultsDic[ModuleParam.ModuleName].Clear();
                    }
                    //绘制感兴趣区域
                    if (searchRegionType != RegionType.WholeImage)
                    {
                        // Reads L_regions[0] directly, so any non-whole-image mode needs at least
                        // one ROI.
                        SehRegion.GenRectangle2(L_regions[0].getModelData()[0], L_regions[0].getModelData()[1], L_regions[0].getModelData()[2], L_regions[0].getModelData()[3], L_regions[0].getModelData()[4]);
                        // GenRectangle2 takes half lengths, so subtracting 2 moves each side 2
                        // pixels inward. For example, half lengths 175 and 175 become 173 and 173,
                        // which leaves a 2-pixel band inside SehRegion.
                        region.GenRectangle2(L_regions[0].getModelData()[0], L_regions[0].getModelData()[1], L_regions[0].getModelData()[2], L_regions[0].getModelData()[3] - 2, L_regions[0].getModelData()[4] - 2);
                        // Position correction runs only when the linked pose has a non-zero X. It
                        // maps the taught pose in templatePose[0] onto the current pose, so both
                        // rectangles move with the part. templatePose is filled only by DataUp,
                        // from the linked pose.
                        if (point1.Point.X != 0)
                        {
                            HTuple homMat;
                            // Point.X is passed as the row, Point.Y as the column and U as the
                            // angle. Example: template (100, 200, 0) and current (110, 230, 0)
                            // give a shift of 10 rows and 30 columns, which is applied to both
                            // rectangles.
                            HOperatorSet.VectorAngleToRigid(templatePose[0].Point.X, templatePose[0].Point.Y, templatePose[0].U, point1.Point.X, point1.Point.Y, point1.U, out homMat);
                            HObject searchRegionTrans;
                            HObject regionTrans;
                            HOperatorSet.AffineTransRegion(SehRegion, out searchRegionTrans, homMat, "nearest_neighbor");
                            HOperatorSet.AffineTransRegion(region, out regionTrans, homMat, "nearest_neighbor");
                            // The transformed objects are wrapped as new HRegion instances, and
                            // the temporary HObjects are then released.
                            SehRegion = new HRegion(searchRegionTrans);
                            region = new HRegion(regionTrans);
                            searchRegionTrans.Dispose();
                            regionTrans.Dispose();
                        }
                    }
                    //获取搜索区域
                    if (inputImage == null)
                    {
                        // This and the following early returns leave ResultsList empty, so the job
                        // gets no OK/NG entry for this run.
                        UI_Out.M_instance.Output("输入图像有误", Color.Red);
                        AddOutPutParam("模块运行状态", DataType.Bool.ToString(), false);
                        return false;
                    }
                    if (searchRegionType == RegionType.Xld && inputSearchRegion == null)               //搜索区域为xld区域，而获取为null的情况下，返回false
                    {
                        return false;
                    }
                    if (UI_EdgeLimit.Instance == null)
                    {
                        UI_Out.M_instance.OutputMsg("未实例，需要重新配置参数", Color.Red);
                        return false;
                    }

                    //显示背景,初始化区域，开始计时
                    if (UI_EdgeLimit.Instance.Visible)
                    {
                        UI_EdgeLimit.Instance.hWindow_Final1.HobjectToHimage(inputImage);
                    }
                    if (searchRegionImage == null) searchRegionImage = new HImage();
                    if (searchRegionType != RegionType.WholeImage)     //除去搜索区域为整图的情况
                    {
                        // Reducing the domain limits thresholding to pixels inside the possibly
                        // moved rectangle.
                        searchRegionImage = inputImage.ReduceDomain(SehRegion);
                    }
                    else
                        searchRegionImage = inputImage;
                    HTuple thresholdDownLimit;
                    if (resultRegion == null) resultRegion = new HRegion();
                    // BinaryThreshold picks its own threshold from Method and Lighdark, and the
                    // chosen value is discarded. Otherwise the fixed range
                    // minThreshold..maxThreshold applies.
                    if (searchThreshtype == Threshtype.BinaryThreshold)
                        resultRegion = searchRegionImage.BinaryThreshold(Method, Lighdark, out thresholdDownLimit);
                    else
                        resultRegion = searchRegionImage.Threshold(minThreshold, maxThreshold);                                      //所输入的阈值范围进行滤波
                    HTuple num = 0;
                    // Components are counted first as a guard. A noisy threshold that splits into,
                    // say, 12000 specks aborts the run before the slow per-blob steps.
                    resultRegion = resultRegion.Connection();
                    HOperatorSet.CountObj(resultRegion, out num);
                    if (num > 10000)
                    {
                        UI_Out.M_instance.OutputMsg("斑点分析工具分割出的斑点数大于10000，可能会造成电脑卡顿，已放弃执行", Color.Red);
                        return false;
                    }
                    // Merges everything back into one region. Steps that need components call
                    // Connection themselves.
                    resultRegion = resultRegion.Union1();

                    // Steps run strictly in list order, each working on the previous step's
                    // output.
                    for (int i = 0; i < L_prePorcessing.Count; i++) //依次执行预处理步骤
                    {
                        if (L_prePorcessing[i].enable == false)
                            continue;
                        switch (L_prePorcessing[i].type)
                        {
                            case "合并区域":
                                resultRegion = resultRegion.Union1();
                                break;
                            case "分割区域":
                                resultRegion = resultRegion.Connection();
                                break;
                            case "区域相减":
                                // Folds the components in object order. With components A, B and C
                                // the result is (A−B)−C, and Union1 after each step keeps it a
                                // single object. With no components, resultRegion passes through
                                // unchanged.
                                resultRegion = resultRegion.Connection();
                                HOperatorSet.CountObj(resultRegion, out num);
                                HRegion cRegion = num > 0 ? resultRegion.SelectObj(1) : resultRegion;
                                for (int j = 1; j < num; j++)
                                {
                                    var b = resultRegion.SelectObj(j + 1);
                                    cRegion = cRegion.Difference(b);
                                    cRegion = cRegion.Union1();
                                }
                                resultRegion = cRegion;
                                break;
                            case "区域相交":
                                // Same fold as the subtraction case, using Intersection: with A, B
                                // and C the result is (A∩B)∩C.
                                resultRegion = resultRegion.Connection();
                                HOperatorSet.CountObj(resultRegion, out num);
                                HRegion dregion = num > 0 ? resultRegion.SelectObj(1) : resultRegion;
                                for (int j = 1; j < num; j++)
                                {
                                    var b = resultRegion.SelectObj(j + 1);
                                    dregion = dregion.Intersection(b);
                                    dregion = dregion.Union1();
                                }
                                resultRegion = dregion;
                                break;
                            case "区域补集":
                                // Same fold using SymmDifference, combining each further component
                                // with the running result.
                                resultRegion = resultRegion.Connection();
                                HOperatorSet.CountObj(resultRegion, out num);
                                HRegion sRegion = num > 0 ? resultRegion.SelectObj(1) : resultRegion;
                                for (int j = 1; j < num; j++)
                                {
                                    var b = resultRegion.SelectObj(j + 1);
                                    sRegion = sRegion.SymmDifference(b);
                                    sRegion = sRegion.Union1();
                                }
                                resultRegion = sRegion;
                                break;
                            case "区域开运算":
                                // An eytype of cicle uses a circle with radius ElementSize; any
                                // other eytype uses a rectangle of rectwidth by rectheight. The
                                // closing, erosion and dilation cases follow the same rule.
                                Open open = (Open)L_prePorcessing[i].item;
                                if (open.eytype == erosiontype.cicle)
                                    resultRegion = resultRegion.OpeningCircle(open.ElementSize);
                                else
                                    resultRegion = resultRegion.OpeningRectangle1(open.rectwidth, open.rectheight);

                                break;
                            case "区域闭运算":
                                Close close = (Close)L_prePorcessing[i].item;
                                if (close.eytype == erosiontype.cicle)
                                    resultRegion = resultRegion.ClosingCircle(close.ElementSize);
                                else
                                    resultRegion = resultRegion.ClosingRectangle1(close.rectwidth, close.rectheight);

                                break;
                            case "填充区域":
                                // Fills the holes inside each region.
                                resultRegion = resultRegion.FillUp();
                                break;
                            case "区域腐蚀":
                                Erosion erosion = (Erosion)L_prePorcessing[i].item;
                                if (erosion.eytype == erosiontype.cicle)
                                    resultRegion = resultRegion.ErosionCircle(erosion.ElementSize);
                                else
                                    resultRegion = resultRegion.ErosionRectangle1(erosion.rectwidth, erosion.rectheight);

                                break;
                            case "区域膨胀":
                                Dilation dilation1 = (Dilation)L_prePorcessing[i].item;
                                if (dilation1.eytype == erosiontype.cicle)
                                    resultRegion = resultRegion.DilationCircle(dilation1.ElementSize);
                                else
                                    resultRegion = resultRegion.DilationRectangle1(dilation1.rectwidth, dilation1.rectheight);

                                break;
                            case "特征筛选":
                                // Splits first so that each component is tested on its own. A
                                // filter applies only when its upper limit is strictly greater
                                // than its lower one. Equal or reversed bounds, or an unknown
                                // SelectType, leave the split components as they are. Example:
                                // area 100..10000000 drops a 40-pixel speck.
                                resultRegion = resultRegion.Connection();
                                SelectShape selectshape = (SelectShape)L_prePorcessing[i].item;
                                switch (selectshape.SelectType)
                                {
                                    case "area":
                                        if (selectshape.AreaUpLimit > selectshape.AreaDownLimit)
                                            resultRegion = resultRegion.SelectShape(selectshape.SelectType, "and", selectshape.AreaDownLimit, selectshape.AreaUpLimit);
                                        break;
                                    case "row":
                                        if (selectshape.RowUpLimit > selectshape.RowDownLimit)
                                            resultRegion = resultRegion.SelectShape(selectshape.SelectType, "and", selectshape.RowDownLimit, selectshape.RowUpLimit);
                                        break;
                                    case "column":
                                        if (selectshape.ColumnUpLimit > selectshape.ColumnDownLimit)
                                            resultRegion = resultRegion.SelectShape(selectshape.SelectType, "and", selectshape.ColumnDownLimit, selectshape.ColumnUpLimit);
                                        break;
                                    case "circularity":
                                        if (selectshape.circularityUpLimit > selectshape.circularityDownLimit)
                                            resultRegion = resultRegion.SelectShape(selectshape.SelectType, "and", selectshape.circularityDownLimit, selectshape.circularityUpLimit);
                                        break;
                                    case "compactness":
                                        if (selectshape.compactnessUpLimit > selectshape.compactnessDownLimit)
                                            resultRegion = resultRegion.SelectShape(selectshape.SelectType, "and", selectshape.compactnessDownLimit, selectshape.compactnessUpLimit);
                                        break;
                                    case "convexity":
                                        if (selectshape.convexityUpLimit > selectshape.convexityDownLimit)
                                            resultRegion = resultRegion.SelectShape(selectshape.SelectType, "and", selectshape.convexityDownLimit, selectshape.convexityUpLimit);
                                        break;
                                    case "rectangularity":
                                        if (selectshape.rectangularityUpLimit > selectshape.rectangularityDownLimit)
                                            resultRegion = resultRegion.SelectShape(selectshape.SelectType, "and", selectshape.rectangularityDownLimit, selectshape.rectangularityUpLimit);
                                        break;
                                    case "ra":
                                        if (selectshape.raUpLimit > selectshape.raDownLimit)
                                            resultRegion = resultRegion.SelectShape(selectshape.SelectType, "and", selectshape.raDownLimit, selectshape.raUpLimit);
                                        break;
                                    case "width":
                                        if (selectshape.widthUpLimit > selectshape.widthDownLimit)
                                            resultRegion = resultRegion.SelectShape(selectshape.SelectType, "and", selectshape.widthDownLimit, selectshape.widthUpLimit);
                                        break;
                                    case "height":
                                        if (selectshape.heightUpLimit > selectshape.heightDownLimit)
                                            resultRegion = resultRegion.SelectShape(selectshape.SelectType, "and", selectshape.heightDownLimit, selectshape.heightUpLimit);
                                        break;
                                    case "phi":
                                        if (selectshape.phiUpLimit > selectshape.phiDownLimit)
                                            resultRegion = resultRegion.SelectShape(selectshape.SelectType, "and", selectshape.phiDownLimit, selectshape.phiUpLimit);
                                        break;
                                }
                                break;
                        }
                    }
                    //显示搜索区域和区域
                    if (Solution.starfrom)
                    {
                        if (searchRegionType != RegionType.WholeImage) //显示搜索区域
                        {
                            if (displaySearchRegion)
                            {
                                if (searchRegionType == RegionType.Xld) //搜索区域为xld
                                {
                                    GetImageWindowControl().hwc_imageWindow.DispObj(inputSearchRegion, "blue");
                                }
                                else
                                {

                                    // With the form open, the editable ROI is drawn in its taught
                                    // place. Otherwise SehRegion is drawn in the main window,
                                    // including any pose shift.
                                    if (UI_EdgeLimit.Instance.Visible)
                                        UI_EdgeLimit.Instance.hWindow_Final1.viewWindow.displayROI(L_regions);
                                    else
                                        GetImageWindowControl().hwc_imageWindow.DispObj(SehRegion, "blue");
                                }

                                AddOutPutParam("搜索区域", DataType.Region.ToString(), SehRegion);
                            }
                        }

                        if (displayRegion)
                        {
                            if (UI_EdgeLimit.Instance.Visible) //窗体打开，则显示区域
                            {
                                if (regionDrawMode == FillMode.Fill)
                                {
                                    HOperatorSet.SetDraw(UI_EdgeLimit.Instance.hWindow_Final1.getHWindowControl().HalconWindow, "fill");
                                }
                                else
                                {
                                    HOperatorSet.SetDraw(UI_EdgeLimit.Instance.hWindow_Final1.getHWindowControl().HalconWindow, "margin");
                                }
                                UI_EdgeLimit.Instance.hWindow_Final1.DispObj(resultRegion, "yellow");
                            }
                            else  //窗体关闭
                            {
                                if (regionDrawMode == FillMode.Fill)
                                {
                                    HOperatorSet.SetDraw(GetImageWindowControl().hwc_imageWindow.getHWindowControl().HalconWindow, "fill");
                                }
                                else
                                {
                                    HOperatorSet.SetDraw(GetImageWindowControl().hwc_imageWindow.getHWindowControl().HalconWindow, "margin");
                                }
                                GetImageWindowControl().hwc_imageWindow.DispObj(resultRegion, "yellow");
                            }
                        }
                    }


                    // Published region: resultRegion merged and then split into connected
                    // components.
                    outputRegion = resultRegion;
                    HOperatorSet.Union1(outputRegion, out outputRegion);
                    HOperatorSet.Connection(outputRegion, out outputRegion);





                    HTuple number = new HTuple(0);
                    // Counts resultRegion, not outputRegion. Blobs therefore stay separate only
                    // when the chain left resultRegion split, for example after 分割区域 or 特征筛选. With
                    // an empty chain it is the single region merged after the 10000 check,
                    // reported as one blob.
                    HOperatorSet.CountObj(resultRegion, out number);
                    //获取每个区域信息
                    L_resultBlob.Clear();
                    for (int i = 0; i < number; i++)
                    {
                        HObject SelectResultRegion;
                        // SelectObj indices start at 1, hence i + 1.
                        HOperatorSet.SelectObj(resultRegion, out SelectResultRegion, i + 1);
                        if (displayOutCircle)
                        {
                            if (outCircleDrawMode == FillMode.Fill)
                            {
                                HOperatorSet.SetDraw(GetImageWindowControl().hwc_imageWindow.getHWindowControl().HalconWindow, "fill");
                            }
                            else
                            {
                                HOperatorSet.SetDraw(GetImageWindowControl().hwc_imageWindow.getHWindowControl().HalconWindow, "margin");
                            }
                            HTuple circleRow, circleColumn, circleRadius;
                            HOperatorSet.SmallestCircle(SelectResultRegion, out circleRow, out circleColumn, out circleRadius);
                            HObject ho_cir_c1;
                            HOperatorSet.GenCircle(out ho_cir_c1, circleRow, circleColumn, circleRadius);
                            // When Runtool is set, the circle goes to the tool window; otherwise
                            // it goes to the main image window.
                            if (Runtool)
                                UI_EdgeLimit.Instance.hWindow_Final1.DispObj(ho_cir_c1, "green");
                            else
                                GetImageWindowControl().hwc_imageWindow.DispObj(ho_cir_c1, "green");
                        }
                        HTuple area, row, column;
                        // AreaCenter supplies the area and centroid. The remaining operators add
                        // the enclosing-circle radius, shape factors, orientation and bounding
                        // width and height.
                        HOperatorSet.AreaCenter(SelectResultRegion, out area, out row, out column);                     //面积计算
                        HTuple circumRow, circumColumn, circumRadius;
                        HOperatorSet.SmallestCircle(SelectResultRegion, out circumRow, out circumColumn, out circumRadius);                          //计算斑点的最小外接圆
                        HTuple circularity;
                        HOperatorSet.Circularity(SelectResultRegion, out circularity);
                        HTuple compactness;
                        HOperatorSet.Compactness(SelectResultRegion, out compactness);
                        HTuple convexity;
                        HOperatorSet.Convexity(SelectResultRegion, out convexity);
                        HTuple rectangularity;
                        HOperatorSet.Rectangularity(SelectResultRegion, out rectangularity);
                        HTuple cirPhi;
                        HOperatorSet.OrientationRegion(SelectResultRegion, out cirPhi);
                        HTuple cirHeight, cirWidth, factor;
                        HOperatorSet.HeightWidthRatio(SelectResultRegion, out cirHeight, out cirWidth, out factor);
                        EdgeBlobResult edge = new EdgeBlobResult();
                        // Each HTuple is converted through its text form and rounded to 3
                        // decimals. The grid and the string match in Click_Result_List rely on
                        // these rounded values.
                        edge.Row = Math.Round(Convert.ToDouble(row.ToString()), 3);             //行坐标
                        edge.Col = Math.Round(Convert.ToDouble(column.ToString()), 3);          //列坐标
                        edge.Area = Math.Round(Convert.ToDouble(area.ToString()), 3);           //面积
                        edge.CircumcircleRadius = Math.Round(Convert.ToDouble(circumRadius.ToString()), 3);//外接圆半径
                        edge.circularity = Math.Round(Convert.ToDouble(circularity.ToString()), 3);//圆度
                        edge.compactness = Math.Round(Convert.ToDouble(compactness.ToString()), 3);//紧密度
                        edge.convexity = Math.Round(Convert.ToDouble(convexity.ToString()), 3);//凸度
                        edge.Rectangularity = Math.Round(Convert.ToDouble(rectangularity.ToString()), 3);//矩形度
                        edge.cirphi = Math.Round(Convert.ToDouble(cirPhi.ToString()), 3);//角度
                        edge.cirwith = Math.Round(Convert.ToDouble(cirWidth.ToString()), 3);//宽度
                        edge.cirheigh = Math.Round(Convert.ToDouble(cirHeight.ToString()), 3);//高度
                        edge.region = SelectResultRegion;
                        // Each blob adds its own set of outputs under the same names.
                        AddOutPutParam("Row", DataType.Double.ToString(), row);
                        AddOutPutParam("Col", DataType.Double.ToString(), column);
                        AddOutPutParam("面积", DataType.Double.ToString(), area);
                        AddOutPutParam("圆度", DataType.Double.ToString(), circularity);
                        AddOutPutParam("紧密度", DataType.Double.ToString(), compactness);
                        AddOutPutParam("凸度", DataType.Double.ToString(), convexity);
                        AddOutPutParam("矩形度", DataType.Double.ToString(), rectangularity);
                        AddOutPutParam("角度", DataType.Double.ToString(), cirPhi);
                        AddOutPutParam("宽度", DataType.Double.ToString(), cirWidth);
                        AddOutPutParam("长度", DataType.Double.ToString(), cirHeight);
                        AddOutPutParam("区域", DataType.HRegion.ToString(), new HRegion(SelectResultRegion));

                        // Stored in object order, before the sorting below.
                        listregion.Add(new HRegion(SelectResultRegion));
                        L_resultBlob.Add(edge);
                        if (displayCross)
                        {
                            HObject holocross;
                            HOperatorSet.GenCrossContourXld(out holocross, row, column, 20, 0);
                            if (UI_EdgeLimit.Instance.Visible)
                                UI_EdgeLimit.Instance.hWindow_Final1.DispObj(holocross, "blue");
                            else
                            {
                                if (Solution.starfrom)
                                    GetImageWindowControl().hwc_imageWindow.DispObj(holocross, "blue");
                            }
                            // The cross is published as an XLD output whether or not it was drawn.
                            AddOutPutParam("区域中心", DataType.xld.ToString(), new HXLD(holocross));
                        }

                    }
                    // Exchange sort that swaps whenever a later blob is larger, giving descending
                    // area. Example: areas 50, 300, 120 become 300, 120, 50.
                    for (int i = 0; i < L_resultBlob.Count - 1; i++)
                    {
                        for (int j = i + 1; j < L_resultBlob.Count; j++)
                        {
                            if (L_resultBlob[i].Area < L_resultBlob[j].Area)
                            {
                                EdgeBlobResult temp = L_resultBlob[i];
                                L_resultBlob[i] = L_resultBlob[j];
                                L_resultBlob[j] = temp;
                            }
                        }
                    }
                    // Row pass with tolerance spanPixelNum/2. With 100 the tolerance is 50. Rows
                    // 80 then 10 swap, since 70 > 50. Rows 30 then 10 stay, since 20 is not more
                    // than 50, so blobs within 50 rows keep their area order.
                    if (sortMode == SortMode.Row)
                    {
                        for (int i = 0; i < L_resultBlob.Count; i++)
                        {
                            for (int j = i + 1; j < L_resultBlob.Count; j++)
                            {
                                if (L_resultBlob[i].Row - L_resultBlob[j].Row > spanPixelNum / 2)
                                {
                                    EdgeBlobResult temp = L_resultBlob[i];
                                    L_resultBlob[i] = L_resultBlob[j];
                                    L_resultBlob[j] = temp;
                                }
                            }
                        }
                        // Column pass applied only within a row band. A blob at row 12, column 400
                        // ahead of one at row 20, column 100 is swapped, since 300 > 50 and
                        // |12−20| < 50.
                        for (int i = 0; i < L_resultBlob.Count; i++)
                        {
                            for (int j = i + 1; j < L_resultBlob.Count; j++)
                            {
                                if (L_resultBlob[i].Col - L_resultBlob[j].Col > spanPixelNum / 2 && Math.Abs(L_resultBlob[i].Row - L_resultBlob[j].Row) < spanPixelNum / 2)
                                {
                                    EdgeBlobResult temp = L_resultBlob[i];
                                    L_resultBlob[i] = L_resultBlob[j];
                                    L_resultBlob[j] = temp;
                                }
                            }
                        }
                    }
                    if (UI_EdgeLimit.Instance.Visible)
                    {
                        UI_EdgeLimit.Instance.dgv_result.Rows.Clear();
                        for (int i = 0; i < L_resultBlob.Count; i++)
                        {
                            int index = UI_EdgeLimit.Instance.dgv_result.Rows.Add();
                            // The 1-based number in cell 0 is what ClickResultDgv turns back into
                            // an index.
                            UI_EdgeLimit.Instance.dgv_result.Rows[index].Cells[0].Value = i + 1;
                            UI_EdgeLimit.Instance.dgv_result.Rows[index].Cells[1].Value = L_resultBlob[i].Area;
                            UI_EdgeLimit.Instance.dgv_result.Rows[index].Cells[2].Value = L_resultBlob[i].Row;
                            UI_EdgeLimit.Instance.dgv_result.Rows[index].Cells[3].Value = L_resultBlob[i].Col;
                            UI_EdgeLimit.Instance.dgv_result.Rows[index].Cells[4].Value = L_resultBlob[i].circularity;
                            UI_EdgeLimit.Instance.dgv_result.Rows[index].Cells[5].Value = L_resultBlob[i].compactness;
                            UI_EdgeLimit.Instance.dgv_result.Rows[index].Cells[6].Value = L_resultBlob[i].convexity;
                            UI_EdgeLimit.Instance.dgv_result.Rows[index].Cells[7].Value = L_resultBlob[i].Rectangularity;
                            UI_EdgeLimit.Instance.dgv_result.Rows[index].Cells[8].Value = L_resultBlob[i].CircumcircleRadius;
                            UI_EdgeLimit.Instance.dgv_result.Rows[index].Cells[9].Value = L_resultBlob[i].cirwith;
                            UI_EdgeLimit.Instance.dgv_result.Rows[index].Cells[10].Value = L_resultBlob[i].cirheigh;
                            UI_EdgeLimit.Instance.dgv_result.Rows[index].Cells[11].Value = L_resultBlob[i].cirphi;
                        }
                    }
                    // The published pose is the first blob after sorting: X holds its row, Y its
                    // column and U its orientation.
                    result.Clear();
                    if (L_resultBlob.Count > 0)
                    {
                        XYU xyu = new XYU();
                        xyu.Point.X = L_resultBlob[0].Row;
                        xyu.Point.Y = L_resultBlob[0].Col;
                        xyu.U = L_resultBlob[0].cirphi;
                        result.Add(xyu);
                    }
                }
                // The verdict is computed after the lock is released.
                isOk = true;
                if (listregion.Count != 0)
                {
                    // Any pixel of the first blob lying outside the inner rectangle counts as NG.
                    // That includes pixels in the 2-pixel band along the search rectangle's edge.
                    // A blob that touches the edge of the search rectangle therefore fails, while
                    // one kept 3 pixels inside passes.
                    HRegion outside = listregion[0].Difference(region);
                    commonResult = new CommonResult();
                    if (outside.Area.D > 0)
                    {
                        commonResult.str = "NG";
                        isOk = false;
                    }
                    else
                    {
                        commonResult.str = "OK";
                    }
                    ResultsList.Add(commonResult);
                    // Stores the list object itself under this module's name, replacing the list
                    // cleared at the start of the run.
                    unitCell.ResultsDic[ModuleParam.ModuleName] = ResultsList;
                    AddOutPutParam("检测矩形", DataType.RegionList.ToString(), listregion);
                    AddOutPutParam("点位置", DataType.XYU.ToString(), result[0]);
                    AddOutPutParam("点位置集合", DataType.XYU.ToString(), result);
                }
                else
                {
                    // No blob at all: the verdict is NG with a segmentation message, the pose is
                    // zero and the run state is false.
                    isOk = false;
                    commonResult = new CommonResult();
                    commonResult.str = "NG,标签分割异常";
                    ResultsList.Add(commonResult);
                    unitCell.ResultsDic[ModuleParam.ModuleName] = ResultsList;
                    XYU xyu = new XYU();
                    xyu.Point.X = 0;
                    xyu.Point.Y = 0;
                    xyu.U = 0;
                    result.Add(xyu);
                    AddOutPutParam("点位置", DataType.XYU.ToString(), result[0]);
                    AddOutPutParam("点位置集合", DataType.XYU.ToString(), result);
                    AddOutPutParam("模块运行状态", DataType.Bool.ToString(), false);
                    return isOk;
                }

                // The run state output is true even when the verdict is NG. The return value
                // carries OK/NG.
                AddOutPutParam("模块运行状态", DataType.Bool.ToString(), true);
                return isOk;
            }
            catch (Exception ex)
            {
                // Any exception during the run is recorded as a module-failure NG and logged. The
                // method then returns false instead of throwing.
                commonResult = new CommonResult();
                commonResult.str = "NG,模块运行异常";
                ResultsList.Add(commonResult);
                unitCell.ResultsDic[ModuleParam.ModuleName] = ResultsList;
                AddOutPutParam("模块运行状态", DataType.Bool.ToString(), false);
                Log.SaveError(ex);
                return false;
            }
        }
        /// <summary>
        /// 序列化分配
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // Fields that are not serialized come back null after loading. This recreates the ones
            // that are used without a null check. SehRegion, resultRegion and ResultsList are
            // instead recreated inside ExeModule.
            if (result == null)
            {
                result = new List<XYU>();   //运算结果，中点，角度
            }
            if (outputRegion == null)
            {
                outputRegion = new HObject();
            }

            if (inputSearchRegion == null)
            {
                inputSearchRegion = new HObject();
            }
            if (searchRegionImage == null)
            {
                searchRegionImage = new HImage();
            }
            if (listregion == null)
            {
                listregion = new List<HRegion>();
            }
        }



    }
}
