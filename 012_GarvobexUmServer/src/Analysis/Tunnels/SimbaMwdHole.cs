namespace Garvobex.Um.Server.Analysis.Tunnels
{
    using System.Collections.Generic;
    /// <summary>
    /// Samples are given only when the hole is built and are exposed for reading alone.
    /// </summary>
    public class SimbaMwdHole: MwdHole
    {
        /// <summary>
        /// ORM constructor.
        /// </summary>
        protected SimbaMwdHole()
        {
        }

        public SimbaMwdHole(
            ReferenceSystemCoordinate startPoint,
            ReferenceSystemCoordinate endPoint,
            RotationMatrix rotationMatrix,
            TranslationVector translationVector,
            IList<SimbaMwdSample> samples)
            : base(startPoint, endPoint, rotationMatrix,translationVector) => Samples = samples;

        /// <summary>
        /// Set by Entity Framework. Can only be used for reading. The internal marker is needed since EF is unable to read backing fields
        /// on collections if not internal.
        /// </summary>
        protected internal virtual IList<SimbaMwdSample> Samples { get; private set; }
    }
}
