using System;
using System.Xml;

namespace SCFilterDesigner
{
    /// <summary>
    /// Represents a fairst order filter-block with switch-capacitor-realization.
    /// </summary>
    public class SC1stOrder : SCBlock
    {
        /// <summary>
        /// Element name written by Save.
        /// </summary>
        public const string XmlTag ="sc1storder";

        /// <summary>
        /// Creates a new instance of <see cref="SC1stOrder"/>.
        /// </summary>
        public SC1stOrder()
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="SC1stOrder"/>.
        /// </summary>
        /// <param name="ao">Additional amplification of the filter.</param>
        /// <param name="fc">Corner frequency of the filter.</param>
        /// <param name="fo">Resonant frequency of the filter.</param>
        /// <param name="fn">Notch frequency of the filter.</param>
        /// <param name="q">Quality factor of the filter (if applicable).</param>
        /// <param name="qn">Q-value of the notch filter (if applicable).</param>
        /// <param name="type">FilterTyoe of the filter.</param>
        /// <param name="fs">Sample frequency of the filter.</param>
        public SC1stOrder(double ao, double fc, double fo, double fn, double q, double qn, FilterType type, double fs)
        {
            // Any block whose order is not 1 is rejected after Init.
            if (!Init(ao, fc, fo, fn, q, qn, type))
                throw new Exception("1st Order Creation Error: Filter creation was unsuccessful!");

            if (order != 1)
                throw new Exception("1st Order Creation Error: Order must be 1!");


            // This constructor never sets CapUnit, so capUnit must already be positive.
            if (capUnit <= 0)
                throw new Exception("1st Order Creation Error: Invalid capacitance unit!");

            // fs must be set before CalculateCapValues, which divides by it.
            this.fs = fs;

            if (!CalculateCapValues())
                throw new Exception("1st Order Creation Error: Capacitance values could not be calculated!");
        }

        /// <summary>
        /// Creates a new instance of <see cref="SC1stOrder"/>.
        /// </summary>
        /// <param name="stage"></param>
        /// <param name="fs"></param>
        /// <param name="capUnit"></param>
        public SC1stOrder(FilterStage stage, double fs, string capUnit)
        {
            if (!Init(stage.AoProp, stage.FcProp, stage.FoProp, stage.FnProp, stage.QProp, stage.QnProp, stage.TypeProp))
                throw new Exception("1st Order Creation Error: Filter creation was unsuccessful!");

            if (order != 1)
                throw new Exception("1st Order Creation Error: Order must be 1!");

            // The string goes through CapUnit before the capUnit field is checked.
            CapUnit = capUnit;

            if (this.capUnit <= 0)
                throw new Exception("1st Order Creation Error: Invalid capacitance unit!");

            this.fs = fs;

            if (!CalculateCapValues())
                throw new Exception("1st Order Creation Error: Capacitance values could not be calculated!");
        }

        protected override bool CalculateCapValues()
        {
            int i;
            // Clears the old values. Most cases below replace cap with an array sized for the
            // filter type.
            for (i = 0; i < cap.Length; i++)
                cap[i] = 0;

            capTotal = 0;

            // fs = 0 would divide by zero in wt, and fc = 0 gives all-zero capacitors.
            if (fs == 0 | fc == 0)
                return false;

            if (x[0] == 0)
                return false;

            // Normalised frequency, for example fc = 1 kHz, fs = 20 kHz gives wt = 2π·0.05 ≈
            // 0.314.
            double wt = 2.0 * Math.PI * fc / fs;
            double min = 0.0;

            switch (type)
            {
                case FilterType.Amplifier:
                    cap = new double[1];
                    // One capacitor only, so capTotal stays 0.
                    cap[0] = Math.Abs(x[0] * wt);
                    break;
                case FilterType.Integrator:
                    cap = new double[1];
                    cap[0] = Math.Abs(x[0] * x[3] * wt);
                    break;
                case FilterType.LowPass1:
                    cap = new double[2];
                    cap[0] = Math.Abs(x[0] * x[3] * wt);
                    cap[1] = x[6] * wt;

                    // Total in units of the smallest non-zero capacitor. For example cap = {0.2,
                    // 0.1} gives 1.3 / 0.1 = 13. If both are zero, min is +∞ and capTotal becomes
                    // 0.
                    capTotal = 1.0 + cap[0] + cap[1];

                    min = Math.Min(GetCap(cap[0]), GetCap(cap[1]));

                    if (min > 0.0) capTotal /= min;

                    break;
                case FilterType.HighPass1:
                    cap = new double[2];
                    // A negative gain is refused here, while the other cases take the absolute
                    // value.
                    if (x[0] < 0.0)
                        return false;
                    cap[0] = x[0] * x[2];
                    cap[1] = x[6] * wt;

                    capTotal = 1.0 + cap[0] + cap[1];

                    min = Math.Min(GetCap(cap[0]), GetCap(cap[1]));

                    if (min > 0.0) capTotal /= min;

                    break;
                case FilterType.AllPass1:
                    cap = new double[0];
                    throw new Exception("This feature is not implemented yet.");
                case FilterType.Differenciator:
                    break;
                default:
                    // Any other type fails, which makes the constructors throw.
                    return false;

            }

            return true;
        }

        /// <summary>
        /// Maps 0 to +∞ so a zero capacitor never wins Math.Min.
        /// </summary>
        private double GetCap(double c)
        {
            if (c != 0.0)
                return c;

            return Double.PositiveInfinity;
        }

        public override void Save(XmlTextWriter writer)
        {
            writer.WriteStartElement(XmlTag);

            WriteStageData(writer);
            WriteBlockData(writer);

            writer.WriteEndElement();
        }
    }
}
