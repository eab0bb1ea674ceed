using System.Xml.Serialization;

namespace ValleVex.Utils
{
    /// <summary>
    /// SuperEnum wrapper class for serializing SuperEnums
    /// </summary>
    /// <typeparam name="T">SuperEnum Type</typeparam>
    /// <typeparam name="TId">Id (Index) Type</typeparam>
    public class SuperEnumSerializer<T, TId> where T : SuperEnumGenericBase<T, TId>
    {
        /// <summary>
        /// Gets or sets value
        /// </summary>
        [XmlIgnore]
        public T Value
        {
            // Only Id is serialized, since Value is XmlIgnore; the getter rebuilds the value
            // through the base type's conversion from TId on every read.
            get { return (T)(SuperEnumGenericBase<T, TId>)Id; }
            // Requires a non-null value, because its Id is read directly.
            set { Id = value.Id; }
        }

        /// <summary>
        /// Gets or sets the index of the SuperEnum
        /// </summary>
        public TId Id { get; set; }

        /// <summary>
        /// Checks if passed SuperEnumSerializer is equal
        /// </summary>
        /// <param name="obj">SuperEnumSerializer to compare with</param>
        public override bool Equals(object obj)
        {
            return Equals((SuperEnumSerializer<T, TId>) obj);
        }

        /// <summary>
        /// Checks if passed SuperEnumSerializer is equal
        /// </summary>
        /// <param name="other">SuperEnumSerializer to compare with</param>
        public bool Equals(SuperEnumSerializer<T, TId> other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equality rests on Id alone; the static Equals also handles a null Id on either side.
            return Equals(other.Id, Id);
        }

        /// <summary>
        /// Gets hash code
        /// </summary>
        public override int GetHashCode()
        {
            // Matches Equals by hashing Id alone.
            return Id.GetHashCode();
        }

        /// <summary>
        /// Initializes a new instance class
        /// </summary>
        public SuperEnumSerializer()
        { }

        /// <summary>
        /// Initializes a new instance class
        /// </summary>
        /// <param name="superEnum">SuperEnum for auto converting</param>
        public SuperEnumSerializer(T superEnum)
        {
            Value = superEnum;
        }
    }
}
