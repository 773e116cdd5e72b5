using System;

namespace SCFilterDesigner {

	/// <summary>
	/// The FilterMath class contains the mathematics for calculating filter coefficients,
	/// and for converting continuous filter coefficients to discrete ones.
	/// </summary>
	public class FilterMath {

		public static FilterCoeff[] CalculateCoefficients (int order, FilterCoeffType coeffType, FilterType filterType, double ripple, double bw) {

			// divide the filter order by 2 for band pass and notch stages
			if (filterType == FilterType.BandPass || filterType == FilterType.Notch) order /= 2;
				
			// filter coefficients for the filter stage (Sedra-Schaumann 5.32)
			double a=0;							// parameter 'a' for the stages
			double b=0;							// parameter 'b' for the stages

			// variables derived from the passband ripple
			double eps = Math.Pow(10,ripple/10)-1;
			double epsRoot = Math.Sqrt(eps);
			// Only the ChebychevI case reads c, and the CriticalDampening case overwrites it. For
			// example, ripple = 3 dB gives eps = 10^0.3 - 1 ≈ 0.995.
			double c = Math.Pow(1/epsRoot + Math.Sqrt(1+1/eps),(double)1/order);

			// stage count (order 3 -> 2, order 4 -> 2)
			int stageCount = (order+1)/2;

			// the coefficient array to be returned
			FilterCoeff[] coefficients = new FilterCoeff[stageCount];

			// fill the array with stages with amplification one (passthrough)
			for (int i=0; i<stageCount; i++) coefficients[i] = new FilterCoeff(1,0);

			// iterate through the stages (i), and calculate 'a' and 'b' parameters
			for (int i=1; i<=stageCount; i++) {

				// stageCount*2 > order holds only for an odd order. In that case stage i = 1 takes
				// the single real pole (b = 0).
				switch (coeffType) {

					// butterworth response
					case FilterCoeffType.Butterworth :
						// order is odd & i is odd
						if (stageCount*2 > order && i==1) { a = 1; b=0; }
						// order is odd & i is even
						else if (stageCount*2 > order)		{ a = 2*Math.Cos((i-1)*Math.PI/order);	b=1; } 
						// order is even
						else 								{ a = 2*Math.Cos((2*i-1)*Math.PI/(2*order));b=1; }
						break;

					// Chebychev type I
					case FilterCoeffType.ChebychevI:
						// Stages use the pole angles in reverse order. For order 3, i = 1 gets u =
						// π/2 (the real pole) and i = 2 gets π/6.
						double u = (2.0*(stageCount-i+1)-1)/(2.0*order)*Math.PI;
						double u1 = c*Math.Cos(u);
						double u2 = c*Math.Sin(u);
						// u1² + u2² equals c², so uk1 is 1/c². The next two lines then scale
						// cos(u) by (c+1/c)/2 and sin(u) by (c-1/c)/2.
						double uk1 = 1/(u1*u1+ u2*u2);
						u1*= ((1+uk1)/2.0);
						u2*= ((1-uk1)/2.0);
						// order is odd & i is odd
						if (stageCount*2 > order && i==1)	{ a = 1/u2; b=0; }
						// otherwise
						else {
							u1 = u1*u1 + u2*u2;
							u2 = 2*u2;
							a = u2/u1; 
							b = 1/u1; 
						}
						break;

					// Critically dampened impulse response
					case FilterCoeffType.CriticalDampening :
						// This value is recomputed on every stage and replaces the ripple-based c.
						// For order 2, c = sqrt(sqrt(2) - 1) ≈ 0.644.
						c = Math.Sqrt(Math.Pow(2,(double)1/order)-1);
						// order is odd & i is odd
						if (stageCount*2 > order && i==1) { a = c; b=0; }
						// order is odd & i is even || order is even
						else {
							a = 2*c; 
							b = c*c; 
						}
						break;

					// Bessel response is not calculated
					case FilterCoeffType.Bessel:
						break;

				}

				switch (filterType) {

					// Stages are simple, no parameter 'b', just an interstage gain (low and high pass)
					case FilterType.LowPass:
						coefficients[i-1] = new FilterCoeff(a, b);
						break;
					// Replacing s by 1/s and normalising gives a/b and 1/b for a second-order
					// stage, and 1/a for a single pole.
					case FilterType.HighPass:
						// single pole case ( b == 0.0 ), switch the order by inverting 'a'
						if (b == 0.0) coefficients[i-1] = new FilterCoeff(1/a, b);
							// multiple pole case ( b != 0.0 ), divide by 'b' and invert b
						else coefficients[i-1] = new FilterCoeff(a/b, 1/b);
						break;

					// band pass filter ( only when the 'b' parameter is zero )
					case FilterType.BandPass:
						// This continue applies to the for loop, so second-order stages keep their
						// (1,0) passthrough value. Only real-pole stages are rewritten.
						if (b != 0.0) continue;
						// set the total amplification at the expected spot
						coefficients[i-1] = new FilterCoeff(bw / a, 1);
						break;

					// notch filter ( only when the 'b' parameter is zero )
					case FilterType.Notch:
						if (b != 0.0) continue;
						// As with band pass, only stages with b = 0 are replaced. Here the gain is
						// bw times a rather than bw divided by a.
						coefficients[i-1] = new FilterCoeff(bw * a, 1);
						break;
				}

			}

			// just some debugging...
			for (int j=0; j<stageCount; j++) Console.WriteLine(j+" : "+coefficients[j]);

			return coefficients;
		}
		
