// Stand-in for System.Windows.Forms.DataVisualization's Chart, because Mono's build of that
// assembly throws NotImplementedException (ChartAreas.Add). It has only the members this
// project uses (ExamUC.Designer.cs and ExamUC.PIChart_Load) and draws a doughnut with a legend.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Only Doughnut exists here, while the library's SeriesChartType lists many chart types such
    /// as Column, Line and Pie.
    /// </summary>
    public enum SeriesChartType { Doughnut }

    public enum Docking { Top, Right, Bottom, Left }

    /// <summary>
    /// Only None exists here, while the library's ChartColorPalette also names built-in palettes.
    /// </summary>
    public enum ChartColorPalette { None }

    public class ChartArea
    {
        public string Name { get; set; }
        public Color BackColor { get; set; }
    }

    public class Legend
    {
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Font Font { get; set; }
        public bool IsTextAutoFit { get; set; } = true;
        public Docking Docking { get; set; } = Docking.Right;
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;
    }

    public class DataPoint
    {
        public double[] YValues { get; set; } = new double[0];
        public Color Color { get; set; }
        public string LegendText { get; set; }
        public string Label { get; set; }
        public Font Font { get; set; }
        public Color LabelForeColor { get; set; } = Color.Black;

        // A doughnut does not draw X values, so only the Y values are kept.
        public void SetValueXY(object xValue, params object[] yValue)
        {
            YValues = yValue.Select(Convert.ToDouble).ToArray();
        }
    }

    public class Series
    {
        public Series()
        {
            Points = new DataPointCollection(() => Changed?.Invoke());
        }

        internal Action Changed { get; set; }

        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; }
        public int BorderWidth { get; set; } = 1;
        public Color BorderColor { get; set; }
        public DataPointCollection Points { get; }
    }

    // A collection that tells its chart to repaint when its items change.
    public class ChartElementCollection<T> : Collection<T>
    {
        internal ChartElementCollection(Action changed)
        {
            Changed = changed;
        }

        internal Action Changed { get; }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed(); }
        protected override void ClearItems() { base.ClearItems(); Changed(); }
    }

    public class ChartAreaCollection : ChartElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Action changed) : base(changed) { }
    }

    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        internal DataPointCollection(Action changed) : base(changed) { }
    }

    public class LegendCollection : ChartElementCollection<Legend>
    {
        internal LegendCollection(Action changed) : base(changed) { }

        public Legend this[string name] =>
            this.FirstOrDefault(l => l.Name == name)
            ?? throw new ArgumentException($"A legend named '{name}' could not be found.", nameof(name));
    }

    public class SeriesCollection : ChartElementCollection<Series>
    {
        internal SeriesCollection(Action changed) : base(changed) { }

        protected override void InsertItem(int index, Series item)
        {
            item.Changed = Changed;
            base.InsertItem(index, item);
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        private const int Gap = 6;
        private ChartColorPalette palette;
        private Color[] paletteCustomColors = new Color[0];

        public Chart()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            ChartAreas = new ChartAreaCollection(Invalidate);
            Legends = new LegendCollection(Invalidate);
            Series = new SeriesCollection(Invalidate);
        }

        public ChartAreaCollection ChartAreas { get; }
        public LegendCollection Legends { get; }
        public SeriesCollection Series { get; }

        public ChartColorPalette Palette
        {
            get => palette;
            // The value is only stored and triggers a repaint, because painting never reads it.
            // The library's Chart instead takes point colours from the chosen built-in palette.
            set { palette = value; Invalidate(); }
        }

        public Color[] PaletteCustomColors
        {
            get => paletteCustomColors;
            set { paletteCustomColors = value ?? new Color[0]; Invalidate(); }
        }

        public void BeginInit() { }

        public void EndInit() => Invalidate();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Series.Count == 0)
                return;
            Series series = Series[0];
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle plot = ClientRectangle;
            Legend legend = Legends.FirstOrDefault(l => l.Name == series.Legend) ?? Legends.FirstOrDefault();
            if (legend != null && series.Points.Count > 0)
                plot = DrawLegend(g, legend, series, plot);
            if (ChartAreas.Count > 0)
                Fill(g, ChartAreas[0].BackColor, plot);
            DrawDoughnut(g, series, plot);
        }

        private Color ColorOf(Series series, int index)
        {
            Color color = series.Points[index].Color;
            if (!color.IsEmpty)
                return color;
            return paletteCustomColors.Length > 0 ? paletteCustomColors[index % paletteCustomColors.Length] : Color.Gray;
        }

        private static double ValueOf(DataPoint point) => point.YValues.Length > 0 ? Math.Abs(point.YValues[0]) : 0;

        private static void Fill(Graphics g, Color color, Rectangle rect)
        {
            if (!color.IsEmpty)
                using (var brush = new SolidBrush(color))
                    g.FillRectangle(brush, rect);
        }

        private static Pen BorderPen(Series series) =>
            series.BorderWidth > 0 && !series.BorderColor.IsEmpty ? new Pen(series.BorderColor, series.BorderWidth) : null;

        // Where a box of the given size starts along an edge of the given length.
        private static int Align(int start, int length, int size, StringAlignment alignment)
        {
            switch (alignment)
            {
                case StringAlignment.Center: return start + (length - size) / 2;
                case StringAlignment.Far: return start + length - size;
                default: return start;
            }
        }

        // Draws the legend docked on one side of bounds and returns the space left for the plot.
        private Rectangle DrawLegend(Graphics g, Legend legend, Series series, Rectangle bounds)
        {
            Font font = legend.Font ?? Font;
            int swatch = font.Height;
            List<string> texts = series.Points.Select(p => p.LegendText ?? p.Label?.Trim() ?? "").ToList();
            List<Size> items = texts
                .Select(t => Size.Ceiling(g.MeasureString(t, font)))
                .Select(s => new Size(swatch + Gap + s.Width, Math.Max(swatch, s.Height)))
                .ToList();

            Docking dock = legend.Docking;
            bool vertical = dock == Docking.Left || dock == Docking.Right;
            int width = vertical ? items.Max(s => s.Width) + 2 * Gap : items.Sum(s => s.Width + Gap) + Gap;
            int height = vertical ? items.Sum(s => s.Height + Gap) + Gap : items.Max(s => s.Height) + 2 * Gap;
            width = Math.Min(width, bounds.Width);
            height = Math.Min(height, bounds.Height);

            var box = new Rectangle(
                dock == Docking.Left ? bounds.Left : dock == Docking.Right ? bounds.Right - width : Align(bounds.Left, bounds.Width, width, legend.Alignment),
                dock == Docking.Top ? bounds.Top : dock == Docking.Bottom ? bounds.Bottom - height : Align(bounds.Top, bounds.Height, height, legend.Alignment),
                width, height);
            Rectangle rest = Rectangle.FromLTRB(
                dock == Docking.Left ? box.Right : bounds.Left,
                dock == Docking.Top ? box.Bottom : bounds.Top,
                dock == Docking.Right ? box.Left : bounds.Right,
                dock == Docking.Bottom ? box.Top : bounds.Bottom);

            Fill(g, legend.BackColor, box);
            int x = box.Left + Gap;
            int y = box.Top + Gap;
            using (Pen border = BorderPen(series))
            using (var text = new SolidBrush(ForeColor))
            {
                for (int i = 0; i < items.Count; i++)
                {
                    var square = new Rectangle(x, y + (items[i].Height - swatch) / 2, swatch, swatch);
                    Fill(g, ColorOf(series, i), square);
                    if (border != null)
                        g.DrawRectangle(border, square);
                    g.DrawString(texts[i], font, text, x + swatch + Gap, y + (items[i].Height - font.Height) / 2);
                    if (vertical)
                        y += items[i].Height + Gap;
                    else
                        x += items[i].Width + Gap;
                }
            }
            return rest;
        }

        // Draws the points as slices of a ring, clockwise from the top, then their labels.
        private void DrawDoughnut(Graphics g, Series series, Rectangle area)
        {
            double total = series.Points.Sum(ValueOf);
            int diameter = Math.Min(area.Width, area.Height) - 2 * Gap;
            if (total <= 0 || diameter <= 0)
                return;
            var centre = new PointF(area.Left + area.Width / 2f, area.Top + area.Height / 2f);
            float outer = diameter / 2f;
            float inner = outer * 0.4f;
            var outerBox = new RectangleF(centre.X - outer, centre.Y - outer, 2 * outer, 2 * outer);
            var innerBox = new RectangleF(centre.X - inner, centre.Y - inner, 2 * inner, 2 * inner);

            var labels = new List<(DataPoint Point, PointF At)>();
            float start = -90;
            using (Pen border = BorderPen(series))
            {
                for (int i = 0; i < series.Points.Count; i++)
                {
                    DataPoint point = series.Points[i];
                    float sweep = (float)(ValueOf(point) / total * 360);
                    if (sweep <= 0)
                        continue;
                    using (var path = new GraphicsPath())
                    using (var fill = new SolidBrush(ColorOf(series, i)))
                    {
                        path.AddArc(outerBox, start, sweep);
                        path.AddArc(innerBox, start + sweep, -sweep);
                        path.CloseFigure();
                        g.FillPath(fill, path);
                        if (border != null)
                            g.DrawPath(border, path);
                    }
                    double middle = (start + sweep / 2) * Math.PI / 180;
                    float radius = (outer + inner) / 2;
                    labels.Add((point, new PointF(centre.X + radius * (float)Math.Cos(middle), centre.Y + radius * (float)Math.Sin(middle))));
                    start += sweep;
                }
            }

            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                foreach (var (point, at) in labels.Where(l => !string.IsNullOrWhiteSpace(l.Point.Label)))
                    using (var brush = new SolidBrush(point.LabelForeColor))
                        g.DrawString(point.Label, point.Font ?? Font, brush, at, format);
            }
        }
    }
}
