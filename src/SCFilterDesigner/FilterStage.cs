using System;
using System.Xml;
using System.Globalization;
using System.ComponentModel;

namespace SCFilterDesigner {

	/// <summary>
	/// The FilterStage class contains a continuous time (analog) filter stage, specified
	/// by resonance frequency Fo, gain Ao, and quality Q. It calculates the continuous
	/// filter coefficients and the frequency response.
	/// </summary>
	public class FilterStage {

		// Protected members

		protected double[] x = new double[7];		// continuous filter coefficients

		protected double ao = 1;					// gain at overriding pole frequency
		protected double fo = 1e3;					// resonance (pole) frequency
		protected double fc = 1e3;					// corner frequency (zero frequency)
		protected double fn = 1e3;					// resonance (zero) frequency
		protected double q = 1;						// pole quality factor
		protected double qn = 1;					// zero quality factor

		protected FilterType type;					// filter type

		protected int order = 1;					// filter order
		protected string desc = "";

		public const string XmlTag = "filterstage";

		// Default constructor
		public FilterStage() {
			// x stays all zero until a setter or ReadStageData runs CalculateCoefficients.
			this.type = FilterType.Amplifier;
		}

		// Possible constructors
		public FilterStage(double ao, double fc, double fo, double fn, double q, double qn, FilterType type) {
			// A failed Init is only logged. The stage still exists, with all-zero coefficients.
			if (!Init(ao,fc,fo,fn,q,qn,type)) Console.WriteLine ("Filter creation was unsuccessful!");
		}
		
		protected bool Init (double ao, double fc, double fo, double fn, double q, double qn, FilterType type) {
			this.ao = ao;
			this.fo = fo;
			this.fc = fc;
			this.fn = fn;
			this.q = q;
			this.qn = qn;
			this.type = type;
			return CalculateCoefficients ();
		}

