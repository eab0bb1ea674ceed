/*
 * Wraps an optional XML element so that a missing element deserializes to Nothing rather than to a
 * default value, and exposes the held Maybe through fold-style accessors. XmlSerializer calls
 * ReadXml only when the element is present, so a property initialised to Nothing stays Nothing
 * otherwise. The extension methods build on Fold and Bind to convert, trim or demand values.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ValleVex;

namespace Garvobex.Um.Core.Iredes
{
    public class MaybeElement<T> : IXmlSerializable
    {
        /// <summary>
        /// Shared empty instance used as the initial value of optional properties; Bind also
        /// returns it when nothing is held.
        /// </summary>
        public static MaybeElement<T> Nothing { get; } = new MaybeElement<T>();
        private Maybe<T> _value = Maybe<T>.Nothing;

        public T ValueOrDefault()
        {
            return _value.ValueOrDefault();
        }

        public T ValueOrDefault(T defaultValue)
        {
            return _value.ValueOrDefault(defaultValue);
        }

        public TOut ValueOrDefault<TOut>(Func<T, TOut> getValue)
        {
            return _value.Fold(getValue, () => default);
        }

        public TOut ValueOrDefault<TOut>(Func<T, TOut> getValue, TOut defaultValue)
        {
            return _value.Fold(getValue, () => defaultValue);
        }

        public TOut Fold<TOut>(Func<T, TOut> just, Func<TOut> nothing)
        {
            return _value.Fold(just, nothing);
        }

        public Maybe<T> ToMaybe()
        {
            return _value;
        }

        public MaybeElement<TOut> Bind<TOut>(Func<T, MaybeElement<TOut>> func)
        {
            return _value.Fold(func, () => MaybeElement<TOut>.Nothing);
        }

        public XmlSchema GetSchema() => null;

        public void ReadXml(XmlReader reader)
        {
            // Value types and string are read from the element's text with ReadElementContentAs;
            // any other T is handed to a fresh XmlSerializer positioned on the element.
            var value = typeof(T).IsValueType || typeof(T) == typeof(string) ? (object)reader.ReadElementContentAs(typeof(T), null) : (object)new XmlSerializer(typeof(T)).Deserialize(reader);
            _value = Maybe<T>.Just((T)value);
        }

        /// <summary>
        /// Writing is unsupported, so serializing any object that holds a MaybeElement throws.
        /// </summary>
        public void WriteXml(XmlWriter writer) => throw new NotSupportedException();
    }

    public static class MaybeElementExtensions
    {
        /// <summary>
        /// Yields null for Nothing and the wrapped value otherwise.
        /// </summary>
        public static T? ToNullable<T>(this MaybeElement<T> element) where T : struct
        {
            return element.Fold(x => (T?)x, () => default);
        }

        public static Maybe<string> GetTrimmed<T>(this MaybeElement<T> element, Func<T, MaybeElement<string>> getStringElement)
        {
            // A missing outer element or a missing inner string both give Nothing.
            return element.Bind(getStringElement).GetTrimmed();
        }

        public static Maybe<string> GetTrimmed(this MaybeElement<string> element)
        {
            return element.ToMaybe().Map(x => x.Trim());
        }

        public static TOut Require<T, TOut>(this T node, System.Linq.Expressions.Expression<Func<T, MaybeElement<TOut>>> getProperty)
        {
            var propertyInfo = ValleVex.Utils.PropertyHelper<T>.GetProperty(getProperty);
            // Resolves the property from the expression, reads it by reflection, and throws with
            // the property's name when it holds Nothing.
            return ((MaybeElement<TOut>)propertyInfo.GetValue(node)).Fold(x => x, () => throw new Exception($"Node {propertyInfo.Name} is required"));
        }
    }
}
