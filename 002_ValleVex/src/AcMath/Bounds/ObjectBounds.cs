/*
 * Tracks an axis-aligned box as two nullable corner points that widen axis by axis as points or
 * other boxes are added. IncreaseBounds seeds both corners from the first point, then raises each
 * max coordinate and lowers each min coordinate on its own, so one corner can mix coordinates from
 * different inputs. Until a corner is set, its getter returns a fresh parameterless AcPoint, and
 * setting one corner also seeds the other if that one is still null.
 */
namespace ValleVex.AcMath.Bounds
{
    public class ObjectBounds
    {
        private AcPoint? _minValue;
        private AcPoint? _maxValue;
        public AcPoint MinBounds
        {
            get => _minValue ?? new AcPoint();
            // Seeding an unset max here means MaxBounds reads back this value instead of a fresh
            // default; the max setter mirrors this for the min.
            set
            {
                _minValue = value;
                _maxValue ??= value;
            }
        }

        public AcPoint MaxBounds
        {
            get => _maxValue ?? new AcPoint();
            set
            {
                _maxValue = value;
                _minValue ??= value;
            }
        }

        public ObjectBounds()
        {
            _maxValue = null;
            _minValue = null;
        }
        /// <summary>
        /// Both corners start equal to the given point.
        /// </summary>
        public ObjectBounds(AcPoint acPoint) : this()
        {
            IncreaseBounds(acPoint);
        }

        public AcPoint Size => MaxBounds - MinBounds;
        public AcPoint CenterPoint => (MaxBounds + MinBounds) / 2;

        /// <summary>
        /// An empty other box still contributes two fresh default points through its getters.
        /// </summary>
        public void IncreaseBounds(ObjectBounds newBounds)
        {
            IncreaseBounds(newBounds.MinBounds);
            IncreaseBounds(newBounds.MaxBounds);
        }

        public void IncreaseBounds(AcPoint newBound)
        {
            // InitBounds must run first, or an empty box would compare against default points.
            // Example: adding (1,5,0) and then (3,2,-1) gives min (1,2,-1) and max (3,5,0).
            InitBounds(newBound);
            IncreaseLargerBounds(newBound);
            DecreaseSmallerBounds(newBound);
        }
        
        private void InitBounds(AcPoint newBound)
        {
            if (_minValue == null)
                MinBounds = newBound;
            if (_maxValue == null)
                MaxBounds = newBound;
        }

        private void IncreaseLargerBounds(AcPoint newBound)
        {
            if (NewXIsLarger(newBound))
                MaxBounds = MaxBounds.SetX(newBound.X);

            if (NewYIsLarger(newBound))
                MaxBounds = MaxBounds.SetY(newBound.Y);

            if (NewZIsLarger(newBound))
                MaxBounds = MaxBounds.SetZ(newBound.Z);
        }

        private void DecreaseSmallerBounds(AcPoint newBound)
        {
            if (NewXIsSmaller(newBound))
                MinBounds = MinBounds.SetX(newBound.X);

            if (NewYIsSmaller(newBound))
                MinBounds = MinBounds.SetY(newBound.Y);

            if (NewZIsSmaller(newBound))
                MinBounds = MinBounds.SetZ(newBound.Z);
        }

        private bool NewZIsSmaller(AcPoint newBound)
        {
            return newBound.Z < MinBounds.Z;
        }

        private bool NewYIsSmaller(AcPoint newBound)
        {
            return newBound.Y < MinBounds.Y;
        }

        private bool NewXIsSmaller(AcPoint newBound)
        {
            return newBound.X < MinBounds.X;
        }

        private bool NewXIsLarger(AcPoint newBound)
        {
            return newBound.X > MaxBounds.X;
        }
        private bool NewYIsLarger(AcPoint newBound)
        {
            return newBound.Y > MaxBounds.Y;
        }
        private bool NewZIsLarger(AcPoint newBound)
        {
            return newBound.Z > MaxBounds.Z;
        }
    }
}
