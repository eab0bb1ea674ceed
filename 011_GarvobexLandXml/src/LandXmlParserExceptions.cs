/*
 * Exception types thrown while parsing LandXML geometry. All of them derive from
 * LandXmlParseException, whose protected constructors mean only the specific subclasses are
 * created, so catching the base type covers every one. The unsupported-type exceptions keep the
 * offending text both as the message and as a property, and that text can be null when the source
 * attribute was missing.
 */
using System;

namespace Garvobex.LandXml
{
    public class LandXmlParseException : Exception
    {
        protected LandXmlParseException() { }
        protected LandXmlParseException(string message) : base(message) { }
    }

    public class LandXmlParseMissingZCoordinateException : LandXmlParseException
    {
        public LandXmlParseMissingZCoordinateException()
        { }
    }

    public class LandXmlParseWrongCurveTypeException : LandXmlParseException
    {
        public LandXmlParseWrongCurveTypeException()
        { }
    }

    public class LandXmlParseWrongClockwiseTypeException : LandXmlParseException
    {
        public LandXmlParseWrongClockwiseTypeException()
        { }
    }

    public class LandXmlParseInvalidPointException : LandXmlParseException
    {
        public LandXmlParseInvalidPointException()
        { }
    }

    public class LandXmlParseUnsupportedSpiralTypeException : LandXmlParseException
    {
        public string SpiralType { get; }

        /// <summary>
        /// The spiType value is passed through unchanged, so a missing attribute arrives here as
        /// null.
        /// </summary>
        public LandXmlParseUnsupportedSpiralTypeException(string spiralType) : base(spiralType)
        {
            SpiralType = spiralType;
        }
    }

    public class LandXmlParseUnsupportedLineTypeException : LandXmlParseException
    {
        public string LineType { get; }

        public LandXmlParseUnsupportedLineTypeException(string lineType) : base(lineType)
        {
            LineType = lineType;
        }
    }

    public class LandXmlParseUnsupportedProfAlignTypeException : LandXmlParseException
    {
        public string ProfAlignType { get; }

        public LandXmlParseUnsupportedProfAlignTypeException(string profAlignType) : base(profAlignType)
        {
            ProfAlignType = profAlignType;
        }
    }
}
