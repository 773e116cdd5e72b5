/*
 * Designs a second-order low-pass switched-capacitor stage and derives its digital transfer
 * coefficients. The constructor validates the stage and stores the sample rate, capacitor unit and
 * factor. CalculateCapValues then fills the five-element cap ratio vector from fc, fo, q, x and
 * capFactor. CalculateDigitalCoefficients later turns cap into xDig, either by bilinear conversion
 * or directly in the z-domain. Save and Load round-trip capFactor plus the shared stage and block
 * data through XML.
 */
using System;
using System.Xml;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;

namespace SCFilterDesigner
{
	public class SC2ndOrder : SCBlock
	{
		#region Constructors
		public SC2ndOrder()
		{
		}
		public SC2ndOrder(FilterStage stage, double fs, string capUnit, double capFactor)
		{
			if (!Init(stage.AoProp, stage.FcProp, stage.FoProp, stage.FnProp, stage.QProp, stage.QnProp, stage.TypeProp))
				throw new Exception("LowPass Creation Error: Filter creation was unsuccessful!");
			if (order != 2)
				throw new Exception("LowPass Creation Error: Order must be 2!");
			if (type != FilterType.LowPass)
				throw new Exception("LowPass Creation Error: No LowPass type selected!");

			// fs is assigned before CapFactor because the CapFactor setter reruns
			// CalculateCapValues, which returns false while fs is zero.
			this.fs = fs;
			CapUnit = capUnit;
			CapFactor = capFactor;

			if (this.capUnit <= 0)
				throw new Exception("LowPass Creation Error: Invalid capacitance unit!");

			if (!CalculateCapValues())
				throw new Exception("LowPass Creation Error: Capacitance values could not be calculated!");
		}
		#endregion
		#region Filter Functions
		// CalculateCapValues: Uses the unit capacitor to calculate parallel capacitors
		// Specific for a 2nd order lowpass SC filter
		protected override bool CalculateCapValues()
		{
			// Resetting cap and capTotal first means an early false return leaves these defaults
			// instead of stale values.
			cap = new double[] { 1, 1, 1, 1, 1 };
			capTotal = 0;

			if (fs == 0 | fc == 0)
				return false;

			if (x[0] == 0 | x[4] != 1 | x[6] == 0)
				return false;

			// Finite opamp gain
			double x0 = -Math.Abs(x[0]);
			// ω1 * T
			double cutoffT = 2 * Math.PI * fc / fs;
			// ω1 / ωr / Q
			double qnn = fc / fo / q;
			double qnn2 = Math.Pow((fc / fo), 2);

			// Get capacitance vector
			cap[0] = 1;
			cap[1] = cap[0] * capFactor;
			// The square root is real only when cap[1] is at least 4·qnn2·(1−x0)/qnn², the bound
			// the CapFactor setter enforces; at that bound the root is zero and cap[4] =
			// 2·cutoffT/qnn.
			cap[4] = 2 * cutoffT / (qnn - Math.Sqrt(Math.Pow(qnn, 2) - 4 * qnn2 * (1 - x0) / cap[1]));
			cap[3] = -x0 * cap[4];
			cap[2] = (cutoffT * cutoffT) * cap[1] / cap[4];

			capTotal = capUnit;
			return true;
		}

		// CalculateDigitalCoefficients: Calculates the coefficients of the digital filter as described in
		// Switched-Capacitor Filter Design Using Bilinear Conversion by J.E. Kardontchik [IEEE 1990]
		public override void CalculateDigitalCoefficients()
		{
			double[] xFilter = new double[7];
			double w0T = 2 * Math.PI * fc / fs;

			if (approximation == ApproxMethod.Bilinear)
			{
				xFilter[0] = 1;
				xFilter[1] = 0;
				xFilter[2] = 0;
				xFilter[3] = -cap[2] * cap[3];
				xFilter[4] = (w0T * w0T) * cap[0] * cap[1];
				xFilter[5] = w0T * cap[0] * (cap[2] + cap[3] + cap[4]);
				xFilter[6] = cap[2] * cap[4];
				xDig = FilterMath.BilinearApproximation(xFilter, fc, fs);
			}
			else
			{
				xDig = new double[7];
				// Zero position = 1
				xDig[0] = 1;
				xDig[1] = 0;
				xDig[2] = 0;
				// Pole 1
				xDig[3] = cap[3];
				xDig[4] = (cap[0] * cap[1]) / cap[2];
				// Pole 2
				xDig[5] = -(cap[0] / cap[2]) * (1 + cap[2] + 2 * cap[1] + cap[4]);
				xDig[6] = (cap[0] / cap[2]) * (1 + cap[2] + cap[1] + cap[4]) + cap[4];
				// Normalize transfer function
				xDig[1] = xDig[1] / xDig[6];
				xDig[2] = xDig[2] / xDig[6];
				xDig[3] = xDig[3] / xDig[6];
				xDig[4] = xDig[4] / xDig[6];
				xDig[5] = xDig[5] / xDig[6];
				xDig[6] = 1;
			}
		}
		#endregion

		/// <summary>
		/// Maps zero to positive infinity and returns any other value unchanged.
		/// </summary>
		private double GetCap(double c)
		{
			if (c != 0)
				return c;
			return Double.PositiveInfinity;
		}
		#region Properties
		[
		Category("General"),
		Description("Capacitor factor."),
		]
		public double CapFactor
		{
			get { return capFactor; }
			set
			{
				double x0 = -Math.Abs(x[0]);
				double qnn = fc / fo / q;
				double qnn2 = Math.Pow((fc / fo), 2);

				// Raises the value to the minimum that keeps the square root real, then rounds up.
				// For fc = fo, q = 1 and x[0] = 1: qnn = 1, qnn2 = 1, x0 = −1, so the minimum is 8
				// and the default 4 becomes 8.
				capFactor = Math.Ceiling(Math.Max(value, 4 * qnn2 * (1 - x0) / Math.Pow(qnn, 2)));
				CalculateCapValues();
			}
		}
		protected double capFactor = 4;
		#endregion
		#region Load / Save Member Functions
		public override void Save(XmlTextWriter writer)
		{
			writer.WriteStartElement(SC2ndOrder.XmlTag);

			// Invariant culture keeps the decimal separator consistent with Load's parse on any
			// locale.
			writer.WriteAttributeString("capfactor", capFactor.ToString(CultureInfo.InvariantCulture));

			WriteStageData(writer);
			WriteBlockData(writer);

			WriteDescription(writer);

			writer.WriteEndElement();
		}

		public override void Load(XmlTextReader reader)
		{
			try
			{
				// This writes the field directly, so neither the clamp nor CalculateCapValues
				// runs; a missing or unparsable attribute leaves capFactor at 0.
				Double.TryParse(reader.GetAttribute("capfactor"), NumberStyles.Float, CultureInfo.InvariantCulture, out capFactor);
				ReadStageData(reader);
				ReadBlockData(reader);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
		public const string XmlTag = "sc2ndorder";
		#endregion
	}
}
