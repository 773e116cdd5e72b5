// Stand-in for ZedGraph, the chart control, which no package registry here serves.
// It holds only the members that frmPlot uses and draws the pane when the control paints: the title
// and axis titles, a linear or logarithmic X axis, the Y axis and the second Y axes on the right,
// grid lines, each curve as a line clipped to the chart, and a legend. Each scale limit that the
// code does not set is worked out by AxisChange from the curves. Zooming, symbols, point values,
// scrolling, fonts and printing are not done: those properties are only kept.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZedGraph
{
	public enum AxisType
	{
		Linear,
		Log
	}

	public enum SymbolType
	{
		XCross
	}

	public class FontSpec
	{
		public string Family { get; set; }
	}

	public class Label
	{
		public string Text { get; set; }
		public FontSpec FontSpec { get; } = new FontSpec();
	}

	public class Fill
	{
		public Fill(Color color)
		{
			Color = color;
		}
		public Color Color { get; set; }
	}

	public class Chart
	{
		public Fill Fill { get; set; } = new Fill(Color.White);
	}

	public class Legend
	{
		public FontSpec FontSpec { get; } = new FontSpec();
	}

	public class MajorGrid
	{
		public bool IsVisible { get; set; }
		public double DashOff { get; set; }
	}

	public class Scale
	{
		internal bool minAuto = true, maxAuto = true;
		double min, max;

		public double Min
		{
			get { return min; }
			set { min = value; minAuto = false; }
		}

		public double Max
		{
			get { return max; }
			set { max = value; maxAuto = false; }
		}

		public FontSpec FontSpec { get; } = new FontSpec();

		// Sets each limit that the code did not set to the finite values' range.
		internal void Fit(IEnumerable<double[]> data)
		{
			double low = double.MaxValue, high = double.MinValue;
			foreach (double[] values in data)
				foreach (double v in values)
					if (!double.IsNaN(v) && !double.IsInfinity(v))
					{
						low = Math.Min(low, v);
						high = Math.Max(high, v);
					}
			if (minAuto)
				min = low <= high ? low : 0;
			if (maxAuto)
				max = high > min ? high : min + 1;
		}
	}

	public class Axis
	{
		internal Axis(string title)
		{
			Title.Text = title;
		}

		public Label Title { get; } = new Label();
		public Scale Scale { get; } = new Scale();
		public MajorGrid MajorGrid { get; } = new MajorGrid();
		public AxisType Type { get; set; }
		public bool IsVisible { get; set; } = true;

		// The place of v between the scale's limits, 0 at Min and 1 at Max (NaN where it has none).
		internal double Fraction(double v)
		{
			if (Type == AxisType.Log)
				return (Math.Log10(v) - Math.Log10(Scale.Min)) / (Math.Log10(Scale.Max) - Math.Log10(Scale.Min));
			return (v - Scale.Min) / (Scale.Max - Scale.Min);
		}

		// Decades on a log axis, else steps of 1, 2 or 5 times a power of ten, at most about eight.
		internal List<double> Ticks()
		{
			List<double> ticks = new List<double>();
			if (Type == AxisType.Log)
			{
				for (double e = Math.Ceiling(Math.Log10(Scale.Min)); e <= Math.Log10(Scale.Max); e++)
					ticks.Add(Math.Pow(10, e));
				return ticks;
			}
			double raw = (Scale.Max - Scale.Min) / 8;
			double step = Math.Pow(10, Math.Floor(Math.Log10(raw)));
			if (raw > 5 * step)
				step *= 10;
			else if (raw > 2 * step)
				step *= 5;
			else if (raw > step)
				step *= 2;
			for (double t = Math.Ceiling(Scale.Min / step) * step; t <= Scale.Max + step * 1e-9; t += step)
				ticks.Add(Math.Abs(t) < step * 1e-9 ? 0 : t);
			return ticks;
		}
	}

	public class LineItem
	{
		internal string label;
		internal double[] x, y;
		internal Color color;

		internal LineItem(string label, double[] x, double[] y, Color color)
		{
			this.label = label;
			this.x = x;
			this.y = y;
			this.color = color;
		}

		public bool IsY2Axis { get; set; }
		public int YAxisIndex { get; set; }
	}

	public class GraphPane
	{
		public Label Title { get; } = new Label();
		public Axis XAxis { get; } = new Axis("X Axis");
		public Axis YAxis { get; } = new Axis("Y Axis");
		public List<Axis> Y2AxisList { get; } = new List<Axis>();
		public Legend Legend { get; } = new Legend();
		public Chart Chart { get; } = new Chart();
		public List<LineItem> CurveList { get; } = new List<LineItem>();

		public Axis Y2Axis
		{
			get { return Y2AxisList[0]; }
		}

		public LineItem AddCurve(string label, double[] x, double[] y, Color color, SymbolType symbolType)
		{
			LineItem item = new LineItem(label, x, y, color);
			CurveList.Add(item);
			return item;
		}

		public int AddY2Axis(string title)
		{
			Y2AxisList.Add(new Axis(title));
			return Y2AxisList.Count - 1;
		}

		Axis AxisOf(LineItem curve)
		{
			return curve.IsY2Axis ? Y2AxisList[curve.YAxisIndex] : YAxis;
		}

		internal void AxisChange()
		{
			XAxis.Scale.Fit(CurveList.ConvertAll(c => c.x));
			foreach (Axis axis in Y2AxisList.Count > 0 ? new[] { YAxis, Y2Axis } : new[] { YAxis })
				axis.Scale.Fit(CurveList.FindAll(c => AxisOf(c) == axis).ConvertAll(c => c.y));
		}

		internal void Draw(Graphics g, Rectangle bounds, Font font)
		{
			int h = font.Height;
			bool y2 = Y2AxisList.Count > 0 && Y2Axis.IsVisible;
			int left = bounds.Left + 2 * h + 45;

			// Legend: a short line in each curve's colour and its label, in rows at the bottom;
			// an entry that does not fit in the width starts a new row
			List<PointF> places = new List<PointF>();
			float x = left, row = 0;
			foreach (LineItem curve in CurveList)
			{
				float width = 34 + g.MeasureString(curve.label, font).Width;
				if (x > left && x + width > bounds.Right)
				{
					x = left;
					row++;
				}
				places.Add(new PointF(x, row));
				x += width;
			}
			int rows = (int)row + 1;

			Rectangle chart = Rectangle.FromLTRB(left, bounds.Top + 2 * h + 10,
				bounds.Right - (y2 ? 2 * h + 45 : 20), bounds.Bottom - (3 + rows) * h - 10);
			if (chart.Width <= 0 || chart.Height <= 0)
				return;
			StringFormat center = new StringFormat { Alignment = StringAlignment.Center };
			using (Font titleFont = new Font(font.FontFamily, font.Size * 1.3f, FontStyle.Bold))
				g.DrawString(Title.Text, titleFont, Brushes.Black, (chart.Left + chart.Right) / 2, bounds.Top + 5, center);
			using (SolidBrush fill = new SolidBrush(Chart.Fill.Color))
				g.FillRectangle(fill, chart);

			// X axis: grid, tick labels below the chart, title under them
			foreach (double t in XAxis.Ticks())
			{
				float px = (float)(chart.Left + XAxis.Fraction(t) * chart.Width);
				if (XAxis.MajorGrid.IsVisible)
					g.DrawLine(Pens.LightGray, px, chart.Top, px, chart.Bottom);
				g.DrawString(t.ToString("G4"), font, Brushes.Black, px, chart.Bottom + 3, center);
			}
			g.DrawString(XAxis.Title.Text, font, Brushes.Black, (chart.Left + chart.Right) / 2, chart.Bottom + h + 6, center);

			// Y axis on the left, second Y axis on the right: grid of the first, tick labels and rotated titles
			DrawYAxis(g, font, YAxis, chart, chart.Left, -1);
			if (y2)
				DrawYAxis(g, font, Y2Axis, chart, chart.Right, 1);
			g.DrawRectangle(Pens.Black, chart);

			// Curves, broken where a point is not finite, clipped to the chart
			g.SetClip(chart);
			foreach (LineItem curve in CurveList)
			{
				Axis axis = AxisOf(curve);
				PointF? last = null;
				using (Pen pen = new Pen(curve.color, 1.5f))
					for (int i = 0; i < curve.x.Length; i++)
					{
						double px = chart.Left + XAxis.Fraction(curve.x[i]) * chart.Width;
						double py = chart.Bottom - axis.Fraction(curve.y[i]) * chart.Height;
						if (double.IsNaN(px) || double.IsInfinity(px) || double.IsNaN(py) || double.IsInfinity(py))
						{
							last = null;
							continue;
						}
						PointF point = new PointF((float)px, (float)Math.Max(-1e5, Math.Min(1e5, py)));
						if (last != null)
							g.DrawLine(pen, last.Value, point);
						last = point;
					}
			}
			g.ResetClip();

			for (int i = 0; i < CurveList.Count; i++)
			{
				x = places[i].X;
				float y = bounds.Bottom - (rows - places[i].Y) * h - 5;
				using (Pen pen = new Pen(CurveList[i].color, 2))
					g.DrawLine(pen, x, y + h / 2, x + 20, y + h / 2);
				g.DrawString(CurveList[i].label, font, Brushes.Black, x + 24, y);
			}
		}

		// side -1: labels and title left of x, side 1: right of it
		static void DrawYAxis(Graphics g, Font font, Axis axis, Rectangle chart, int x, int side)
		{
			StringFormat format = new StringFormat { Alignment = side < 0 ? StringAlignment.Far : StringAlignment.Near, LineAlignment = StringAlignment.Center };
			foreach (double t in axis.Ticks())
			{
				float py = (float)(chart.Bottom - axis.Fraction(t) * chart.Height);
				if (side < 0 && axis.MajorGrid.IsVisible)
					g.DrawLine(Pens.LightGray, chart.Left, py, chart.Right, py);
				g.DrawString(t.ToString("G4"), font, Brushes.Black, x + side * 3, py, format);
			}
			g.TranslateTransform(x + side * (45 + font.Height), (chart.Top + chart.Bottom) / 2);
			g.RotateTransform(-90);
			g.DrawString(axis.Title.Text, font, Brushes.Black, 0, 0, new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
			g.ResetTransform();
		}
	}

	public class ZedGraphControl : UserControl
	{
		public ZedGraphControl()
		{
			DoubleBuffered = true;
			ResizeRedraw = true;
		}

		public GraphPane GraphPane { get; } = new GraphPane();
		public MouseButtons EditButtons { get; set; }
		public bool IsPrintKeepAspectRatio { get; set; }
		public bool IsShowPointValues { get; set; }
		public double ScrollMaxX { get; set; }
		public double ScrollMaxY { get; set; }
		public double ScrollMaxY2 { get; set; }
		public double ScrollMinX { get; set; }
		public double ScrollMinY { get; set; }
		public double ScrollMinY2 { get; set; }

		public void AxisChange()
		{
			GraphPane.AxisChange();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			GraphPane.Draw(e.Graphics, ClientRectangle, Font);
		}
	}
}
