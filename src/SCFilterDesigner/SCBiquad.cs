using System;
using System.Xml;

namespace SCFilterDesigner
{
    /// <summary>
    /// The quality-type of the biquadratic filter switch-capacitor-block
    /// </summary>
    public enum QualityType
    {
        /// <summary>
        /// Default value of qtype, so an instance from the parameterless constructor fails
        /// CalculateCapValues until QType is set.
        /// </summary>
        None = 0,

        /// <summary>
        /// High quality factor -> "Tow-Thomas"-style
        /// </summary>
        HighQ,

        /// <summary>
        /// Low quality factor -> "KHN"-style
        /// </summary>
        LowQ
    }

    /// <summary>
    /// Represents a biquadratic filter realized with switch-capacitors.
    /// </summary>
    public class SCBiquad : SCBlock
    {
        protected QualityType qtype;
        
        public const string XmlTag ="scbiquad";

        /// <summary>
        /// Gets or sets quality type.
        /// </summary>
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.Description("Quality type (High-Q or Low-Q).")]
        public QualityType QType
        {
            get { return qtype; }
            // Recalculates immediately. The success flag is discarded.
            set
            {
                qtype = value;
                CalculateCapValues();
            }
        }

        /// <summary>
        /// Creates a new instance of <see cref="SCBiquad"/>.
        /// </summary>
        /// <param name="ao">Additional amplification of the filter.</param>
        /// <param name="fc">Corner frequency of the filter.</param>
        /// <param name="fo">Resonant frequency of the filter.</param>
        /// <param name="fn">Notch frequency of the filter.</param>
        /// <param name="q">Quality factor of the filter (if applicable).</param>
        /// <param name="qn">Q-value of the notch filter (if applicable).</param>
        /// <param name="type">FilterTyoe of the filter.</param>
        /// <param name="fs">Sample frequency of the filter.</param>
        /// <param name="qtype">The quality type to use to realize the filter (Low- or High-Quality).</param>
        public SCBiquad(double ao, double fc, double fo, double fn, double q, double qn, FilterType type, double fs, QualityType qtype)
        {
            if (!Init(ao, fc, fo, fn, q, qn, type))
                throw new Exception("Biquad Creation Error: Filter creation was unsuccessful!");

            if (order != 2)
                throw new Exception("Biquad Creation Error: Order must be 2!");

            // This constructor never sets CapUnit, so capUnit must already be positive.
            if (capUnit <= 0)
                throw new Exception("Biquad Creation Error: Invalid capacitance unit!");

            // qtype and fs must be set before CalculateCapValues, which switches on qtype and
            // divides by fs.
            this.qtype = qtype;
            this.fs = fs;

            if (!CalculateCapValues())
                throw new Exception("Biquad Creation Error: Capacitance values could not be calculated!");
        }

        /// <summary>
        /// Creates a new instance of <see cref="SCBiquad"/>.
        /// </summary>
        /// <param name="stage"></param>
        /// <param name="fs"></param>
        /// <param name="qtype"></param>
        /// <param name="capUnit"></param>
        public SCBiquad(FilterStage stage, double fs, QualityType qtype, string capUnit)
        {
            if (!Init(stage.AoProp, stage.FcProp, stage.FoProp, stage.FnProp, stage.QProp, stage.QnProp, stage.TypeProp))
                throw new Exception("Biquad Creation Error: Filter creation was unsuccessful!");

            if (order != 2)
                throw new Exception("Biquad Creation Error: Order must be 2!");

            this.qtype = qtype;
            this.fs = fs;

            CapUnit = capUnit;

            if (this.capUnit <= 0)
                throw new Exception("Biquad Creation Error: Invalid capacitance unit!");

            if (!CalculateCapValues())
                throw new Exception("Biquad Creation Error: Capacitance values could not be calculated!");
        }

        /// <summary>
        /// Creates a new instance of <see cref="SCBiquad"/>.
        /// </summary>
        public SCBiquad()
        {
        }

