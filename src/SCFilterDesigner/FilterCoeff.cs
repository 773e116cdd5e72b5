using System;

namespace SCFilterDesigner {

	/// <summary>
	/// The FilterCoeff structure contains pole and zero coefficients for a filter stage.
	/// The zero coefficients are currently always equal to one.
	/// </summary>
	public struct FilterCoeff {

		private double a;							// interstage gain
		private double b;							// Q^2 value

		public FilterCoeff (double a, double b) {
			this.a = a;
			this.b = b;
		}

		public double A {
			get { return a; }
			set { a = value; }
		}

		public double B {
			get { return b; }
			set { b = value; }
		}

		public int Order {
			get { 
				if (b != 0.0) return 2;
				return 1;
			}
		}

		/// <summary>
		/// For a second-order stage (b nonzero) this returns 1/sqrt(b); for a first-order stage it
		/// returns 1/a. For example, a = 2 and b = 0 give 0.5.
		/// </summary>
		public double Fg {
			get {
				if (b!= 0.0) return 1/Math.Sqrt(b);
				return 1/a;
			}
		}

		public double Q {
			// Q is defined only for second-order stages, so a first-order stage returns NaN here.
			get { return (b==0.0) ? double.NaN : Math.Sqrt(b)/a; }
		}

		public override string ToString() {
			return "a = "+a+", b = "+b+", Fg = "+Fg+", Q = "+Q;
		}

	}

}
