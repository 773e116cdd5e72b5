namespace SCFilterDesigner
{
    /// <summary>
    /// Represents a ladder-structured filter with switch-capacitor-realization.
    /// </summary>
    public class SCLadder : SCBlock
    {
        /// <summary>
        /// Protected, so only this class and derived classes can assign it; until then it holds the
        /// QualityType default.
        /// </summary>
        protected QualityType qtype;

        /// <summary>
        /// Tag of the persistence format of SwitchCapacitors.
        /// </summary>
        public const string XmlTag ="scladder";

        /// <summary>
        /// Creates a new instance of <see cref="SCLadder"/>.
        /// </summary>
        public SCLadder()
        {
        }
    }
}
