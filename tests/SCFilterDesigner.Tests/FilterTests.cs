/*
 * Checks the filter math against hand-worked numbers: the Fg and Q that
 * FilterMath.CalculateCoefficients gives per stage, the gain, phase and group delay of single
 * FilterStage objects, and the capacitor ratios and totals of SC1stOrder and SCBiquad blocks built
 * from them. It also checks which biquad form frmSCDesign picks, the messages of blocks that
 * refuse a stage, and the unit-letter conversions of UnitConvert. Most stages here sit at 1000 Hz
 * and most SC blocks sample at 20000 Hz with a 500f unit capacitor, so the expected values follow
 * from ωT = 2π·1000/20000 ≈ 0.31416.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xunit;

namespace SCFilterDesigner.Tests
{
    public class FilterTests
    {
        // Fg and Q of each stage (Q NaN: 1st order), against the normalized tables
        // (Butterworth; Chebychev I 1 dB poles 0.2895, 0.2342 ± j0.6119, 0.0895 ± j0.9901; critical damping a = 1.2872, b = 0.4142; order 3: all poles at 1/√(2^(1/3)-1) = 1.9615).
        [Theory]
        [InlineData(FilterType.LowPass, FilterCoeffType.Butterworth, 3, new[] { 1, double.NaN, 1, 1 })]
        [InlineData(FilterType.LowPass, FilterCoeffType.ChebychevI, 5, new[] { 0.2895, double.NaN, 0.6552, 1.3988, 0.9941, 5.5565 })]
        [InlineData(FilterType.LowPass, FilterCoeffType.CriticalDampening, 2, new[] { 1.5538, 0.5 })]
        [InlineData(FilterType.HighPass, FilterCoeffType.CriticalDampening, 2, new[] { 0.6436, 0.5 })]
        [InlineData(FilterType.LowPass, FilterCoeffType.CriticalDampening, 3, new[] { 1.9615, double.NaN, 1.9615, 0.5 })]
        [InlineData(FilterType.HighPass, FilterCoeffType.ChebychevI, 3, new[] { 1.0 / 0.4942, double.NaN, 1 / 0.9971, 2.0177 })]
        // band pass and notch of order 2 from the 1st-order prototype (pole 1/ε = 1.9652), bandwidth 0.1: Q = 1/(0.1 a) and 0.1/a
        [InlineData(FilterType.BandPass, FilterCoeffType.ChebychevI, 2, new[] { 1, 1 / (0.1 * 1.9652) })]
        [InlineData(FilterType.Notch, FilterCoeffType.ChebychevI, 2, new[] { 1, 1.9652 / 0.1 })]
        [InlineData(FilterType.BandPass, FilterCoeffType.Butterworth, 4, new[] { 1, double.NaN })]
        public void CoefficientsMatchTheTables(FilterType type, FilterCoeffType coeffType, int order, double[] fgQ)
        {
            // Fc = 1 makes the returned Fg values directly comparable with the normalized tables,
            // and 0.1 is the bandwidth from which the band pass and notch rows derive their Q.
            FilterCoeff[] coefficients = FilterMath.CalculateCoefficients(order, coeffType, type, 1, 0.1);

            // fgQ holds one (Fg, Q) pair per stage, so half its length is the stage count: the
            // 5th-order Chebychev row has six entries, three stages.
            Assert.Equal(fgQ.Length / 2, coefficients.Length);
            for (int i = 0; i < coefficients.Length; i++)
            {
                // The tolerance is relative, 0.1 % of the expected value: for Fg = 0.6552 the
                // allowed error is about 0.00066.
                Assert.Equal(fgQ[2 * i], coefficients[i].Fg, 1e-3 * fgQ[2 * i]);
                // A NaN in the table marks a stage without Q, and the computed Q must be NaN
                // exactly there; the numeric comparison below runs only for the other stages.
                Assert.Equal(double.IsNaN(fgQ[2 * i + 1]), double.IsNaN(coefficients[i].Q));
                if (!double.IsNaN(fgQ[2 * i + 1]))
                    Assert.Equal(fgQ[2 * i + 1], coefficients[i].Q, 1e-3 * fgQ[2 * i + 1]);
            }
        }

        /// <summary>
        /// At its own pole frequency, with Q = √0.5, a second-order low or high pass is 3 dB down
        /// at ∓90°, the band pass is at its peak with 0°, first-order low and high pass are at
        /// ∓45°, and the first-order all pass keeps full gain at -90°.
        /// </summary>
        [Theory]
        [InlineData(FilterType.LowPass, 0.7071, -90)]
        [InlineData(FilterType.HighPass, 0.7071, 90)]
        [InlineData(FilterType.BandPass, 1, 0)]
        [InlineData(FilterType.LowPass1, 0.7071, -45)]
        [InlineData(FilterType.HighPass1, 0.7071, 45)]
        [InlineData(FilterType.AllPass1, 1, -90)]
        public void GainAndPhaseAtThePoleFrequency(FilterType type, double gain, double degrees)
        {
            // The fifth argument is Q, here √0.5 ≈ 0.7071.
            FilterStage stage = new FilterStage(0, 1000, 1000, 1000, Math.Sqrt(0.5), 1, type);

            Assert.Equal(gain, stage.Gain(1000), 4);
            // Phase returns radians, turned into degrees here before the comparison to six
            // decimals.
            Assert.Equal(degrees, stage.Phase(1000) * 180 / Math.PI, 6);
        }

        [Fact]
        public void NotchGainAmplificationAndGroupDelay()
        {
            // A notch with Q = 2 has zero gain at its centre frequency; the first argument is a
            // gain in dB, since a 6 dB low pass far below its pole, at 1 Hz, gives 10^(6/20) ≈
            // 1.995.
            Assert.Equal(0, new FilterStage(0, 1000, 1000, 1000, 2, 1, FilterType.Notch).Gain(1000), 9);
            Assert.Equal(Math.Pow(10, 6 / 20.0), new FilterStage(6, 1000, 1000, 1000, 2, 1, FilterType.LowPass).Gain(1), 4);
            // 2nd order low pass: 2 Q / ωo at the pole frequency
            Assert.Equal(2 * 2 / (2 * Math.PI * 1000), new FilterStage(0, 1000, 1000, 1000, 2, 1, FilterType.LowPass).GroupDelay(1000), 9);
        }

        // the SC group delay is minus the slope of the SC phase over ω, positive for a low pass
        [Fact]
        public void SCGroupDelayIsTheSlopeOfItsPhase()
        {
            // Q = 0.541 is the first stage of a 4th-order Butterworth, realized as a low-Q biquad
            // at 20 kHz sampling.
            SCBiquad block = new SCBiquad(new FilterStage(0, 1000, 1000, 1000, 0.541, 1, FilterType.LowPass), 20000, QualityType.LowQ, "500f");
            block.CalculateDigitalCoefficients();

            Assert.Equal(0.295e-3, block.GroupDelay(100), 1e-6);
            Assert.Equal(0.194e-3, block.GroupDelay(1000), 1e-6);
            // Each delay is compared with a central difference of the phase over f ± 0.01 Hz,
            // whose span 0.02 Hz is 2π·0.02 in rad/s; the earlier phase minus the later one is
            // positive because the phase falls.
            foreach (double f in new[] { 10, 1000, 5000 })
                Assert.Equal((block.Phase(f - 0.01) - block.Phase(f + 0.01)) / (2 * Math.PI * 0.02), block.GroupDelay(f), 1e-9);
        }

        [Fact]
        public void CapacitancesOfTheSCBlocks()
        {
            double wt = 2 * Math.PI * 1000 / 20000;
            // A first-order stage gives two ratios, both ωT, and a total of (1 + 2ωT)/ωT ≈ 5.183
            // unit capacitors of 500 fF, about 2.59 pF, checked to 1e-24 F.
            SC1stOrder first = new SC1stOrder(new FilterStage(0, 1000, 1000, 1000, 1, 1, FilterType.LowPass1), 20000, "500f");
            Assert.Equal(Round(new[] { wt, wt }), Round(first.Cap));
            Assert.Equal((1 + 2 * wt) / wt * 500e-15, first.CapTotal, 1e-24);

            FilterStage lowPass = new FilterStage(0, 1000, 1000, 1000, 2, 1, FilterType.LowPass);
            // With Q = 2 the damping term shows up as 1/Q = 0.5 alone in the fourth ratio of the
            // high-Q form and as ωT/Q ≈ 0.157 in the sixth ratio of the low-Q form.
            double[] highQ = { wt, wt, 0, 1 / 2.0, wt, 0 };
            double[] lowQ = { wt, wt, 0, 0, wt, wt / 2 };
            Assert.Equal(Round(highQ), Round(new SCBiquad(lowPass, 20000, QualityType.HighQ, "500f").Cap));
            Assert.Equal(Round(lowQ), Round(new SCBiquad(lowPass, 20000, QualityType.LowQ, "500f").Cap));

            // high Q: each sum is divided by the least capacitor in it (an all pass has C2 = -1, which is not in the second sum)
            SCBiquad allPass = new SCBiquad(new FilterStage(0, 1000, 1000, 1000, 0.5, 1, FilterType.AllPass), 20000, QualityType.HighQ, "500f");
            // With ωT ≈ 0.31416 the sums are (2 + ωT)/ωT ≈ 7.366 and (3 + 3ωT)/ωT ≈ 12.549,
            // together about 19.91 unit capacitors or 9.96 pF.
            Assert.Equal(((2 + wt) / wt + (3 + 3 * wt) / wt) * 500e-15, allPass.CapTotal, 1e-24);
        }

        /// <summary>
        /// Rounding to 12 decimals keeps floating-point noise in the computed ratios from failing
        /// an exact array comparison.
        /// </summary>
        static double[] Round(double[] values)
        {
            return values.Select(v => Math.Round(v, 12)).ToArray();
        }

        [Fact]
        public void RealizationTakesTheBiquadWithLessCapacitance()
        {
            // The sampling frequency is set in the initializer, before the stages are handed over,
            // and matches the 20000 used for the comparison biquads below.
            using (frmSCDesign scDesign = new frmSCDesign { PreferredSamplingFrequency = 20000 })
            {
                scDesign.StageList = new Collection<FilterStage>
                {
                    new FilterStage(0, 1000, 1000, 1000, 0.5, 1, FilterType.LowPass),
                    new FilterStage(0, 1000, 1000, 1000, 5, 1, FilterType.LowPass),
                    new FilterStage(0, 1000, 1000, 1000, double.NaN, 1, FilterType.LowPass1),
                };

                SCBlock[] blocks = scDesign.GetStages().ToArray();
                // Q = 0.5 ends up in the low-Q form and Q = 5 in the high-Q form, while the
                // first-order stage becomes an SC1stOrder.
                Assert.Equal(QualityType.LowQ, ((SCBiquad)blocks[0]).QType);
                Assert.Equal(QualityType.HighQ, ((SCBiquad)blocks[1]).QType);
                Assert.IsType<SC1stOrder>(blocks[2]);
                // Each chosen biquad is rebuilt from itself in the other form, which must need
                // more total capacitance.
                foreach (SCBiquad block in blocks.Take(2))
                    Assert.True(block.CapTotal < new SCBiquad(block, 20000, block.QType == QualityType.LowQ ? QualityType.HighQ : QualityType.LowQ, "500f").CapTotal);
            }
        }

        [Fact]
        public void SCBlocksRefuseWhatTheyCannotRealize()
        {
            FilterStage lowPass = new FilterStage(0, 1000, 1000, 1000, 2, 1, FilterType.LowPass);
            FilterStage lowPass1 = new FilterStage(0, 1000, 1000, 1000, 1, 1, FilterType.LowPass1);

            // Assert.Throws demands the exact type Exception, and each message names the block and
            // the reason: wrong order for either block, a failed first-order creation when the
            // second argument is 0, no capacitances at Fs = 0, and SC2ndOrder given a high pass.
            Assert.Equal("1st Order Creation Error: Order must be 1!", Assert.Throws<Exception>(() => new SC1stOrder(lowPass, 20000, "500f")).Message);
            Assert.Equal("1st Order Creation Error: Filter creation was unsuccessful!", Assert.Throws<Exception>(() => new SC1stOrder(new FilterStage(0, 0, 1000, 1000, 1, 1, FilterType.LowPass1), 20000, "500f")).Message);
            Assert.Equal("Biquad Creation Error: Order must be 2!", Assert.Throws<Exception>(() => new SCBiquad(lowPass1, 20000, QualityType.HighQ, "500f")).Message);
            Assert.Equal("Biquad Creation Error: Capacitance values could not be calculated!", Assert.Throws<Exception>(() => new SCBiquad(lowPass, 0, QualityType.LowQ, "500f")).Message);
            Assert.Equal("LowPass Creation Error: No LowPass type selected!", Assert.Throws<Exception>(() => new SC2ndOrder(new FilterStage(0, 1000, 1000, 1000, 2, 1, FilterType.HighPass), 20000, "500f", 1)).Message);
        }

        [Theory]
        [InlineData("47", 47)]
        [InlineData("1k", 1e3)]
        [InlineData("2.2M", 2.2e6)]
        [InlineData("3m", 3e-3)]
        [InlineData("4µ", 4e-6)]
        [InlineData("500f", 5e-13)]
        public void StringToValueReadsTheUnitLetter(string text, double value)
        {
            // The tolerance is 1e-12 of the value, so even 5e-13 is checked; lower-case m is milli
            // and upper-case M mega.
            Assert.Equal(value, UnitConvert.StringToValue(text), value * 1e-12);
        }

        [Theory]
        [InlineData(20000, "20k")]
        [InlineData(-1500, "-1.5k")]
        [InlineData(0.0022, "2.2m")]
        [InlineData(4.7e-9, "4.7n")]
        [InlineData(0, "0")]
        [InlineData(double.NaN, "NaN")]
        public void ValueToStringWritesTheUnitLetter(double value, string text)
        {
            // The value is scaled into the prefix range and written with up to three decimals:
            // -1500 becomes -1.5 with k, 0.0022 becomes 2.2 with m, while 0 and NaN get no letter.
            Assert.Equal(text, UnitConvert.ValueToString(value, "##0.###"));
        }
    }
}
