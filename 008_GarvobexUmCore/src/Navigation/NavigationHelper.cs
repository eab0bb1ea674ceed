/*
 * Moves points between a reference frame and a geo frame using NavigationData. It also builds
 * NavigationData from two sources: bracketed Transform lines in log text and IR:Col nodes in
 * Iredes XML. Forward transforms compute R·p + t with the matrix entries copied into locals. The
 * inverse subtracts the translation and applies the transpose. Log parsing negates the y output of
 * each matrix and translation before returning them.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ValleVex.AcMath;
using ValleVex.Logic;

namespace Garvobex.Um.Core.Navigation
{
    public static class NavigationHelper
    {
        public static AcPoint TransformFromReferenceToGeoSystem(AcPoint pointInReferenceSystem,
            NavigationData navigationData)
        {
            // Manually inlined matrix multiplication for performance reasons.
            var m00 = navigationData.RotationMatrix[0, 0];
            var m01 = navigationData.RotationMatrix[0, 1];
            var m02 = navigationData.RotationMatrix[0, 2];
            var m10 = navigationData.RotationMatrix[1, 0];
            var m11 = navigationData.RotationMatrix[1, 1];
            var m12 = navigationData.RotationMatrix[1, 2];
            var m20 = navigationData.RotationMatrix[2, 0];
            var m21 = navigationData.RotationMatrix[2, 1];
            var m22 = navigationData.RotationMatrix[2, 2];

            // Each row of R is dotted with p, then t is added. For R the identity and t = (1, 2,
            // 3), the point (4, 5, 6) maps to (5, 7, 9).
            var x = m00 * pointInReferenceSystem.X + m01 * pointInReferenceSystem.Y + m02 * pointInReferenceSystem.Z;
            var y = m10 * pointInReferenceSystem.X + m11 * pointInReferenceSystem.Y + m12 * pointInReferenceSystem.Z;
            var z = m20 * pointInReferenceSystem.X + m21 * pointInReferenceSystem.Y + m22 * pointInReferenceSystem.Z;
            return new AcPoint(x + navigationData.TranslationVector.X, y + navigationData.TranslationVector.Y, z + navigationData.TranslationVector.Z);
        }

        /// <summary>
        /// Because this is an iterator, nothing runs until the result is enumerated. The matrix is
        /// read at that time, so changes to navigationData or points made before enumeration are
        /// seen, and each enumeration transforms the list again.
        /// </summary>
        public static IEnumerable<AcPoint> TransformFromReferenceToGeoSystem(List<AcPoint> points,
            NavigationData navigationData)
        {
            // Manually inlined matrix multiplication for performance reasons.
            var m00 = navigationData.RotationMatrix[0, 0];
            var m01 = navigationData.RotationMatrix[0, 1];
            var m02 = navigationData.RotationMatrix[0, 2];
            var m10 = navigationData.RotationMatrix[1, 0];
            var m11 = navigationData.RotationMatrix[1, 1];
            var m12 = navigationData.RotationMatrix[1, 2];
            var m20 = navigationData.RotationMatrix[2, 0];
            var m21 = navigationData.RotationMatrix[2, 1];
            var m22 = navigationData.RotationMatrix[2, 2];
            foreach (var p in points)
            {
                var x = m00 * p.X + m01 * p.Y + m02 * p.Z;
                var y = m10 * p.X + m11 * p.Y + m12 * p.Z;
                var z = m20 * p.X + m21 * p.Y + m22 * p.Z;
                yield return new AcPoint(x + navigationData.TranslationVector.X, y + navigationData.TranslationVector.Y, z + navigationData.TranslationVector.Z);
            }
        }

        public static AcPoint TransformFromGeoToReferenceSystem(AcPoint pointInGeoSystem, NavigationData navigationData)
        {
            // Undoes the forward transform by subtracting t and multiplying by the transpose of R.
            // The transpose equals the inverse only when R is orthonormal, which is a precondition
            // for a round trip.
            var xyz = pointInGeoSystem - navigationData.TranslationVector;
            return navigationData.RotationMatrix.GetTranspose() * xyz;
        }

        public static DateTime ParseDateTime(string dateTime)
        {
            return Parser.DateTime(dateTime);
        }

        public static List<NavigationData> ParseNavigationData(string extraInfo)
        {
            // Only lines that start with Transform, in any letter case, are used; all other lines
            // are skipped.
            var lines = extraInfo.SeparateSingleLine('\n');

            var navigationDatas = new List<NavigationData>();

            foreach (var line in lines)
            {
                if (line.StartsWith("Transform", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The text between the first '[' and the first ']' is split on tabs and
                    // spaces. It must hold exactly 12 values: nine matrix entries, then three
                    // translation components.
                    var startOfMatrix = line.IndexOf('[');
                    var lengthOfMatrix = line.IndexOf(']') - (startOfMatrix + 1);
                    var matrix = line.Substring(startOfMatrix + 1, lengthOfMatrix).SeparateSingleLine('\t', ' ');
                    if (matrix.Length != 12)
                    {
                        // The reported number is 1-based and counts only the Transform lines
                        // accepted so far.
                        throw new InvalidMatrixException($"Matrix no. {navigationDatas.Count + 1} in the log file is invalid.");
                    }

                    // The first nine values are read column by column: values 0, 1 and 2 fill
                    // column 0, values 3, 4 and 5 fill column 1, and values 6, 7 and 8 fill column
                    // 2.
                    var navData = new NavigationData
                    {
                        RotationMatrix = new AcMatrix(3, 3)
                        {
                            [0, 0] = Parser.Double(matrix[0]),
                            [0, 1] = Parser.Double(matrix[3]),
                            [0, 2] = Parser.Double(matrix[6]),
                            [1, 0] = Parser.Double(matrix[1]),
                            [1, 1] = Parser.Double(matrix[4]),
                            [1, 2] = Parser.Double(matrix[7]),
                            [2, 0] = Parser.Double(matrix[2]),
                            [2, 1] = Parser.Double(matrix[5]),
                            [2, 2] = Parser.Double(matrix[8])
                        }
                    };
                    // Negating row 1 negates the y output of every transformed point, matching the
                    // Y negation of the translation below. For the values 1 0 0 0 1 0 0 0 1 5 6 7,
                    // the result is R = diag(1, -1, 1) and t = (5, -6, 7).
                    navData.RotationMatrix = navData.RotationMatrix.NegateRow(1);

                    var translation = new AcPoint
                    {
                        X = Parser.Double(matrix[9]),
                        Y = -1 * Parser.Double(matrix[10]), // InComest have inversed Y axis
                        Z = Parser.Double(matrix[11])
                    };
                    navData.TranslationVector = translation;
                    navigationDatas.Add(navData);
                }
            }

            // An empty list is never returned: a log without any Transform line throws.
            if (navigationDatas.Count == 0)
            {
                throw new InvalidMatrixException("The log file does not contain a transformation matrix.");
            }

            return navigationDatas;
        }

        /// <summary>
        /// Iredes has an implicit coordinate system. Furthermore, the rotation matrix is transposed.
        /// </summary>
        public static NavigationData ParseIredesNavigationData(XmlNode transformNode, XmlNamespaceManager xmlNamespaceManager)
        {
            // Each IR:Col supplies x, y and z. The first three columns fill rotation columns 0 to
            // 2 and the fourth gives the translation. Further columns are ignored, and with fewer
            // than four the translation stays as new AcPoint() built it.
            var index = 0;
            var matrix = new AcMatrix(3, 3);
            var translationVector = new AcPoint();
            foreach (XmlNode col in transformNode.SelectNodes("IR:Col", xmlNamespaceManager))
            {
                if (index <= 2)
                {
                    matrix[0, index] = Parser.Double(col.SelectSingleNode("IR:x", xmlNamespaceManager).InnerText);
                    matrix[1, index] = Parser.Double(col.SelectSingleNode("IR:y", xmlNamespaceManager).InnerText);
                    matrix[2, index] = Parser.Double(col.SelectSingleNode("IR:z", xmlNamespaceManager).InnerText);
                }
                else if (index == 3)
                {
                    translationVector.X = Parser.Double(col.SelectSingleNode("IR:x", xmlNamespaceManager).InnerText);
                    translationVector.Y = Parser.Double(col.SelectSingleNode("IR:y", xmlNamespaceManager).InnerText);
                    translationVector.Z = Parser.Double(col.SelectSingleNode("IR:z", xmlNamespaceManager).InnerText);
                }

                index++;
            }

            // Swapping columns 1 and 2 makes the input y component use the third given column and
            // the input z component use the second.
            var rotationMatrix = matrix.SwitchColumns(1, 2);
            return new NavigationData
            {
                RotationMatrix = rotationMatrix,
                TranslationVector = translationVector
            };
        }
    }

    /// <summary>
    /// Thrown by ParseNavigationData when a Transform line does not hold 12 values or the log has
    /// no Transform line.
    /// </summary>
    public class InvalidMatrixException : Exception
    {
        public InvalidMatrixException(string message) : base(message)
        {
        }
    }
}
