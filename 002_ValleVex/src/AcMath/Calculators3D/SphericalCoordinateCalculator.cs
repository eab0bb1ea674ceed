/*
 * Converts between unit direction vectors and two angles in radians: phi, measured about Z from
 * +X, and theta, measured down from +Z.
 */
using System;

namespace ValleVex.AcMath.Calculators3D
{
    public class SphericalCoordinateCalculator
    {
        public static AcPoint ConvertSphericalCoordinatesToCartesianCoordinate(double phiRad,double thetaRad)
        {
            // The radius is fixed at 1, so only unit vectors come out.
            var x =Math.Cos(phiRad) *Math.Sin(thetaRad);
            var y =Math.Sin(phiRad) *Math.Sin(thetaRad);
            var z =Math.Cos(thetaRad);
            return new AcPoint(x,y,z);
        }

        public static CartesianToSphericalResult ConvertCartesianCoordinatesToSphericalCoordinates(AcPoint point)
        {
            var r = point.Length;
            var phi =  Math.Atan2(point.Y, point.X);
            // Atan2 returns values from −π to π; adding 2π maps phi into the range 0 to 2π, so
            // −π/2 becomes 3π/2.
            if(phi < 0)
            {
                phi = phi + Math.PI * 2;
            }
            // A zero-length point makes Z/r NaN, and so theta is NaN too.
            var theta = Math.Acos(point.Z / r);
            return new CartesianToSphericalResult(phi, theta);
        }

        public class CartesianToSphericalResult
        {
            public CartesianToSphericalResult(double phiRad, double thetaRad)
            {
                PhiRad = phiRad;
                ThetaRad = thetaRad;
            }

            public double PhiRad { get; }
            public double ThetaRad { get; }
        }
    }
}
