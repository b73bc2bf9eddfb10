/*
 * Delegate shapes for writing a value through a LitJson JsonWriter, one untyped and one generic.
 */
using LitJson;
internal delegate void ExporterFunc(object obj, JsonWriter writer);

public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
