/*
 * Holds a closest-approach result between two lines: the distance, the nearest point on each line,
 * and the parameters ScInAlgoritm and TcInAlgoritm that locate those points.
 */
using ValleVex.AcMath.Calculators;

namespace ValleVex.AcMath.Calculators3D
{
    public struct RayRayDistance:IDistanceResult
    {
        public double Distance { get; set; }
        public AcPoint AtThisPoint { get; set; }        
        public AcPoint AtThisPointOnRay1 { get; set; }
        public AcPoint AtThisPointOnRay2 { get; set; }
        public double ScInAlgoritm { get; set; }
        public double TcInAlgoritm { get; set; }
    }
}
