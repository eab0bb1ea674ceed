/*
 * Describes a 3D axis frame as a forward axis, a vertical axis and a handedness. A new instance is
 * right-handed, with forward (0,1,0) and vertical (0,0,1). The setters do no checks; MatrixFactory
 * validates the axes when it builds a matrix. The two static properties return a new instance on
 * every read, so a caller can change the result without affecting later reads.
 */
using System;
using ValleVex.AcMath;

namespace Garvobex.Um.Core.CoordinateSystem
{
    [Serializable]
    public class CoordinateSystem
    {
        #region Constants

        private const CoordinateSystemOrientation DefaultOrientation = CoordinateSystemOrientation.Right;

        #endregion

        #region Private fields

        private readonly AcPoint _defaultForwardAxis = new AcPoint(0.0, 1.0, 0.0);
        private readonly AcPoint _defaultVerticalAxis = new AcPoint(0.0, 0.0, 1.0);

        #endregion

        #region Constructors

        public CoordinateSystem()
        {
            ForwardAxis = _defaultForwardAxis;
            VerticalAxis = _defaultVerticalAxis;
            Orientation = DefaultOrientation;
        }

        #endregion

        #region Public properties

        public virtual AcPoint ForwardAxis { get; set; }
        public virtual AcPoint VerticalAxis { get; set; }
        public virtual CoordinateSystemOrientation Orientation { get; set; }

        #endregion

        #region Static properties

        public static CoordinateSystem IredesTunnelReferenceCoordinateSystem => new CoordinateSystem();

        /// <summary>
        /// Swaps the default axes, with forward (0,0,1) and vertical (0,1,0), and makes the frame
        /// left-handed.
        /// </summary>
        public static CoordinateSystem UmReferenceCoordinateSystem => new CoordinateSystem
        {
            ForwardAxis = new AcPoint(0.0, 0.0, 1.0),
            VerticalAxis = new AcPoint(0.0, 1.0, 0.0),
            Orientation = CoordinateSystemOrientation.Left,
        };

        #endregion
    }

    public enum CoordinateSystemOrientation
    {
        Left,
        Right
    }
}
