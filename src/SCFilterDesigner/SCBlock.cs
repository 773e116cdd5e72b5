using System;
using System.Xml;
using System.Globalization;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace SCFilterDesigner {

	/// <summary>
	/// The SCBlock class contains an FilterStage, calculates the  capacitances for
	/// a switched capacitor, and does a bilinear transform with a specified Fs.
	/// It can save and load to and from XML.
	/// </summary>
	public class SCBlock : FilterStage {

		// New protected members

		protected double N = 1;						// Decimation factor
		protected double fs = 1e3;					// Sampling frequency of the input signal
		/// <summary>
		/// The capacitance unit defaults to the value parsed from "100f".
		/// </summary>
		protected double capUnit = UnitConvert.StringToValue("100f");	// the default unit of capacity
		protected double capTotal = 0;				// Total amount of capacitance of the block
		protected double[] cap = new double[0];		// Calculated unit capacitances for the filter stage
		protected double[] xDig = new double[7];	// discrete filter coefficients
		protected ApproxMethod approximation = ApproxMethod.EulerDelay;	// approximation method

		public const string XmlTag = "scblock";

		// Default constructor 
		public SCBlock() {}


		/// <summary>
		/// Decimation Factor.
		/// </summary>
		[Description("An optional decimation factor."), 
		DisplayName("Decimation Factor"), 
		Category("General")]
		public double Decimation {
			get { return N; }
			// Changing N does not recompute anything. Gain reads it directly.
			set { N = value; }
		}
		/// <summary>
		/// Determines the critical time interval for calculating capacitor values.
		/// </summary>
		/// <remarks>When it changes, usually a full recalculation of the filter is needed.</remarks>
		[DisplayName("Sampling Frequency"),
		Category("General"), 
		Description("The SC block sampling frequency.")]
		public double Fs {
			get { return fs; }
			// xDig is not refreshed here. CalculateDigitalCoefficients has to run again before
			// Gain, Phase or GroupDelay reflect the new fs.
			set { fs = value; CalculateCapValues(); }
		}

		[Browsable(false),
		Description("Unit capacitance (the lowest cap value)."), 
		Category("Results")]
		public string CapUnit {
			get { return UnitConvert.ValueToString(capUnit,"###.000"); }
			set { capUnit = UnitConvert.StringToValue(value); CalculateCapValues(); }
		}

		[Description("Capacitance factors."), 
		Category("Results")]
		public double[] Cap {
			get { return cap; }
			set { cap = value; }
		}

		/// <summary>
		/// Total amount of capacitance.
		/// </summary>
		/// <remarks>capTotal is a capacitance factor, it has to be 
		/// multiplied by capUnit to get the physical value.</remarks>
		[Description("Total amount of capacitance needed."), 
		Category("Results")]
		public double CapTotal {
			// capTotal is stored as a factor, so the physical value is scaled by capUnit.
			get { return capTotal*capUnit; }
		}

		[Description("The general working principle (approximation method)."), 
		Category("General")]
		public ApproxMethod Approximation {
			get { return approximation; }
			set { approximation = value; }
		}

		[Browsable(false)]
		public override string Ao {
			get { return base.Ao;}
			set { base.Ao = value; }
		}

		[Browsable(false)]
		public override string Fc {
			get { return base.Fc; }
			set { base.Fc = value; }
		}

		[Browsable(false)]
		public override string Fn {
			get { return base.Fn; }
			set { base.Fn = value; }
		}

		[Browsable(false)]
		public override string Fo {
			get { return base.Fo; }
			set { base.Fo = value; }
		}

		[Browsable(false)]
		public override double Q {
			get	{ return base.Q; }
			set { base.Q = value; }
		}

		[Browsable(false)]
		public override double Qn {
			get { return base.Qn; }
			set { base.Qn = value; }
		}

		[Browsable(false)]
		public override FilterType Type {
			get { return base.Type; }
			set { base.Type = value; }
		}

		// Calculates the Cap values
		protected virtual bool CalculateCapValues () {
			// The base block has no capacitors to compute and always reports success.
			return true;
		}

		public virtual void CalculateDigitalCoefficients () {
			// calculate discrete filter coefficients
			double[] copy = new double[7];
			// The approximation gets a copy, so x itself is never passed on.
			x.CopyTo(copy,0);
			xDig = (approximation == ApproxMethod.Bilinear) ?
				FilterMath.BilinearApproximation(copy,fc,fs) :
				FilterMath.EulerApproximation(copy,fc,fs);
		}

		public virtual void CalculateDigitalCoefficients (double f) {
			// calculate discrete filter coefficients
			double[] copy = new double[7];
			x.CopyTo(copy,0);
			// Only the bilinear path uses f. The Euler path still uses fc.
			xDig = (approximation == ApproxMethod.Bilinear) ?
				FilterMath.BilinearApproximation(copy,f,fs) :
				FilterMath.EulerApproximation(copy,fc,fs);
		}

		/// <summary>
		/// Calculates the gain at frequency f. f should <= Fs/2, otherwise we are beyond the Nyquist criterium.
		/// </summary>
		/// <param name="f">The frequency</param>
		/// <returns>The gain at the specified frequency</returns>
		public override double Gain(double f)
		{
			// a is the frequency in radians per sample, so f = fs/2 gives π.
			double a = 2*Math.PI*f/fs;

			double b = xDig[1]+xDig[2]*Math.Cos(a)+xDig[3]*Math.Cos(2*a);
			double c = xDig[2]*Math.Sin(a)+xDig[3]*Math.Sin(2*a);
			double d = xDig[4]+xDig[5]*Math.Cos(a)+xDig[6]*Math.Cos(2*a);
			double e = xDig[5]*Math.Sin(a)+xDig[6]*Math.Sin(2*a);

			// The real and imaginary sums give the magnitudes of numerator and denominator.
			// xDig[0] is 1 from both approximations.
			double n = xDig[0]*Math.Sqrt(b*b+c*c)/Math.Sqrt(d*d+e*e);
			// This factor is the response of averaging N samples. For example, N = 2 and a = π/2
			// give 1/(2·sin(π/4)) ≈ 0.707. At f = 0 both sines are zero and the result is NaN.
			n *= Math.Abs(Math.Sin(a/2*N)/Math.Sin(a/2))/N;

			return n;
		}

		/// <summary>
		/// Calculates the phase shift at frequency f. f should <= Fs/2, otherwise we are beyond the Nyquist criterium.
		/// </summary>
		/// <param name="f">The frequency</param>
		/// <returns>The phase shift at the specified frequency</returns>
		public override double Phase(double f)
		{		
			double a = 2*Math.PI*f/fs;

			double b = xDig[1]+xDig[2]*Math.Cos(a)+xDig[3]*Math.Cos(2*a);
			double c = xDig[2]*Math.Sin(a)+xDig[3]*Math.Sin(2*a);
			double d = xDig[4]+xDig[5]*Math.Cos(a)+xDig[6]*Math.Cos(2*a);
			double e = xDig[5]*Math.Sin(a)+xDig[6]*Math.Sin(2*a);

			// As in the continuous stage, a non-positive leading gain adds -π.
			return (xDig[0]>0?0:-Math.PI)+Math.Atan2(c, b)-Math.Atan2(e, d);
		}

		/// <summary>
		/// Calculates the group delay at frequency f. f should <= Fs/2, otherwise we are beyond the Nyquist criterium.
		/// </summary>
		/// <param name="f">The frequency</param>
		/// <returns>The group delay at the specified frequency</returns>
		public override double GroupDelay(double f)
		{
			double a = 2*Math.PI*f/fs;

			double b = xDig[1]+xDig[2]*Math.Cos(a)+xDig[3]*Math.Cos(2*a);
			double c = xDig[2]*Math.Sin(a)+xDig[3]*Math.Sin(2*a);
			double d = xDig[4]+xDig[5]*Math.Cos(a)+xDig[6]*Math.Cos(2*a);
			double e = xDig[5]*Math.Sin(a)+xDig[6]*Math.Sin(2*a);

			// derivatives of b, c, d and e over a
			double db = -xDig[2]*Math.Sin(a)-2*xDig[3]*Math.Sin(2*a);
			double dc = xDig[2]*Math.Cos(a)+2*xDig[3]*Math.Cos(2*a);
			double dd = -xDig[5]*Math.Sin(a)-2*xDig[6]*Math.Sin(2*a);
			double de = xDig[5]*Math.Cos(a)+2*xDig[6]*Math.Cos(2*a);

			// minus the derivative of the phase over a, divided by fs since a = 2*pi*f/fs
			return ((d*de-e*dd)/(d*d+e*e)-(b*dc-c*db)/(b*b+c*c))/fs;
		}

		public override void Save (XmlTextWriter writer) {
			writer.WriteStartElement(XmlTag);
			// All attributes come before the cap and desc child elements.
			WriteStageData (writer);
			WriteBlockData (writer);
			WriteDescription (writer);
			writer.WriteEndElement();
		}

		protected void WriteBlockData (XmlTextWriter writer) {
			// write all the block's attributes
			writer.WriteAttributeString("N",N.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("fs",fs.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("capUnit",capUnit.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("capTotal",capTotal.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("approx",approximation.ToString());

			// for each capacitance factor a new element
			for (int i=0; i < cap.Length; i++) {
				writer.WriteStartElement("cap");
				writer.WriteAttributeString("value",cap[i].ToString(CultureInfo.InvariantCulture));
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// ReadBlockData also reads desc, so ReadDescription is not called separately.
		/// </summary>
		public override void Load (XmlTextReader reader) {
			try {
				ReadStageData (reader);
				ReadBlockData (reader);
			}
			catch (Exception ex) {
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Parsing starts from the element's own start tag, whose name marks where the loop ends.
		/// </summary>
		protected void ReadBlockData (XmlTextReader reader) {
			// remember the current tag
			string name = reader.Name;

			// read all the block's attributes
			double.TryParse(reader.GetAttribute("N"),NumberStyles.Float,CultureInfo.InvariantCulture,out N);
			double.TryParse(reader.GetAttribute("fs"),NumberStyles.Float,CultureInfo.InvariantCulture,out fs);
			double.TryParse(reader.GetAttribute("capUnit"),NumberStyles.Float,CultureInfo.InvariantCulture,out capUnit);
			double.TryParse(reader.GetAttribute("capTotal"),NumberStyles.Float,CultureInfo.InvariantCulture,out capTotal);
			// A missing approx attribute keeps the current method. This parse is case-sensitive.
			if (reader.GetAttribute("approx") != null) approximation = (ApproxMethod) Enum.Parse(approximation.GetType(),reader.GetAttribute("approx"));
			Collection<double> capCollection = new Collection<double>();
			double myCap = 0;

			// for each capacitance factor read a new element
			// read until it gets to the end element i.e. ("/scblock")
			if (reader.IsEmptyElement) return;
			// A self-closing element has already returned above, leaving cap and desc as they
			// were.
			while (!reader.EOF) {
				reader.Read();
				if (reader.IsStartElement()) {
					if (reader.Name == "cap") {
						// A cap value that fails to parse is added as 0.
						double.TryParse(reader.GetAttribute("value"),NumberStyles.Float,CultureInfo.InvariantCulture,out myCap);
						capCollection.Add(myCap);
					}
					else if (reader.Name == "desc") desc = reader.ReadString();
					else break;
				} 
				// when it finds the ending element it stops
				else if (reader.Name == name) break;
			}
			// cap is replaced with the values collected, in document order. It becomes empty if no
			// cap elements were found.
			cap = new double[capCollection.Count];
			capCollection.CopyTo(cap,0);
		}

	}
}