		/// <summary>
		/// Fills x as H(s) = x[0]·(x[1]s² + x[2]s + x[3])/(x[4]s² + x[5]s + x[6]), with s
		/// normalised to fc. Every false return happens before any write, so a failure leaves x all
		/// zero and order unchanged.
		/// </summary>
		protected bool CalculateCoefficients () {
			for (int i=0; i<7; i++) x[i] = 0.0;
			// fc divides both w0 and wn, so zero is rejected.
			if (fc == 0.0) return false;
			double w0 = fo/fc;
			double wn = fn/fc;
			// ao is in dB. For example, ao = 6 gives A ≈ 1.995 and ao = -20 gives A = 0.1.
			double A = Math.Pow(10,ao/20);

			switch (type) {
				case FilterType.Amplifier :
					x[0] = A;
					x[3] = 1;
					x[6] = 1;
					order = 1;
					break;

				case FilterType.Integrator :
					x[0] = A;
					x[3] = 1;
					x[5] = 1;
					order = 1;
					break;

				case FilterType.Differenciator :
					x[0] = A;
					x[2] = 1;
					x[6] = 1;
					order = 1;
					break;

				case FilterType.LowPass1 :
					x[0] = A;
					x[3] = w0;
					x[5] = 1;
					x[6] = w0;
					order = 1;
					break;
	
				case FilterType.HighPass1 :
					x[0] = A;	
					x[2] = 1;
					x[5] = 1;
					x[6] = w0;
					order = 1;
					break;

				case FilterType.AllPass1 :
					// The negative gain is what makes Phase add a -π offset.
					x[0] = -A;
					x[2] = 1;
					x[3] = -w0;
					x[5] = 1;
					x[6] = w0;
					order = 1;
					break;

				case FilterType.LowPass :
					if (q == 0.0) return false;
					x[0] = A;
					x[3] = Math.Pow(w0,2);												
					x[4] = 1;									
					x[5] = w0/q;
					x[6] = Math.Pow(w0,2);
					order = 2;
					break;
			
				case FilterType.HighPass :
					if (q == 0.0) return false;
					x[0] = A;
					x[1] = 1;												
					x[4] = 1;									
					x[5] = w0/q;
					x[6] = Math.Pow(w0,2);
					order = 2;
					break;

				case FilterType.BandPass :
					if (q == 0.0) return false;
					x[0] = A;
					x[2] = w0/q; 												
					x[4] = 1;									
					x[5] = w0/q;
					x[6] = Math.Pow(w0,2);
					order = 2;
					break;

				case FilterType.Notch :
					if (q == 0.0) return false;
					x[0] = A;
					x[1] = 1; 
					x[3] = Math.Pow(w0,2);					
					x[4] = 1;									
					x[5] = w0/q;
					x[6] = Math.Pow(w0,2);
					order = 2;
					break;

				case FilterType.AllPass :
					if (q == 0.0) return false;
					if (qn == 0.0) return false;
					x[0] = A;
					x[1] = 1;
					x[2] = -w0/qn; 
					x[3] = Math.Pow(w0,2);					
					x[4] = 1;									
					x[5] = w0/q;
					x[6] = Math.Pow(w0,2);
					order = 2;
					break;

				case FilterType.LowPassNotch	:
					if (q == 0.0) return false;
					if (wn == 0.0) return false;
					x[0] = A;
					// Scaling the s² term by (w0/wn)² puts the zeros at wn while the DC gain stays
					// A.
					x[1] = Math.Pow(w0/wn,2); 
					x[3] = Math.Pow(w0,2);					
					x[4] = 1;									
					x[5] = w0/q;
					x[6] = Math.Pow(w0,2);
					order = 2;
					break;
			
				case FilterType.HighPassNotch :
					if (q == 0.0) return false;
					x[0] = A;
					x[1] = 1; 
					// The zeros are at wn. The high-frequency gain is A and the DC gain is
					// A·(wn/w0)².
					x[3] = Math.Pow(wn,2);					
					x[4] = 1;									
					x[5] = w0/q;
					x[6] = Math.Pow(w0,2);
					order = 2;
					break;

				case FilterType.ComplexZero :													
					if (q == 0.0) return false;
					if (qn == 0.0) return false;
					if (wn == 0.0) return false;
					// The extra (w0/wn)² factor keeps the DC gain at A, since the numerator is wn²
					// at DC.
					x[0] = A * Math.Pow(w0/wn,2);
					x[1] = 1;
					x[2] = wn/qn; 
					x[3] = Math.Pow(wn,2);
					x[4] = 1;
					x[5] = w0/q;
					x[6] = Math.Pow(w0,2);
					order = 2;
					break;

				case FilterType.LowPassBandPass :										
					if (q == 0.0) return false;
					x[0] = A;
					x[2] = w0*qn/q; 						
					x[3] = Math.Pow(w0,2);					
					x[4] = 1;									
					x[5] = w0/q;
					x[6] = Math.Pow(w0,2);
					order = 2;
					break;


				case FilterType.HighPassBandPass :
					if (q == 0.0) return false;
					x[0] = A;
					x[1] = 1;
					x[2] = w0*qn/q; 
					x[4] = 1;
					x[5] = w0/q;
					x[6] = Math.Pow(w0,2);
					order = 2;
					break;

				default :
					return false;
			}
			return true;
		}

		/// <summary>
		/// Calculates the gain at frequency f. f should <= Fs/2, otherwise we are beyond the Nyquist criterium.
		/// </summary>
		/// <param name="f">The frequency</param>
		/// <returns>The gain at the specified frequency</returns>
		public virtual double Gain(double f)
		{
			// Frequencies are normalised to fc, matching w0 = fo/fc. So f = fc evaluates at 1.
			f = f/fc;

			double w2 = FilterMath.Sqr(f);
			return Math.Abs(x[0])*Math.Sqrt(w2*FilterMath.Sqr(x[2])+FilterMath.Sqr(x[3]-x[1]*w2))/Math.Sqrt(w2*FilterMath.Sqr(x[5])+FilterMath.Sqr(x[6]-x[4]*w2));
		}

		/// <summary>
		/// Calculates the phase shift at frequency f. f should <= Fs/2, otherwise we are beyond the Nyquist criterium.
		/// </summary>
		/// <param name="f">The frequency</param>
		/// <returns>The phase shift at the specified frequency</returns>
		public virtual double Phase(double f)
		{		
			f = f/fc;

			double w2 = FilterMath.Sqr(f);
			// A negative x[0] contributes -π. Each atan2 term is the angle of one polynomial at
			// jf.
			return (x[0]>0?0:-Math.PI)+ArcTan(f, w2, x[1], x[2], x[3])-ArcTan(f, w2, x[4], x[5], x[6]);
		}

