/*
 * Defines two enum-like classes, one keyed by int and one by Guid. The tests check value listing,
 * lookup by id, conversion from an id, naming, XML serialization by id and detection through
 * reflection.
 */
using System.Xml.Serialization;
using ValleVex.Utils;

namespace ValleVex.Tests.Utils
{
    public class Shade : SuperEnumIntBase<Shade>
    {
        public static readonly Shade Light = new Shade(1, "Light");
        /// <summary>
        /// A non-readonly field holding an instance of a private subclass; the test expects it to
        /// be listed like Light and returned by GetById(2).
        /// </summary>
        public static Shade Dark = new DarkShade();
        /// <summary>
        /// An int static field whose value is 5; IsDefined(5) being false shows it does not count
        /// as a value.
        /// </summary>
        public static readonly int NotAValue = 5;

        protected Shade(int id, string name) : base(id, name)
        {
        }

        private class DarkShade : Shade
        {
            public DarkShade() : base(2, "Dark")
            {
            }
        }
    }

    public class Format : SuperEnumGuidBase<Format>
    {
        public static readonly Format Csv = new Format(new Guid("11111111-1111-1111-1111-111111111111"), "CSV");

        private Format(Guid id, string name) : base(id, name)
        {
        }
    }

    public class SuperEnumTests
    {
        [Fact]
        public void Lists_and_finds_values_by_id()
        {
            // Values are listed in declaration order.
            Assert.Equal(new[] { Shade.Light, Shade.Dark }, Shade.GetValues());
            Assert.Same(Shade.Dark, Shade.GetById(2));
            // The Guid converts through the generic base type, and the downcast gives back the
            // same Csv instance.
            Assert.Same(Format.Csv, (Format)(SuperEnumGenericBase<Format, Guid>)new Guid("11111111-1111-1111-1111-111111111111"));
            Assert.Equal("Dark", Shade.Dark.ToString());
        }

        [Fact]
        public void Unknown_id_is_not_defined_and_throws()
        {
            Assert.True(Shade.IsDefined(1));
            Assert.False(Shade.IsDefined(5));
            Assert.Throws<ArgumentException>(() => Shade.GetById(5));
        }

        [Fact]
        public void Serializer_writes_the_id_and_reads_back_the_same_value()
        {
            var serializer = new XmlSerializer(typeof(SuperEnumSerializer<Shade, int>));
            var writer = new StringWriter();
            // The value is wrapped in SuperEnumSerializer, which writes only its id.
            serializer.Serialize(writer, new SuperEnumSerializer<Shade, int>(Shade.Dark));

            var read = (SuperEnumSerializer<Shade, int>)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Contains("<Id>2</Id>", writer.ToString());
            // Reading the id back resolves to the existing instance, not a copy.
            Assert.Same(Shade.Dark, read.Value);
        }

        [Theory]
        [InlineData(typeof(Shade), true)]
        [InlineData(typeof(string), false)]
        public void Reflection_recognises_super_enums(Type type, bool isSuperEnum)
        {
            Assert.Equal(isSuperEnum, type.IsSuperEnum());
        }
    }
}