        protected override bool CalculateCapValues()
        {
            cap = new double[6];
            capTotal = 0;

            if (fs == 0 | fc == 0)
                return false;

            // Requires the normalised form x[4] = 1. x[6] goes under the square root below, and
            // cap[4] becomes a divisor.
            if (x[0] == 0 | x[4] != 1 | x[6] == 0)
                return false;

            // kn is never positive, so −kn = |x[0]| and every gain term below is positive.
            double kn = -Math.Abs(x[0]);
            double wt = 2.0 * Math.PI * fc / fs;

            double csum1, csum2, min;

            switch (qtype)
            {
                case QualityType.LowQ:
                    // relation:
                    //
                    //                    1     C2 
                    //    Aout = - ------------- ---- Ain , with wt  = 2 PI f0 / fs
                    //             Q C2 C3 C5 (wt)^2   C1              0
                    //
                    // csum2 = C0 + C2 + C3 + C4 + C5 -> negativ input; low pass
                    // csum1 = C0 + C2 + C3 + C4 the other way around -> stepped input; high pass
                    // csum0 = csum2 + csum1 -> overall

                    cap[1] = cap[4] = wt * Math.Sqrt(x[6]);
                    cap[5] = x[5] * wt;
                    // cap[1] = cap[4] = wt·√x[6], for example 0.314 for wt = 0.314 and x[6] = 1.
                    cap[0] = -kn * x[3] * wt * wt / cap[4];
                    cap[3] = -kn * x[2] * wt;
                    cap[2] = -kn * x[1];

                    // numerator
                    csum1 = (1 + cap[0] + cap[1]);

                    // GetCap never returns 0, so min is never 0. If all these capacitors are zero,
                    // min is +∞ and csum1 becomes 0.
                    min = Math.Min(GetCap(cap[0]), GetCap(cap[1]));
                    if (min != 0.0) csum1 /= min;

                    // denumerator
                    csum2 = (1 + cap[2] + cap[3] + cap[4] + cap[5]);

                    min = Math.Min(GetCap(cap[2]), Math.Min(GetCap(cap[3]), Math.Min(GetCap(cap[4]), GetCap(cap[5]))));
                    if (min != 0.0) csum2 /= min;

                    // Both sums are in units of their own smallest capacitor and are then added.
                    capTotal = csum1 + csum2;
                    break;
                case QualityType.HighQ:
                    // relation:
                    //
                    //              C1           C0 
                    //    Aout = - ------ * ( - ------ Ain + C4 Vlp[s - 1]) , with wt  = 2 PI f0 / fs and Vlp as the band-pass-output
                    //             C4 C5        C2                                                        0  
                    // 
                    // csum2 = C0 + C1 + C3 + C4 -> negativ input; low pass
                    // csum1 = C0 + C1 + C2 + C4 the other way around -> stepped input; high pass
                    // csum0 = csum2 + csum1 -> overall

                    cap[1] = cap[4] = wt * Math.Sqrt(x[6]);
                    cap[3] = x[5] * wt / cap[4];
                    cap[0] = -kn * x[3] * wt * wt / cap[4];
                    cap[2] = -kn * x[2] * wt / cap[4];
                    cap[5] = -kn * x[1];

                    // numerator
                    csum1 = (1 + cap[4] + cap[5]);

                    // The numerator sum here uses only cap[4] and cap[5].
                    min = Math.Min(GetCap(cap[4]), GetCap(cap[5]));
                    if (min != 0.0) csum1 /= min;

                    // denumerator
                    csum2 = (1 + cap[0] + cap[1] + cap[3] + cap[4]);

                    min = Math.Min(GetCap(cap[0]), Math.Min(GetCap(cap[1]), Math.Min(GetCap(cap[3]), GetCap(cap[4]))));
                    if (min != 0.0) csum2 /= min;

                    capTotal = csum1 + csum2;
                    break;
                // None gives false, which makes the constructors throw.
                default:
                    // no other quality types implemented;
                    return false;
            }

            return true;
        }