		/// <summary>
		/// Calculates the group delay at frequency f. f should <= Fs/2, otherwise we are beyond the Nyquist criterium.
		/// It is the approximation of the derivatives of the phase shifts over f.
		/// </summary>
		/// <param name="f">The frequency</param>
		/// <returns>The group delay at the specified frequency</returns>
		public virtual double GroupDelay(double f)
		{
			f = f/fc;

			double w2 = FilterMath.Sqr(f);
			// dArcTan is a derivative over f/fc. Dividing by 2π·fc turns it into seconds over
			// angular frequency.
			return (-dArcTan(f, w2, x[1], x[2], x[3])+dArcTan(f, w2, x[4], x[5], x[6]))/(2*Math.PI*fc);
		}

		/// <summary>
		/// Calculates the arctan over the phase shift at frequency f.
		/// </summary>
		/// <param name="f">The frequency</param>
		/// <param name="f2">The frequency squared</param>
		/// <param name="a">filter coefficient</param>
		/// <param name="b">filter coefficient</param>
		/// <param name="c">filter coefficient</param>
		/// <returns>The arctan over the phase shift at the specified frequency</returns>
		private double ArcTan(double f, double f2, double a, double b, double c)
		{
			return Math.Atan2(b*f, c-a*f2);
		}

		/// <summary>
		/// Calculates the arctan over the derivative of the phase shift at frequency f.
		/// </summary>
		/// <param name="f">The frequency</param>
		/// <param name="f2">The frequency squared</param>
		/// <param name="a">filter coefficient</param>
		/// <param name="b">filter coefficient</param>
		/// <param name="c">filter coefficient</param>
		/// <returns>The arctan over the phase shift at the specified frequency</returns>
		private double dArcTan(double f, double f2, double a, double b, double c)
		{
			// This is d/df of atan2(b·f, c - a·f²), which equals (b·c + a·b·f²) over the squared
			// magnitude.
			return (b*c+b*a*f2)/(FilterMath.Sqr(b*f)+FilterMath.Sqr(c-a*f2));
		}

		public override string ToString() {
			return type + 
				"\tFo = "  + UnitConvert.ValueToString(fo,"###.000") + 
				"\tQ = "  + q.ToString("0.0000") + 
				"\tFn = "  + UnitConvert.ValueToString(fn,"###.000") + 
				"\tQn = "  + qn.ToString("0.0000");
		}

		// Properties browsable to the user

		[Browsable(false)]
		public int Order {
			get { return order; }
		}

		[Browsable(false)]
		public double[] X {
			get { return x; }
		}

		[Browsable(false)]
		public double AoProp {
			get { return ao; }
			// All parameter setters recompute x at once and discard the success flag.
			set { ao = value; CalculateCoefficients(); }
		}

		[Browsable(false)]
		public double FoProp {
			get { return fo; }
			set { fo = value; CalculateCoefficients(); }
		}
		[Browsable(false)]
		public double FcProp {
			get { return fc; }
			set { fc = value; CalculateCoefficients(); }
		}
		[Browsable(false)]
		public double FnProp {
			get { return fn; }
			set { fn = value; CalculateCoefficients(); }
		}
		[Browsable(false)]
		public double QProp {
			get { return q; }
			set { q = value; CalculateCoefficients(); }
		}

		[Browsable(false)]
		public double QnProp {
			get { return qn; }
			set { qn = value; CalculateCoefficients(); }
		}

		[Browsable(false)]
		public FilterType TypeProp {
			get { return type; }
			set { type = value; CalculateCoefficients(); }
		}

		[Description("Passband amplification in dB."),
		Category("Parameters")]
		public virtual string Ao {
			get { return UnitConvert.ValueToString(ao,"##0.000"); }
			// The text is converted with UnitConvert. The result is treated as a dB value.
			set { ao = UnitConvert.StringToValue(value); CalculateCoefficients(); }
		}

