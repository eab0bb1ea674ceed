/*
 * Json.NET converter that writes a Maybe as its bare inner value, or JSON null for Nothing, and
 * reads null back as Nothing and anything else as Just. It reaches Maybe's private nested JustImpl
 * and NothingImpl classes and the private _value field by reflection, so it relies on those exact
 * names.
 */
using System;
using System.Reflection;
using ValleVex;
using Newtonsoft.Json;

namespace Garvobex.Um.Server
{
    public class MaybeJsonSerializer : JsonConverter
    {
        private const string JustImpl = nameof(JustImpl);
        private const string NothingImpl = nameof(NothingImpl);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Type valueType = value.GetType();
            // Matches on the runtime class name, so any value whose type isn't named JustImpl is
            // written as null.
            if (valueType.Name == JustImpl)
            {
                object unwrappedValue = valueType.GetField(name: "_value", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj: value);
                serializer.Serialize(writer, unwrappedValue);
                return;
            }
            writer.WriteNull();
        }

        public override object ReadJson(
            JsonReader reader,
            Type objectType,
            object existingValue,
            JsonSerializer serializer)
        {
            // The inner type is taken from objectType's first generic argument.
            Type wrappedType = objectType.GenericTypeArguments[0];

            Type CreateMaybeType(string innerClassName) =>
                    objectType.GetNestedType(innerClassName, BindingFlags.NonPublic).MakeGenericType(wrappedType);

            object CreateNothing()
            {
                Type type = CreateMaybeType(NothingImpl);
                return Activator.CreateInstance(type);
            }

            object CreateJust(object value)
            {
                Type type = CreateMaybeType(JustImpl);
                return Activator.CreateInstance(type, value);
            }

            // A JSON null always becomes Nothing, so a Just holding null comes back as Nothing
            // after a round trip.
            if (reader.TokenType == JsonToken.Null)
            {
                return CreateNothing();
            }
            object value = serializer.Deserialize(reader, wrappedType);
            return CreateJust(value);
        }

        public override bool CanConvert(Type objectType) =>
            objectType.IsGenericType &&
                (objectType.GetGenericTypeDefinition() == typeof(Maybe<>) ||
                 objectType.IsSubclassOfGenericType(typeof(Maybe<>)));
    }
}