		public static double Cos2 (double p) {
			double val = Math.Cos(p);
			return val*val;
		}

		public static double Cosh2 (double p) {
			double val = Math.Cosh(p);
			return val*val;
		}

		public static double Asinh (double p) {
			return Math.Log(p+Math.Sqrt(1+p*p));
		}

		public static double Sqr (double x) {
			return x*x;
		}

		/// <summary>
		/// Calculates the digital filter coefficients by doing the bilinear transform
		/// from analogue frequency domain to digital time domain.
		/// </summary>
		/// <returns>1,z0,z1,z2,p0,p1,1</returns>
		public static double[] BilinearApproximation (double[] cont, double fc, double fs) {
			
			// If the input does not have seven entries, the caller gets an all-zero array.
			double[] dig = new double[7];
			if (cont.Length != 7) return dig;

			// fc is center frequency or lower corner frequency
			// fs is sample frequency

			double u = 1/Math.Tan(Math.PI*fc/fs);
			// cont holds gain, s², s, 1 numerator terms and s², s, 1 denominator terms. u =
			// cot(π·fc/fs), so fc = fs/4 gives u = 1.
			double z0 = cont[0]*cont[1]*u*u;
			double z1 = cont[0]*cont[2]*u;
			double z2 = cont[0]*cont[3];
			double p0 = cont[4]*u*u;
			double p1 = cont[5]*u;
			double p2 = cont[6];
			// pp is the z^0 coefficient of the denominator. Dividing by it normalises that
			// coefficient to the 1 kept in dig[6]. dig[1] and dig[4] hold the z^-2 terms.
			double pp = p0 + p1 + p2;
			dig[0] = 1;
			dig[1] = (z0-z1+z2)/pp;
			dig[2] = 2*(z2-z0)/pp;
			dig[3] = (z0+z1+z2)/pp;
			dig[4] = (p0-p1+p2)/pp;
			dig[5] = 2*(p2-p0)/pp;
			dig[6] = 1;

			return dig;
		}

		/// <summary>
		/// Calculates the digital filter coefficients with the Euler approximation.
		/// </summary>
		public static double[] EulerApproximation (double[] cont, double fc, double fs) {
			double[] dig = new double[7];
			if (cont.Length != 7) return dig;

			// With s replaced by u·(1 - z^-1), the z^-1 and z^-2 terms follow. The array layout is
			// the same as in BilinearApproximation.
			double u = fs/(2*Math.PI*fc);
			double z0 = cont[0]*cont[1]*u*u;
			double z1 = cont[0]*cont[2]*u;
			double z2 = cont[0]*cont[3];
			double p0 = cont[4]*u*u;
			double p1 = cont[5]*u;
			double p2 = cont[6];
			double pp = p0 + p1 + p2;
			dig[0] = 1;
			dig[1] = (z0)/pp;
			dig[2] = -(2*z0+z1)/pp;
			dig[3] = (z0+z1+z2)/pp;
			dig[4] = (p0)/pp;
			dig[5] = -(2*p0+p1)/pp;
			dig[6] = 1;

			return dig;
		}
	}
}
