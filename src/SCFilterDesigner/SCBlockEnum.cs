namespace SCFilterDesigner
{
    /// <summary>
    /// Represents the coefficient type of the filter.
    /// </summary>
    public enum FilterCoeffType
    {
        /// <summary>
        /// Zero member, so an unset FilterCoeffType field or default(FilterCoeffType) reads as
        /// None.
        /// </summary>
        None=0,

        /// <summary>
        /// Designed to provide maximum linear phase for the given filter order, which results in a low roll-off rate.
        /// </summary>
        Bessel,

        /// <summary>
        /// Designed to preserve as possible tthe magnitude in the pass-band and provide a moderate roll-off rate.
        /// </summary>
        Butterworth,

        /// <summary>
        /// Designed to provide maximum roll-off rate with an arbitrary ripple in the pass-band.
        /// </summary>
        ChebychevI,

        /// <summary>
        /// Designed to provide maximum roll-off rate with an arbitrary amount of ripple in the stop-band.
        /// </summary>
        ChebychevII,

        /// <summary>
        /// Designed to provide the maximum roll-off rate with arbitrary ripple in both pass- and stop-band.
        /// </summary>
        Elliptic,

        /// <summary>
        /// Designed to provide an antisymmetric paired-pole and paired-zero pattern with a step response in 
        /// the shape of a critically damped exponential.
        /// </summary>
        CriticalDampening
    }

    /// <summary>
    /// Represents the approximation method of the filter.
    /// </summary>
    public enum ApproxMethod
    {
        /// <summary>
        /// Explicit values fix each method's integer, so reordering members does not change what a
        /// stored or cast number maps to.
        /// </summary>
        Bilinear = 0,
        EulerExact = 1,
        EulerDelay = 2
    }


    /// <summary>
    /// Represents the type of the filter.
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// No explicit values: numbering starts at 0 with Amplifier and follows declaration order,
        /// so inserting a member shifts the integers of all later ones.
        /// </summary>
        Amplifier,

        Integrator,

        Differenciator,

        LowPass1,

        HighPass1,

        AllPass1,

        LowPass,

        HighPass,

        BandPass,

        Notch,

        AllPass,

        LowPassNotch,

        HighPassNotch,

        ComplexZero,

        LowPassBandPass,

        HighPassBandPass
    }
}
