/*
 * Plots the combined frequency response of the analog filter stages and the switched-capacitor
 * blocks in a dockable ZedGraph window. The constructor styles the pane, binds a Properties
 * instance to the property grid and signs in to GlobalNotifier for analog and SC filter change
 * messages. OnGlobalEvent stores the latest stage or block collection and redraws, as does any
 * property grid edit. RenderAndDraw samples the frequency range, sums each stage's gain, phase and
 * group delay per point, can write them to a semicolon-separated file, and rebuilds all curves.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DockDotNET;
using ZedGraph;

namespace SCFilterDesigner
{
	public class frmPlot : DockWindow
	{
		#region Types
		public enum Y2Axis
		{
			None,
			Phase,
			GroupDelay,
		}

		/// <summary>
		/// Plot settings edited through pgPlot; RenderAndDraw reads them on every redraw.
		/// </summary>
		class Properties
		{
			[
			DefaultValue(true),
			DisplayName("Show Analog Filter"),
			Category("Data"),
			Description("Toggles the display of the analog filter curves."),
			]
			public bool ShowAna
			{
				get { return showAna; }
				set { showAna = value; }
			}
			private bool showAna = true;
			[
			DefaultValue(true),
			DisplayName("Show SC Filter"),
			Category("Data"),
			Description("Toggles the display of the SC filter curves."),
			]
			public bool ShowDig
			{
				get { return showDig; }
				set { showDig = value; }
			}
			private bool showDig = true;

			[
			DefaultValue(true),
			DisplayName("Log X Axis"),
			Category("Axis"),
			Description("Toggles the logarithmic X axis."),
			]
			public bool LogX
			{
				get { return logX; }
				set { logX = value; }
			}
			private bool logX = true;

			/// <summary>
			/// Shown in the grid as text converted through UnitConvert, while the hidden FMinProp
			/// exposes the same field as a number for the plotting code.
			/// </summary>
			[
			DisplayName("Min Frequency"),
			Category("Axis"),
			Description("The minimum or start frequency."),
			]
			public string FMin
			{
				get { return UnitConvert.ValueToString(fMin, "##0.000"); }
				set { fMin = UnitConvert.StringToValue(value); }
			}

			[Browsable(false)]
			public double FMinProp
			{
				get { return fMin; }
				set { fMin = value; }
			}
			private double fMin = 1;

			[
			DisplayName("Max Frequency"),
			Category("Axis"),
			Description("The maximum or end frequency."),
			]
			public string FMax
			{
				get { return UnitConvert.ValueToString(fMax, "##0.000"); }
				set { fMax = UnitConvert.StringToValue(value); }
			}

			[Browsable(false)]
			public double FMaxProp
			{
				get { return fMax; }
				set { fMax = value; }
			}
			private double fMax = 4000;

			[
			DefaultValue(100),
			DisplayName("Data Points"),
			Category("Data"),
			Description("The number of data points between Min and Max Frequency."),
			]
			public int Points
			{
				get { return points; }
				set { points = value; }
			}
			private int points = 1000;

			[
			DefaultValue(Y2Axis.None),
			DisplayName("Second Y Axis"),
			Category("Axis"),
			Description("The type of an optional 2nd Y axis."),
			]
			public Y2Axis Y2Type
			{
				get { return y2Type; }
				set { y2Type = value; }
			}
			Y2Axis y2Type = Y2Axis.None;

		}
		#endregion
		#region Constructors
		public frmPlot()
		{
			InitializeComponent();

			// Setup the plot look
			GraphPane pane = graph.GraphPane;
			pane.Title.Text = "Transfer function H(f)";

			pane.XAxis.Title.Text = "Frequency f [Hz]";
			pane.YAxis.Title.Text = "Gain A [dB]";

			pane.Title.FontSpec.Family = "Palatino Linotype";
			pane.XAxis.Title.FontSpec.Family = "Palatino Linotype";
			pane.XAxis.Scale.FontSpec.Family = "Palatino Linotype";
			pane.YAxis.Title.FontSpec.Family = "Palatino Linotype";
			pane.YAxis.Scale.FontSpec.Family = "Palatino Linotype";
			pane.Legend.FontSpec.Family = "Palatino Linotype";

			pane.XAxis.Type = props.LogX ? AxisType.Log : AxisType.Linear;
			pane.XAxis.Scale.Min = props.FMinProp;
			pane.XAxis.Scale.Max = props.FMaxProp;
			pane.YAxis.Scale.Min = -100;

			pane.Chart.Fill = new Fill(Color.White);
			graph.AxisChange();

			// Set up property grid
			pgPlot.SelectedObject = props;

			// Set up filter change notifications
			globalEventHandler = new GlobalEventHandler(OnGlobalEvent);

			// Get a list of current valid filters
			bool[] validFilters = GlobalNotifier.GetValidFilterList(false);

			// We are only interested in those two filters
			validFilters[(int)GlobalNotifier.MsgTypes.AnalogFilterChanged] = true;
			validFilters[(int)GlobalNotifier.MsgTypes.SCFilterChanged] = true;

			// The flag array is indexed by MsgTypes values, so the two entries set above select
			// the analog and SC filter change messages.
			GlobalNotifier.SignIn(globalEventHandler, validFilters);
		}
		#endregion
		#region Notifications/Eventhandling
		public void OnGlobalEvent(object sender, object args)
		{
			// The message kind comes from GlobalNotifier.State and args carries the new
			// collection; a state matched by neither case changes no list but still redraws.
			switch (GlobalNotifier.State)
			{
				case GlobalNotifier.MsgTypes.AnalogFilterChanged:
					listAna = args as Collection<FilterStage>;
					break;
				case GlobalNotifier.MsgTypes.SCFilterChanged:
					listDig = args as Collection<SCBlock>;
					break;
			}
			RenderAndDraw("");
		}
		#endregion
		#region Event handlers
		private void btnProperties_Click(object sender, EventArgs e)
		{
			pgPlot.Visible = !pgPlot.Visible;
		}
		private void pgPlot_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			RenderAndDraw("");
		}
		#endregion
		#region Functions
		public void RenderAndDraw(string fileName)
		{
			LineItem item;
			GraphPane pane = graph.GraphPane;
			StreamWriter streamWriter = null;
			// Get data to draw
			
			double[] f = new double[props.Points];
			double[] phia = new double[props.Points];
			double[] gda = new double[props.Points];
			double[] gaina = new double[props.Points];
			double[] gaind = new double[props.Points];
			double[] phid = new double[props.Points];
			double[] gdd = new double[props.Points];
			// Point i lies at FMin + i·delta on a linear axis, or FMin·(FMax/FMin)^(i/Points) on a
			// log axis, so FMax itself is never reached. With FMin 1, FMax 4000 and 1000 points,
			// delta is 3.999, and point 500 is 2000.5 Hz linear or about 63.2 Hz logarithmic.
			double delta = (props.FMaxProp - props.FMinProp) / props.Points;

			pane.XAxis.Type = props.LogX ? AxisType.Log : AxisType.Linear;
			pane.XAxis.Scale.Min = props.FMinProp;
			pane.XAxis.Scale.Max = props.FMaxProp;
			pane.YAxis.Scale.Min = -100;
			pane.XAxis.MajorGrid.IsVisible = true;
			pane.XAxis.MajorGrid.DashOff = 0;
			pane.YAxis.MajorGrid.IsVisible = true;
			pane.YAxis.MajorGrid.DashOff = 0;

			// Clearing both lists makes each redraw rebuild the axes and curves instead of adding
			// to the previous ones.
			pane.Y2AxisList.Clear();
			pane.CurveList.Clear();

			// An empty fileName skips export; otherwise a header names the seven columns written
			// per point.
			if (fileName != "")
			{
				streamWriter = new StreamWriter(fileName);
				streamWriter.WriteLine("f;gA;pA;dA;gD;pD;dD");
			}

			// Show analogue plot
			for (int i = 0; i < props.Points; i++)
			{
				// Get frequency
				if (props.LogX)
				{
					// Get logarithmic data
					f[i] = Math.Pow((props.FMaxProp / props.FMinProp), (double)i / props.Points) * props.FMinProp;
				}
				else 
				// Get linear data
				{
					f[i] = i * delta + props.FMinProp;
				}
				// Stages are cascaded, so gains are summed in dB, which multiplies the linear
				// gains: two stages of gain 0.5 give about −6.02 + −6.02 = −12.04 dB.
				gaina[i] = 0;
				gaind[i] = 0;

				foreach (FilterStage stage in listAna)
				{
					// Ao
					gaina[i] += 20 * Math.Log10(stage.Gain(f[i]));
					// Phase
					phia[i] += (stage.Phase(f[i]) * 180 / Math.PI);
					// Group delay
					gda[i] += stage.GroupDelay(f[i]);
				}
				// SC Filter
				foreach (SCBlock sc in listDig)
				{
					// Each block's digital coefficients are recomputed once per redraw, before its
					// first Gain call, so changed capacitor values take effect.
					if (i == 0)
					{
						sc.CalculateDigitalCoefficients();
					}
					// Ao
					gaind[i] += 20 * Math.Log10(sc.Gain(f[i]));
					// Phase
					phid[i] += (sc.Phase(f[i]) * 180 / Math.PI);
					// Group delay
					gdd[i] += sc.GroupDelay(f[i]);
				}

				if (streamWriter != null)
				{
					streamWriter.WriteLine("{0};{1};{2};{3};{4};{5};{6}",
						f[i], gaina[i], phia[i], gda[i], gaind[i], phid[i], gdd[i]);
				}
			}
			if (streamWriter != null)
			{
				streamWriter.Close();
			}

			// SC gain is added before analog gain; reassigning item does not remove the earlier
			// curve from the pane.
			if (props.ShowDig)
				item = pane.AddCurve("SC Gain", f, gaind, Color.Red, SymbolType.XCross);
			if (props.ShowAna)
				item = pane.AddCurve("Analogue Gain", f, gaina, Color.Blue, SymbolType.XCross);

			// Phase or delay curves go to a newly added second Y axis, which is index 0 because
			// Y2AxisList was cleared above. With None, these values are computed but not drawn.
			switch (props.Y2Type)
			{
				case Y2Axis.Phase:
					pane.AddY2Axis("Phase " + '\x03c6' + " [°]");
					pane.Y2Axis.IsVisible = true;
					pane.Y2Axis.Title.FontSpec.Family = "Palatino Linotype";
					pane.Y2Axis.Scale.FontSpec.Family = "Palatino Linotype";

					if (props.ShowAna)
					{
						item = pane.AddCurve("Analogue Phase", f, phia, Color.Green, SymbolType.XCross);
						item.IsY2Axis = true;
						item.YAxisIndex = 0;
					}
					if (props.ShowDig)
					{
						item = pane.AddCurve("SC Phase", f, phid, Color.SteelBlue, SymbolType.XCross);
						item.IsY2Axis = true;
						item.YAxisIndex = 0;
					}
					break;
				case Y2Axis.GroupDelay:
					pane.AddY2Axis("Group Delay tgr [s]");
					pane.Y2Axis.IsVisible = true;

					if (props.ShowAna)
					{
						item = pane.AddCurve("Analogue Delay", f, gda, Color.Green, SymbolType.XCross);
						item.IsY2Axis = true;
						item.YAxisIndex = 0;
					}
					if (props.ShowDig)
					{
						item = pane.AddCurve("SC Delay", f, gdd, Color.SteelBlue, SymbolType.XCross);
						item.IsY2Axis = true;
						item.YAxisIndex = 0;
					}
					break;
			}
			// AxisChange rescales the axes to the new curves before Refresh repaints.
			graph.AxisChange();
			graph.Refresh();
		}
		#endregion
		#region Variables
		/// <summary>
		/// Both lists start empty, so a redraw before any notification draws empty curves.
		/// </summary>
		Collection<FilterStage> listAna = new Collection<FilterStage>();
		Collection<SCBlock> listDig = new Collection<SCBlock>();
		Properties props = new Properties();
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The property grid is docked right, the toggle button at the bottom, and the graph fills
		/// the remaining area.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pgPlot = new System.Windows.Forms.PropertyGrid();
			this.btnProperties = new System.Windows.Forms.Button();
			this.graph = new ZedGraph.ZedGraphControl();
			this.SuspendLayout();
			// 
			// pgPlot
			// 
			this.pgPlot.Dock = System.Windows.Forms.DockStyle.Right;
			this.pgPlot.Location = new System.Drawing.Point(408, 0);
			this.pgPlot.Name = "pgPlot";
			this.pgPlot.Size = new System.Drawing.Size(201, 459);
			this.pgPlot.TabIndex = 1;
			this.pgPlot.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgPlot_PropertyValueChanged);
			// 
			// btnProperties
			// 
			this.btnProperties.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btnProperties.Location = new System.Drawing.Point(0, 436);
			this.btnProperties.Name = "btnProperties";
			this.btnProperties.Size = new System.Drawing.Size(408, 23);
			this.btnProperties.TabIndex = 2;
			this.btnProperties.Text = "Show / Hide Properties";
			this.btnProperties.UseVisualStyleBackColor = true;
			this.btnProperties.Click += new System.EventHandler(this.btnProperties_Click);
			// 
			// graph
			// 
			this.graph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.graph.EditButtons = System.Windows.Forms.MouseButtons.Left;
			this.graph.IsPrintKeepAspectRatio = false;
			this.graph.IsShowPointValues = true;
			this.graph.Location = new System.Drawing.Point(0, 0);
			this.graph.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.graph.Name = "graph";
			this.graph.ScrollMaxX = 0;
			this.graph.ScrollMaxY = 0;
			this.graph.ScrollMaxY2 = 0;
			this.graph.ScrollMinX = 0;
			this.graph.ScrollMinY = 0;
			this.graph.ScrollMinY2 = 0;
			this.graph.Size = new System.Drawing.Size(408, 436);
			this.graph.TabIndex = 0;
			// 
			// frmPlot
			// 
			this.ClientSize = new System.Drawing.Size(609, 459);
			this.Controls.Add(this.graph);
			this.Controls.Add(this.btnProperties);
			this.Controls.Add(this.pgPlot);
			this.DockType = DockDotNET.DockContainerType.Document;
			this.HideOnClose = true;
			this.IsVisible = true;
			this.Name = "frmPlot";
			this.Text = "Plot";
			this.ResumeLayout(false);

		}

		#region Member Variables
		private System.ComponentModel.IContainer components;
		private PropertyGrid pgPlot;
		private Button btnProperties;
		private ZedGraphControl graph;
		private GlobalEventHandler globalEventHandler;
		#endregion
	}
}
