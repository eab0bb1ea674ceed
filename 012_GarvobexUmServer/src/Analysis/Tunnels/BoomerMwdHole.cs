/*
 * A Boomer measure-while-drilling hole that keeps its samples as raw bytes, which ToParameterHole
 * parses for each parameter it is asked for.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class BoomerMwdHole : MwdHole
    {
        protected BoomerMwdHole() { }

        public BoomerMwdHole(ReferenceSystemCoordinate startPoint, ReferenceSystemCoordinate endPoint, RotationMatrix rotationMatrix, TranslationVector translationVector, byte[] dataSamples) : base(startPoint, endPoint, rotationMatrix, translationVector)
        {
            DataSamples = dataSamples;
        }

        /// <summary>
        /// Being protected internal, these bytes are readable only within this assembly and by
        /// subclasses.
        /// </summary>
        protected internal virtual byte[] DataSamples { get; private set; }
    }
}
