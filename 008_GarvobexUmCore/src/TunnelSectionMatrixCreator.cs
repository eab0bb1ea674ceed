/*
 * Builds a 4x4 transform from a section's local reference frame to global coordinates. It composes
 * an axis switch, a camber rotation about X, a steepness rotation about Y, a heading rotation
 * about Z and a translation to the section point. Heading and steepness come from the segment
 * towards the next section, or from the segment from the previous section at the last index. The
 * result is copied into a plain array with the translation vector in the fourth column.
 */
using System;
using System.Collections.Generic;
using ValleVex.AcMath;

namespace Garvobex.Um.Core
{
	public class TunnelSectionMatrixCreator
	{
		public static double[,] CreateTunnelSectionMatrix(int sectionIndex, List<Section> sections)
		{
			AcPoint directionVector;
			// At least two sections are needed: with a single section, index 0 falls to the else
			// branch and reads index -1, which throws ArgumentOutOfRangeException.
			if (sectionIndex < sections.Count - 1) 
			{
				directionVector = sections[sectionIndex + 1].Coordinate - sections[sectionIndex].Coordinate;
			} 
			else
			{
				directionVector = sections[sectionIndex].Coordinate - sections[sectionIndex - 1].Coordinate;
			}
			SectionDirectionResult result = GetSectionDirection(directionVector);
			// Camber is converted from degrees here, while heading and steepness are already in
			// radians.
			AcMatrix transformationMatrix = CreateTransformationMatrixFromReferenceToGeoSystem(sections[sectionIndex].Coordinate, sections[sectionIndex].Camber.ToRadians(), result.DirectionInRadians, result.SteepnessInRadians);
			return new double [,] {
				{transformationMatrix.M11, transformationMatrix.M12, transformationMatrix.M13, transformationMatrix.TranslationVector.X},
				{transformationMatrix.M21, transformationMatrix.M22, transformationMatrix.M23, transformationMatrix.TranslationVector.Y},
				{transformationMatrix.M31, transformationMatrix.M32, transformationMatrix.M33, transformationMatrix.TranslationVector.Z},
				{0, 0, 0, 0}
			};
		}
		
		private static SectionDirectionResult GetSectionDirection(AcPoint directionVector)
		{
			return new SectionDirectionResult()
			{
				DirectionInRadians = directionVector.GetAngleInXYplane(),
				SteepnessInRadians = -Math.Asin(directionVector.Z / directionVector.Length)
			};
		}

		private class SectionDirectionResult
		{
			public double SteepnessInRadians { get; set; }
			public double DirectionInRadians { get; set; }
		}
		
		//
		// Moves reference system from origin in section reference coordinates to global coordinate system
		//
		private static AcMatrix CreateTransformationMatrixFromReferenceToGeoSystem(AcPoint translation, double camberInRadians, double directionInRadians, double steepnessInRadians)
		{
			// Matrix multiplication does not commute, so reordering these factors changes the
			// frame in which each rotation is applied.
			return AcMatrix.Create4x4TranslationMatrix(translation) *
			       AcMatrix.Create4x4RotationMatrixForZAxis(directionInRadians) *
			       AcMatrix.Create4x4RotationMatrixForYAxis(steepnessInRadians) *
			       AcMatrix.Create4x4RotationMatrixForXAxis(-camberInRadians) *
			       Create4x4AxisSwitchFromReferenceToGeoSystem();
		}

		/// <summary>
		/// Switch from y = 0 equal centerline, z = 0 equal floor, to x = 0 equal centerline, z = 0 equal floor.
		/// <code>
		///  0 0 1 0
		///  1 0 0 0
		///  0 1 0 0
		///  0 0 0 1
		/// </code>
		/// </summary>
		private static AcMatrix Create4x4AxisSwitchFromReferenceToGeoSystem()
		{
			return new AcMatrix(new double[,]
			{
				{0, 0, 1, 0}, 
				{1, 0, 0, 0}, 
				{0, 1, 0, 0}, 
				{0, 0, 0, 1}
			});
		}
	}
}