        public override void CalculateDigitalCoefficients()
        {
            double[] zCoeffs = new double[7];
            double xn = 2.0 * Math.PI * fc / fs;
            double xn2 = xn * xn;
            // EulerDelay builds the coefficients from the capacitor values directly.
            if (approximation == ApproxMethod.EulerDelay)
            {
                // calc with euler delay method
                xDig = new double[7];

                // There is no default case, so qtype None leaves xDig all zeros.
                switch (qtype)
                {
                    case QualityType.LowQ:
                        xDig[0] = 1;
                        xDig[1] = cap[2];
                        xDig[2] = cap[0] * cap[4] - cap[3] - 2.0 * cap[2];
                        xDig[3] = cap[2] + cap[3];
                        xDig[4] = 1;
                        xDig[5] = cap[1] * cap[4] - cap[5] - 2;
                        xDig[6] = 1 + cap[5];
                        break;
                    case QualityType.HighQ:
                        xDig[0] = 1; 
                        xDig[1] = cap[5] - cap[2] * cap[4];
                        xDig[2] = cap[2] * cap[4] + cap[0] * cap[4] - 2.0 * cap[5];
                        xDig[3] = cap[5];
                        xDig[4] = 1 - cap[3] * cap[4];
                        xDig[5] = cap[3] * cap[4] + cap[1] * cap[4] - 2;
                        xDig[6] = 1;
                        break;
                }
            }
            else
            {
                // calc with transfer function
                switch (qtype)
                {
                    case QualityType.LowQ:
                        zCoeffs[0] = 1;
                        zCoeffs[1] = cap[2];
                        // Dividing by xn and xn² removes the wt factors folded into the
                        // capacitors. For LowQ, cap[1]·cap[4]/xn² = x[6], cap[5]/xn = x[5], and
                        // the numerator gives |x[0]|·x[1..3].
                        zCoeffs[2] = cap[3] / xn;
                        zCoeffs[3] = cap[0] * cap[4] / xn2;
                        zCoeffs[4] = 1;
                        zCoeffs[5] = cap[5] / xn;
                        zCoeffs[6] = cap[1] * cap[4] / xn2;
                        break;
                    case QualityType.HighQ:
                        zCoeffs[0] = 1;
                        zCoeffs[1] = cap[5];
                        zCoeffs[2] = cap[2] * cap[4] / xn;
                        zCoeffs[3] = cap[0] * cap[4] / xn2;
                        zCoeffs[4] = 1;
                        zCoeffs[5] = cap[3] * cap[4] / xn;
                        zCoeffs[6] = cap[1] * cap[4] / xn2;
                        break;
                }

                // Any other approximation leaves xDig unchanged.
                switch (approximation)
                {
                    case ApproxMethod.Bilinear:
                        xDig = FilterMath.BilinearApproximation(zCoeffs, fc, fs);
                        break;
                    case ApproxMethod.EulerExact:
                        xDig = FilterMath.EulerApproximation(zCoeffs, fc, fs);
                        break;
                }
            }
        }

        private double GetCap(double c)
        {
            if (c != 0.0)
                return c;
            else
                return Double.PositiveInfinity;
        }

        public override void Save(XmlTextWriter writer)
        {
            writer.WriteStartElement(XmlTag);

            // write filter type-data
            writer.WriteAttributeString("qtype", qtype.ToString());

            WriteStageData(writer);

            // write biquad data
            WriteBlockData(writer);

            // write description
            WriteDescription(writer);

            writer.WriteEndElement();
        }

        public override void Load(XmlTextReader reader)
        {
            try
            {
                // read filter type
                qtype = (QualityType)Enum.Parse(qtype.GetType(), reader.GetAttribute("qtype"), true);

                ReadStageData(reader);
                ReadBlockData(reader);
            }
            catch (Exception e)
            {
                // Errors are only printed, so the caller never sees a failed load.
                Console.WriteLine(e.Message);
            }
        }
    }
}
