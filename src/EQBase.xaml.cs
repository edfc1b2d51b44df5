/*
 * Draws an equalizer-style chart background in WPF: a grid whose vertical lines stand for
 * frequencies and whose horizontal lines stand for gains, with value labels along chosen edges.
 * The curve itself is left to the virtual Draw, which derived controls override. Each axis is a
 * value array placed at evenly spaced pixel positions, so the frequency axis is spaced by index
 * rather than by value. GetPointByValue interpolates linearly between neighbouring entries to map
 * values to pixels and back. The value arrays come from the InitCoordRange overloads or
 * Feqr_X_Points, and UpdateBisectrixPoints rebuilds the pixel arrays on every render and resize;
 * that rebuild must happen before any mapping call reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Forms;

namespace Tiger.Gui.UserControls
{
    /// <summary>
    /// 均衡器界面基类
    /// </summary>
    public partial class EQBase : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// When set, DrawGrid paints this bitmap over GridRect instead of the filled rectangle and
        /// grid lines; labels are still drawn.
        /// </summary>
        System.Drawing.Bitmap gridBackImage = null;
        Pen gridPen = new Pen(Brushes.Green, 1);
        /// <summary>
        /// Protected pens for derived classes; LineColor replaces LinePen's brush, and nothing in
        /// this class changes CurrentLinePen.
        /// </summary>
        protected Pen LinePen = new Pen(Brushes.LightGray, 1.5);
        protected Pen CurrentLinePen = new Pen(Brushes.Red, 2);
        SolidColorBrush gridBrush = new SolidColorBrush(Brushes.LightSteelBlue.Color);
        SolidColorBrush markBrush = new SolidColorBrush(Brushes.White.Color);
        /// <summary>
        /// Edges that carry labels: Left and Right get gain labels, Top and Bottom get frequency
        /// labels.
        /// </summary>
        AnchorStyles markAround = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
        /// <summary>
        /// Space between the control edge and the grid. The start value matches what
        /// UpdateGridMargin gives for the default markAround: 30, 30 and 20 from defaultMarkPadding
        /// on the labelled left, right and bottom edges, and gridNotMarkWidth (10) on the
        /// unlabelled top.
        /// </summary>
        Padding gridMargin = new Padding(30, 10, 30, 20);
        //控制上下留白
        int gridNotMarkWidth = 10;
        /// <summary>
        /// Margin used on each edge that shows labels; an edge without labels gets gridNotMarkWidth
        /// instead.
        /// </summary>
        Padding defaultMarkPadding = new Padding(30, 20, 30, 20);
        /// <summary>
        /// Inset of GridValueRect inside GridRect, so the first and last line positions sit this
        /// far inside the drawn border.
        /// </summary>
        Padding gridPadding = new Padding(5, 5, 5, 6);
        float[] VerticalMarkValuePoints = Feqr_MarkValue_Points;
        /// <summary>
        /// Gains from top row to bottom row. Their steps differ (3, then 4) but the rows are evenly
        /// spaced, so the gain scale is linear only within each segment.
        /// </summary>
        float[] HorizontalMarkValuePoints = new float[] { 15, 12, 8, 4, 0, -4, -8, -12, -15 };
        float[] VerticalMarkValuePoints_Position;
        /// <summary>
        /// Frequencies spread evenly across the value area; VerticalMarkValuePoints only choose
        /// where lines and labels appear on this scale.
        /// </summary>
        float[] VerticalBisectrixPoints_Feqr = Feqr_MarkValue_Points;
        float[] VerticalBisectrixPoints_Position;
        float[] HorizontalBisectrixPoints_Position;

        /// <summary>
        /// Static, so shared by every instance; each new control's frequency arrays start as this
        /// same array.
        /// </summary>
        public static float[] Feqr_MarkValue_Points = new float[] { 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000 };
        /// <summary>
        /// 31 frequencies from 20 to 20000, usable as verticalBisectrixPoints_Feqr for a finer
        /// evenly spaced frequency scale.
        /// </summary>
        public static float[] Feqr_31Bisectrix_Points = new float[] { 20, 25, 31.5f, 40, 50, 63, 80, 100, 125, 160, 200, 250, 315, 400, 500, 630, 800, 1000, 1250, 1600, 2000, 2500, 3150, 4000, 5000, 6300, 8000, 10000, 12500, 16000, 20000 };

        #region  初始化区
        public EQBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 同时设置垂直坐标轴（x轴）和水平坐标轴（y轴）
        /// </summary>
        /// <param name="verticalMarkValuePoints">垂直坐标轴值格式化字符串数组</param>
        /// <param name="horizontalMarkValuePoints">水平轴的格式化字符串数组</param>
        public void InitCoordRange(float[] verticalMarkValuePoints,
            float[] horizontalMarkValuePoints)
        {
            // The same array serves as both the labelled frequencies and the interpolation scale,
            // so each mark gets its own evenly spaced column.
            InitCoordRange(verticalMarkValuePoints, verticalMarkValuePoints, horizontalMarkValuePoints);
        }

        /// <summary>
        /// 根据最大值最小值及步长初始化坐标轴
        /// </summary>
        /// <param name="minVerticalValue"></param>
        /// <param name="maxVerticalValue"></param>
        /// <param name="verticalStep"></param>
        /// <param name="minHorizontalValue"></param>
        /// <param name="maxHorizontalValue"></param>
        /// <param name="horizontalStep"></param>
        public void InitCoordRange(float minVerticalValue, float maxVerticalValue, float verticalStep,
            float minHorizontalValue, float maxHorizontalValue, float horizontalStep)
        {
            // For example, min -15, max 15, step 5 gives -15, -10, -5, 0, 5, 10, 15; with step 4
            // it gives -15, -11, -7, -3, 1, 5, 9, 13, 15.
            float[] verticalMarkValuePoints = GetArrayByMaxMinStep(minVerticalValue, maxVerticalValue, verticalStep);
            float[] horizontalMarkValuePoints = GetArrayByMaxMinStep(minHorizontalValue, maxHorizontalValue, horizontalStep);
            InitCoordRange(verticalMarkValuePoints, verticalMarkValuePoints, horizontalMarkValuePoints);
        }

        /// <summary>
        /// 初始化坐标轴
        /// </summary>
        /// <param name="verticalMarkValuePoints"></param>
        /// <param name="verticalBisectrixPoints_Feqr"></param>
        /// <param name="horizontalMarkValuePoints"></param>
        public void InitCoordRange(float[] verticalMarkValuePoints,float[] verticalBisectrixPoints_Feqr,
            float[] horizontalMarkValuePoints)
        {
            // Arrays are kept by reference, so later changes by the caller show up in the chart.
            // Positions are recomputed at once, so the mapping methods work before the next
            // render.
            HorizontalMarkValuePoints = horizontalMarkValuePoints;
            VerticalMarkValuePoints = verticalMarkValuePoints;
            VerticalBisectrixPoints_Feqr = verticalBisectrixPoints_Feqr;
            UpdateBisectrixPoints();
        }

        /// <summary>
        /// 设置垂直坐标轴（x轴）
        /// </summary>
        /// <param name="verticalMarkValuePoints">垂直坐标轴值格式化字符串数组</param>
        public void InitVerticalCoordRange(float[] verticalMarkValuePoints)
        {
            // Only the labelled frequencies change; the interpolation scale stays, so the new
            // marks are placed on the existing frequency spacing.
            VerticalMarkValuePoints = verticalMarkValuePoints;
            UpdateBisectrixPoints();
        }

        /// <summary>
        /// The backing field is static, so setting MinSize on one control changes it for all of
        /// them.
        /// </summary>
        [Browsable(false)]
        protected Size MinSize { get { return minSize; } set { minSize = value; } }
        static Size minSize = new Size(150, 150);

        #endregion  初始化区

        #region  属性区
        /// <summary>
        /// 设置网格颜色
        /// </summary>
        [Category("CurveDiagram")]
        public System.Windows.Media.Color GridColor
        {
            // The cast holds because the field starts as a SolidColorBrush and the setter only
            // ever stores one.
            get { return ((SolidColorBrush)gridPen.Brush).Color; }
            set
            {
                gridPen.Brush = new SolidColorBrush(value);
                // Only queues a new OnRender; the new colour appears on the next render pass.
                this.InvalidateVisual();
            }
        }
        /// <summary>
        /// 设置折线颜色
        /// </summary>
        [Category("CurveDiagram")]
        public System.Windows.Media.Color LineColor
        {
            get { return ((SolidColorBrush)LinePen.Brush).Color; }
            set
            {
                LinePen.Brush = new SolidColorBrush(value);
                this.InvalidateVisual();
            }
        }

        [Category("CurveDiagram")]
        public System.Windows.Media.Color GridBackColor
        {
            get { return gridBrush.Color; }
            set
            {
                // Changes the existing brush in place rather than replacing it.
                gridBrush.Color = value;
                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// 设置网格背景图片，与GridBackColor互斥
        /// 设置了背景图片GridBackColor将失效
        /// </summary>
        public System.Drawing.Bitmap GridBackImage
        {
            get { return gridBackImage; }
            set
            {
                gridBackImage = value;
                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// 设置网格的坐标值位置
        /// </summary>
        [Category("CurveDiagram")]
        public AnchorStyles MarkAround
        {
            get { return markAround; }
            set
            {
                // UpdateSize must run while markAround still holds the old value, because it
                // compares the old edges with the new ones.
                if (value != markAround)
                {
                    UpdateSize(markAround, value);
                    markAround = value;
                    UpdateGridMargin();
                    this.InvalidateVisual();
                }
            }
        }


        /// <summary>
        /// Resizes the control so the grid keeps its size when labels are added to or removed from
        /// an edge. Each edge that gains labels adds that side of defaultMarkPadding minus
        /// gridNotMarkWidth, and each edge that loses them subtracts it. With defaults, dropping
        /// Left shrinks Width by 30 − 10 = 20.
        /// </summary>
        void UpdateSize(AnchorStyles oldAround, AnchorStyles newAround)
        {
            bool l = (oldAround & AnchorStyles.Left) == AnchorStyles.Left;
            bool r = (oldAround & AnchorStyles.Right) == AnchorStyles.Right;
            bool t = (oldAround & AnchorStyles.Top) == AnchorStyles.Top;
            bool b = (oldAround & AnchorStyles.Bottom) == AnchorStyles.Bottom;

            bool l1 = (newAround & AnchorStyles.Left) == AnchorStyles.Left;
            bool r1 = (newAround & AnchorStyles.Right) == AnchorStyles.Right;
            bool t1 = (newAround & AnchorStyles.Top) == AnchorStyles.Top;
            bool b1 = (newAround & AnchorStyles.Bottom) == AnchorStyles.Bottom;

            if (l && !l1)
            {
                //减
                this.Width -= defaultMarkPadding.Left - gridNotMarkWidth;
            }
            else if (!l && l1)
            {
                //加
                this.Width += defaultMarkPadding.Left - gridNotMarkWidth;
            }

            if (r && !r1)
            {
                this.Width -= defaultMarkPadding.Right - gridNotMarkWidth;
            }
            else if (!r && r1)
            {
                this.Width += defaultMarkPadding.Right - gridNotMarkWidth;
            }
            if (t && !t1)
            {
                this.Height -= defaultMarkPadding.Top - gridNotMarkWidth;
            }
            else if (!t && t1)
            {
                this.Height += defaultMarkPadding.Top - gridNotMarkWidth;
            }
            if (b && !b1)
            {
                this.Height -= defaultMarkPadding.Bottom - gridNotMarkWidth;
            }
            else if (!b && b1)
            {
                this.Height += defaultMarkPadding.Bottom - gridNotMarkWidth;
            }
        }



        void UpdateGridMargin()
        {
            // Every edge starts at gridNotMarkWidth, and labelled edges are then raised to their
            // defaultMarkPadding side.
            Padding grid = new Padding(gridNotMarkWidth);
            if ((markAround & AnchorStyles.Left) == AnchorStyles.Left)
            {
                grid.Left = defaultMarkPadding.Left;

            }
            if ((markAround & AnchorStyles.Top) == AnchorStyles.Top)
            {
                grid.Top = defaultMarkPadding.Top;

            }
            if ((markAround & AnchorStyles.Right) == AnchorStyles.Right)
            {

                grid.Right = defaultMarkPadding.Right;
            }

            if ((markAround & AnchorStyles.Bottom) == AnchorStyles.Bottom)
            {

                grid.Bottom = defaultMarkPadding.Bottom;
            }
            gridMargin = grid;


        }
        /// <summary>
        /// 未设置坐标轴值位置的网格边距
        /// </summary>
        public int GridNotMarkWidth
        {
            get { return gridNotMarkWidth; }
            set
            {
                // A negative width is ignored without error and the old value stays.
                if (value >= 0)
                {
                    gridNotMarkWidth = value;
                    UpdateGridMargin();
                    this.InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// 坐标轴值的位置边距
        /// </summary>
        public Padding MarkPadding
        {
            get { return defaultMarkPadding; }
            set
            {
                // Not validated; the new margins apply only to edges named in MarkAround.
                defaultMarkPadding = value;
                UpdateGridMargin();
                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// 在网格四边留出间隔（不绘制）
        /// </summary>
        [TypeConverter(typeof(PaddingConverter))]
        [Category("CurveDiagram")]
        public Padding GridPadding
        {
            get { return gridPadding; }
            set
            {
                // Positions inside the grid follow on the next render, because OnRender rebuilds
                // them from GridValueRect.
                gridPadding = value;
                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// 设置[20-20000]差分点个数 
        /// </summary>
        [DefaultValue(typeof(float[]), "20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000")]
        public float[] Feqr_X_Points
        {
            get { return EQBase.Feqr_MarkValue_Points; }
            set
            {
                // Replacing the static array affects controls created afterwards. Other existing
                // controls keep the arrays they already hold.
                EQBase.Feqr_MarkValue_Points = value;
                this.VerticalMarkValuePoints = value;
                VerticalBisectrixPoints_Feqr = value;
                UpdateBisectrixPoints();
                this.InvalidateVisual();
            }
        }


        #endregion

        #region  实用方法区

        /// <summary>
        /// 获取指定小数位数的乘数 
        /// </summary>
        /// <param name=" decimalOffset"> 要移动的小数位数</param>
        /// <returns>返回指定小数位数的乘数</returns>
        protected int GetMultiple(int decimalOffset)
        {
            // Builds "1" followed by decimalOffset zeros and parses it, so 2 gives "100" and then
            // 100. An offset of 10 or more exceeds int, and int.Parse throws.
            return int.Parse("1".PadRight(decimalOffset + 1, '0'));
        }

        private float[] GetArrayByMaxMinStep(float min, float max, float step)
        {
            // Rejects a zero step or one that points away from max; if min equals max the loop
            // never runs and the result is just { max }.
            if ((min < max && step <= 0) || (min > max && step >= 0))
                throw new Exception(string.Format("参数错误. 最小值: {0}, 最大值{1}, 步长{2}.", min, max, step));
            List<float> list = new List<float>();
            // Each value is computed from min and its index, so float rounding does not pile up.
            // max is always appended last.
            for (int i = 0; step > 0 ? min + step * i < max : min + step * i > max; i++)
                list.Add(min + step * i);
            list.Add(max);
            return list.ToArray();
        }

        #endregion

        #region  外观绘制区

        /// <summary>
        /// Order matters: positions are rebuilt first, the grid goes under the labels, and the
        /// derived curve is painted last, on top.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            UpdateBisectrixPoints();
            DrawGrid(drawingContext);
            DrawMark(drawingContext);
            // In the designer only the grid and labels are shown; the derived Draw is skipped.
            if (!DesignerProperties.GetIsInDesignMode(this))
                Draw(drawingContext);
        }

        /// <summary>
        /// Override point for derived controls; map values to pixels with GetPointByFreqGain, whose
        /// positions are fresh at this point.
        /// </summary>
        protected virtual void Draw(DrawingContext g)
        {

        }

        void DrawGrid(DrawingContext g)
        {
            if (gridBackImage != null)
            {
                // The bitmap is encoded to PNG in memory and decoded as a WPF frame. OnLoad reads
                // the image fully before the stream is disposed.
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    gridBackImage.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    stream.Position = 0;
                    g.DrawImage(System.Windows.Media.Imaging.BitmapFrame.Create(stream, System.Windows.Media.Imaging.BitmapCreateOptions.None, System.Windows.Media.Imaging.BitmapCacheOption.OnLoad), GridRect);
                }
            }
            else
            {
                // The filled rectangle is drawn first so the grid lines land on top of it.
                DrawGridRect(g);
                DrawVerticalLine(g);
                DrawHorizontalLine(g);
            }
        }

        void DrawGridRect(DrawingContext g)
        {
            g.DrawRectangle(gridBrush, gridPen, GridRect);
        }

        private void UpdateVerticalBisectrixPoints()
        {
            Rect r = GridValueRect;
            VerticalBisectrixPoints_Position = new float[VerticalBisectrixPoints_Feqr.Length];
            for (int i = 0; i < VerticalBisectrixPoints_Feqr.Length; i++)
            {
                // Columns are evenly spaced by index. With 10 frequencies and a value width of
                // 900, they sit at Left + 0, 100, …, 900.
                VerticalBisectrixPoints_Position[i] = (float)r.Left + (float)r.Width / (VerticalBisectrixPoints_Feqr.Length - 1) * i;
            }

            // Must follow the loop above, because GetVerticalPointByFreq interpolates over the
            // positions just computed.
            VerticalMarkValuePoints_Position = new float[VerticalMarkValuePoints.Length];
            for (int i = 0; i < VerticalMarkValuePoints.Length; i++)
            {
                VerticalMarkValuePoints_Position[i] = GetVerticalPointByFreq(VerticalMarkValuePoints[i]);
            }
        }

        private void UpdateHorizontalBisectrixPoints()
        {
            Rect r = GridValueRect;

            HorizontalBisectrixPoints_Position = new float[HorizontalMarkValuePoints.Length];
            for (int i = 0; i < HorizontalMarkValuePoints.Length; i++)
            {
                // Rows are evenly spaced top to bottom. With 9 gains and a height of 240, the step
                // is 30, so +15 is at Top and -15 at Top + 240.
                HorizontalBisectrixPoints_Position[i] = (float)r.Top + (float)r.Height / (HorizontalMarkValuePoints.Length - 1) * i;
            }
        }

        private float GetVerticalPointByFreq(float freq)
        {
            return GetPointByValue(freq, VerticalBisectrixPoints_Feqr, VerticalBisectrixPoints_Position);
        }

        private float GetHorizontalPointByGain(float gain)
        {
            return GetPointByValue(gain, HorizontalMarkValuePoints, HorizontalBisectrixPoints_Position);
        }

        /// <summary>
        /// Inverse mapping: the pixel row is interpolated over the row positions, then clamped to
        /// the gain range.
        /// </summary>
        public float GetGainByVerticalPoint(int y)
        {
            return GetPointByValue(y, HorizontalBisectrixPoints_Position, HorizontalMarkValuePoints);
        }

        /// <summary>
        /// Pixel column to frequency. Because columns are evenly spaced, a pixel halfway between
        /// the 50 and 100 columns gives 75.
        /// </summary>
        public float GetFreqByHorizontalPoint(int x)
        {
            return GetPointByValue(x, VerticalBisectrixPoints_Position, VerticalBisectrixPoints_Feqr);
        }

        public Point GetPointByFreqGain(float freq, float gain)
        {
            // Both coordinates are truncated toward zero by the int casts.
            return new Point((int)GetVerticalPointByFreq(freq), (int)GetHorizontalPointByGain(gain));
        }


        /// <summary>
        /// 如果传入值大于线上值，返回最右边位置；如果小于线上值返回最左边位置；
        /// </summary>
        /// <param name="value"></param>
        /// <param name="valueRegion"></param>
        /// <param name="PointRegion"></param>
        /// <returns></returns>
        float GetPointByValue(float value, float[] valueRegion, float[] PointRegion)
        {
            // The range comes from the two endpoints, so both ascending arrays (frequencies,
            // pixels) and descending ones (gains) work.
            float maxValue = Math.Max(valueRegion[0], valueRegion[valueRegion.Length - 1]);
            float minValue = Math.Min(valueRegion[0], valueRegion[valueRegion.Length - 1]);

            // Arrays of different length give 0 instead of a mapped value.
            if (valueRegion.Length != PointRegion.Length)
            {
                return 0;
            }
            // Out-of-range values are clamped, so a frequency of 30000 maps to the last column and
            // a gain of -20 maps to the -15 row.
            value = Math.Max(minValue, Math.Min(value, maxValue));
            // The last entry starts no segment, so GetValueRegionIndex would not match it; it is
            // handled here.
            if (value == valueRegion[valueRegion.Length - 1])
            {
                return PointRegion[valueRegion.Length - 1];
            }
            else
            {
                int index = GetValueRegionIndex(value, valueRegion);
                if (index != -1)
                {
                    float a = PointRegion[index];
                    float b = PointRegion[index + 1];
                    float c = valueRegion[index];
                    float d = valueRegion[index + 1];

                    float v = value - c;

                    // For example, freq 70 on the default scale lies between 50 (index 1) and 100
                    // (index 2), so the result is 20/50 = 40% of the way from column 1 to column
                    // 2.
                    return a + (b - a) / (d - c) * v;
                }
                else return 0;
            }
        }

        /// <summary>
        /// Finds the first segment that holds value, either at its start or strictly inside it, for
        /// either sort order.
        /// </summary>
        int GetValueRegionIndex(float value, float[] valueRegion)
        {
            for (int i = 0; i < valueRegion.Length - 1; i++)
            {
                float maxValue = Math.Max(valueRegion[i], valueRegion[i + 1]);
                float minValue = Math.Min(valueRegion[i], valueRegion[i + 1]);
                // && binds tighter than ||, so a value equal to valueRegion[i] matches segment i
                // even at its start.
                if (minValue < value && value < maxValue || value == valueRegion[i])
                {
                    return i;
                }
            }
            // Reached, for example, for NaN, where every comparison is false; GetPointByValue then
            // returns 0.
            return -1;
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateBisectrixPoints();
        }

        void UpdateBisectrixPoints()
        {
            UpdateVerticalBisectrixPoints();
            UpdateHorizontalBisectrixPoints();
        }

        #endregion

        #region  内部属性
        /// <summary>
        /// 与控件大小相同的矩形度量
        /// </summary>      
        [Browsable(false)]
        public Rect GridRect
        {
            get
            {

                // Spans the control's Width and Height minus gridMargin on each side.
                return new Rect(new System.Windows.Point(gridMargin.Left, gridMargin.Top),
                    new Size(Width - gridMargin.Left - gridMargin.Right, Height - gridMargin.Top - gridMargin.Bottom));
            }
        }

        /// <summary>
        /// XY轴交叉区的度量（去除padding值后的区域）
        /// </summary>
        public Rect GridValueRect
        {
            get
            {
                Rect original = GridRect;
                // GridRect shrunk by GridPadding; every line and label position is computed inside
                // this area.
                return new Rect(original.X + gridPadding.Left, original.Y + gridPadding.Top, original.Width - gridPadding.Left - gridPadding.Right, original.Height - gridPadding.Top - gridPadding.Bottom);
            }
        }

        #endregion

        #region  方格和坐标轴
        public void DrawVerticalLine(DrawingContext g)//X轴谐波频点
        {
            // Lines run the full GridRect height, although their x positions come from the padded
            // value area.
            int top = (int)(GridRect.Top);
            int bottom = (int)(GridRect.Bottom);
            foreach (float point in VerticalMarkValuePoints_Position)//垂直坐标轴XY（20、50、100、200、500、1000、2000、5000、10000，20000）
            {
                // Convert.ToInt32 rounds to the nearest integer (ties to even), while the casts
                // above truncate.
                int p = System.Convert.ToInt32(point);
                g.DrawLine(gridPen, new Point(p, top), new Point(p, bottom));
            }
        }
        public void DrawHorizontalLine(DrawingContext g)     //横坐标谐波参数
        {
            int left = (int)(GridRect.Left);
            int right = (int)(GridRect.Right);
            // One full-width line is drawn per gain row, including the first and last, which sit
            // GridPadding inside the border.
            foreach (float point in HorizontalBisectrixPoints_Position)
            {
                int p = System.Convert.ToInt32(point);

                g.DrawLine(gridPen, new Point(left, p), new Point(right, p));
            }
        }

        public void DrawMark(DrawingContext g)
        {
            DrawHorizontalMark(g);
            DrawVerticalMark(g);
        }

        private void DrawHorizontalMark(DrawingContext g)   //X轴谐波频点
        {
            int top = (int)(GridRect.Top);
            int bottom = (int)(GridRect.Bottom);
            // Frequency labels, drawn once per labelled frequency, not per scale entry.
            for (int i = 0; i < VerticalMarkValuePoints.Length; i++)
            {
                string s = GetMarkString(VerticalMarkValuePoints[i]);
                // The label is measured in the Tahoma 20 it is drawn with, so it centres on its column.
                FormattedText text = new FormattedText(s, System.Globalization.CultureInfo.CurrentCulture, this.FlowDirection, new Typeface("Tahoma"), 20, this.markBrush);

                if ((MarkAround & AnchorStyles.Bottom) == AnchorStyles.Bottom)
                {
                    // Centred on its column, with its top at the bottom edge of the grid.
                    g.DrawText(text, new Point(VerticalMarkValuePoints_Position[i] - text.Width / 2, bottom));
                }
                if ((MarkAround & AnchorStyles.Top) == AnchorStyles.Top)
                {
                    // Placed so its bottom touches the top edge of the grid.
                    g.DrawText(text, new Point(VerticalMarkValuePoints_Position[i] - text.Width / 2, top - text.Height));
                }
            }
        }

        private string GetMarkString(float mark)
        {
            // Values under 1000 print as they are (31.5); larger ones are divided by 1000, rounded
            // to 3 decimals and suffixed K (2000 → "2K", 12500 → "12.5K"), in the current culture.
            if (mark < 1000)
                return mark.ToString();
            else return Math.Round(mark / 1000, 3).ToString("g") + "K";
        }



        private void DrawVerticalMark(DrawingContext g)    //横坐标谐波参数
        {
            int right = (int)(GridRect.Right);
            int left = (int)(GridRect.Left);

            // "##" is measured once, so every gain label gets the same vertical offset, whatever
            // its text.
            FormattedText valueSize = new FormattedText("##", System.Globalization.CultureInfo.CurrentCulture, this.FlowDirection, new Typeface("Tahoma"), 20, this.markBrush);
            for (int i = 0; i < HorizontalMarkValuePoints.Length; i++)
            {
                float gain = HorizontalMarkValuePoints[i];
                // Zero and positive gains get a leading "+"; negative gains already carry their
                // "-".
                string s = (gain >= 0 ? "+" : "") + gain;
                FormattedText text = new FormattedText(s, System.Globalization.CultureInfo.CurrentCulture, this.FlowDirection, new Typeface("Tahoma"), 20, this.markBrush);
                if ((MarkAround & AnchorStyles.Right) == AnchorStyles.Right)
                {
                    // On the right the label starts at the grid edge; on the left it ends at the
                    // edge, since it is shifted by its own width.
                    g.DrawText(text, new Point(right, HorizontalBisectrixPoints_Position[i] - valueSize.Height / 2));
                }
                if ((MarkAround & AnchorStyles.Left) == AnchorStyles.Left)
                {
                    g.DrawText(text, new Point(left - text.Width, HorizontalBisectrixPoints_Position[i] - valueSize.Height / 2));
                }
            }
        }

        #endregion
    }
}
