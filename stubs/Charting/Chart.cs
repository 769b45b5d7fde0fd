// Stand-in for System.Windows.Forms.DataVisualization.Charting, whose Mono assembly throws
// NotImplementedException. Only what FormChart uses: a Y range with a grid, the points' X labels,
// each series as a line and its name as the legend.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// 이름이 있는 chart 요소
    /// </summary>
    public class ChartNamedElement
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// 이름으로도 찾을 수 있는 chart 요소 목록
    /// </summary>
    public class NamedCollection<T> : List<T> where T : ChartNamedElement
    {
        public T this[string name] { get { return Find(element => element.Name == name); } }
    }

    public enum AxisEnabled { Auto, True, False }

    public enum Docking { Top, Right, Bottom, Left }

    public enum SeriesChartType { Line, Spline }

    /// <summary>
    /// 축의 범위와 눈금 간격
    /// </summary>
    public class Axis
    {
        public double Interval { get; set; }
        public bool IsLabelAutoFit { get; set; }
        public double Maximum { get; set; }
        public double Minimum { get; set; }
        public AxisEnabled Enabled { get; set; }
    }

    /// <summary>
    /// 그림 영역: Y축 범위는 AxisY
    /// </summary>
    public class ChartArea : ChartNamedElement
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisX2 { get; } = new Axis();
        public Axis AxisY2 { get; } = new Axis();
    }

    /// <summary>
    /// 범례: 아래쪽 가운데에 series 이름을 그린다
    /// </summary>
    public class Legend : ChartNamedElement
    {
        public StringAlignment Alignment { get; set; }
        public Docking Docking { get; set; }
    }

    /// <summary>
    /// series의 점 목록: 바뀌면 chart를 다시 그린다
    /// </summary>
    public class DataPointCollection
    {
        internal readonly List<KeyValuePair<string, double>> points = new List<KeyValuePair<string, double>>();
        internal Control chart;

        public void Clear()
        {
            points.Clear();
            chart?.Invalidate();
        }

        public void AddXY(object x, double y)
        {
            points.Add(new KeyValuePair<string, double>(x.ToString(), y));
            chart?.Invalidate();
        }
    }

    /// <summary>
    /// 한 줄의 data series
    /// </summary>
    public class Series : ChartNamedElement
    {
        public int BorderWidth { get; set; } = 1;
        public string ChartArea { get; set; }
        public SeriesChartType ChartType { get; set; }
        public Color Color { get; set; }
        public string Legend { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    /// <summary>
    /// 첫 ChartArea의 Y축 범위에 각 series를 선으로 그리는 chart control
    /// </summary>
    public class Chart : Control, ISupportInitialize
    {
        public NamedCollection<ChartArea> ChartAreas { get; } = new NamedCollection<ChartArea>();
        public NamedCollection<Legend> Legends { get; } = new NamedCollection<Legend>();
        public SeriesCollection Series { get; }

        public Chart()
        {
            Series = new SeriesCollection(this);
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>
        /// 추가되는 series의 점이 바뀌면 이 chart를 다시 그리게 한다
        /// </summary>
        public class SeriesCollection : NamedCollection<Series>
        {
            private Chart chart;

            internal SeriesCollection(Chart chart) { this.chart = chart; }

            public new void Add(Series series)
            {
                series.Points.chart = chart;
                base.Add(series);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ChartAreas.Count == 0)
                return;
            Graphics g = e.Graphics;
            Axis axisY = ChartAreas[0].AxisY;
            Rectangle plot = new Rectangle(40, 10, Width - 50, Height - 60);
            Func<double, float> toY = value => plot.Bottom - (float)((value - axisY.Minimum) / (axisY.Maximum - axisY.Minimum) * plot.Height);

            for (double value = axisY.Minimum; axisY.Interval > 0 && value <= axisY.Maximum; value += axisY.Interval)
            {
                g.DrawLine(Pens.LightGray, plot.Left, toY(value), plot.Right, toY(value));
                g.DrawString(value.ToString(), Font, Brushes.Black, 2, toY(value) - 6);
            }
            g.DrawRectangle(Pens.Black, plot);

            float legendX = Width / 2 - Series.Count * 40;
            foreach (Series series in Series)
            {
                List<KeyValuePair<string, double>> points = series.Points.points;
                PointF[] line = new PointF[points.Count];
                for (int i = 0; i < points.Count; i++)
                {
                    line[i] = new PointF(plot.Left + plot.Width * (i + 0.5f) / points.Count, toY(points[i].Value));
                    SizeF label = g.MeasureString(points[i].Key, Font);
                    g.DrawString(points[i].Key, Font, Brushes.Black, line[i].X - label.Width / 2, plot.Bottom + 2 + (i % 2) * 12);
                }
                using (Pen pen = new Pen(series.Color, series.BorderWidth))
                {
                    if (line.Length > 1)
                        g.DrawLines(pen, line);
                    g.DrawLine(pen, legendX, Height - 12, legendX + 20, Height - 12);
                }
                g.DrawString(series.Name, Font, Brushes.Black, legendX + 24, Height - 19);
                legendX += 80;
            }
        }
    }
}
