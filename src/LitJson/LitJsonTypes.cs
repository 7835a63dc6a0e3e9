/*
 * Shared types for the JSON library: a state enum, delegates for custom export and import
 * conversions in untyped and generic forms, per-member reflection metadata, and a factory that
 * creates wrapper objects.
 */
using System;
using System.Reflection;

namespace LitJson
{
    internal enum Condition
    {
        InArray = 0,
        InObject,
        NotAProperty,
        Property,
        Value
    }

    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate object ImporterFunc(object input);
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
    }

    public delegate IJsonWrapper WrapperFactory();
}
