/*
 * Shows a WPF window whose only content is an EQBase-derived control that draws straight segments
 * through fixed (frequency, gain) pairs; Main sizes the control and sets its coordinate range
 * before the window is run.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Tiger.Gui.UserControls;

namespace Example
{
    /// <summary>
    /// 示例均衡器：在网格上画一条经过几个（频率，增益）点的曲线
    /// </summary>
    class CurveEQ : EQBase
    {
        static readonly float[,] points = { { 20, 0 }, { 100, 6 }, { 1000, -4 }, { 5000, 8 }, { 20000, 0 } };

        protected override void Draw(DrawingContext g)
        {
            // Stopping one short of the row count makes each pass join point i to point i+1, so
            // the five rows give four segments.
            for (int i = 0; i + 1 < points.GetLength(0); i++)
            {
                g.DrawLine(LinePen, GetPointByFreqGain(points[i, 0], points[i, 1]),
                    GetPointByFreqGain(points[i + 1, 0], points[i + 1, 1]));
            }
        }
    }

    static class Program
    {
        /// <summary>
        /// WPF requires the UI thread to be single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            CurveEQ eq = new CurveEQ { Width = 800, Height = 400 };
            eq.InitCoordRange(EQBase.Feqr_MarkValue_Points, EQBase.Feqr_31Bisectrix_Points,
                new float[] { 15, 12, 8, 4, 0, -4, -8, -12, -15 });
            Window window = new Window { Title = "EQBase", Content = eq, SizeToContent = SizeToContent.WidthAndHeight, Background = Brushes.Black };
            new Application().Run(window);
        }
    }
}