		[Description("Pole frequency in Hz."),
		Category("Parameters")]
		public virtual string Fo {
			get { return UnitConvert.ValueToString(fo,"##0.000"); }
			set { fo = UnitConvert.StringToValue(value); CalculateCoefficients(); }
		}

		[Category("Parameters"),
		Description("Corner frequency in Hz.")]
		public virtual string Fc {
			get { return UnitConvert.ValueToString(fc,"##0.000"); }
			set { fc = UnitConvert.StringToValue(value); CalculateCoefficients(); }
		}

		[Description("Zero frequency in Hz."),
		Category("Parameters")]
		public virtual string Fn {
			get { return UnitConvert.ValueToString(fn,"##0.000"); }
			set { fn = UnitConvert.StringToValue(value); CalculateCoefficients(); }
		}

		[Description("Pole quality."),
		Category("Parameters")]
		public virtual double Q {
			get { return q;	}
			set { q = value; CalculateCoefficients(); }
		}

		[Description("Zero quality."),
		Category("Parameters")]
		public virtual double Qn {
			get { return qn; }
			set { qn = value; CalculateCoefficients(); }
		}

		[Description("Filter type."),
		Category("General")]
		public virtual FilterType Type {
			get { return type; }
			set { type = value; CalculateCoefficients(); }
		}

		[Description("Notes on the filter stage."),
		Category("General")]
		public virtual string Description {
			get { return desc; }
			set { desc = value; }
		}

		public virtual void Save (XmlTextWriter writer) {
			writer.WriteStartElement(XmlTag);
			// Attributes must be written before any child element, so the stage data comes before
			// desc.
			WriteStageData(writer);
			WriteDescription (writer);
			writer.WriteEndElement();
		}

		protected void WriteStageData (XmlTextWriter writer) {
			// write all the attributes
			writer.WriteAttributeString("ao",ao.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("fo",fo.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("fc",fc.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("fn",fn.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("q",q.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("qn",qn.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("type",type.ToString());
		}

		protected void WriteDescription (XmlTextWriter writer) {
			writer.WriteStartElement("desc");
			writer.WriteString(desc);
			writer.WriteEndElement();
		}

		public virtual void Load (XmlTextReader reader) {
			try {
				ReadStageData (reader);
				ReadDescription (reader);
			} 
			catch (Exception ex) {
				// Errors are only logged. Fields read before the failure keep their new values.
				Console.WriteLine(ex.Message);
			}
		}

		protected void ReadStageData (XmlTextReader reader) {
			// TryParse stores 0 when an attribute is missing or malformed. A missing fc therefore
			// makes CalculateCoefficients fail.
			double.TryParse(reader.GetAttribute("ao"),NumberStyles.Float,CultureInfo.InvariantCulture,out ao);
			double.TryParse(reader.GetAttribute("fo"),NumberStyles.Float,CultureInfo.InvariantCulture,out fo);
			double.TryParse(reader.GetAttribute("fc"),NumberStyles.Float,CultureInfo.InvariantCulture,out fc);
			double.TryParse(reader.GetAttribute("fn"),NumberStyles.Float,CultureInfo.InvariantCulture,out fn);
			double.TryParse(reader.GetAttribute("q"),NumberStyles.Float,CultureInfo.InvariantCulture,out q);
			double.TryParse(reader.GetAttribute("qn"),NumberStyles.Float,CultureInfo.InvariantCulture,out qn);
			// A missing type attribute makes Enum.Parse throw, which skips the recalculation. The
			// parse ignores case.
			type = (FilterType) Enum.Parse(type.GetType(),reader.GetAttribute("type"),true);
			CalculateCoefficients();
		}
		
		protected void ReadDescription (XmlTextReader reader) {
			// The element name is remembered so the loop stops at its own end tag. Any other child
			// element also ends the loop.
			string name = reader.Name;
			if (reader.IsEmptyElement) return;
			while (!reader.EOF) {
				reader.Read();
				if (reader.IsStartElement()) {
					if (reader.Name == "desc") desc = reader.ReadString();
					else break;
				}
				else if (reader.Name == name) break;
			}
		}

	}
}
