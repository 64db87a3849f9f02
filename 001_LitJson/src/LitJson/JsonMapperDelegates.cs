/*
 * Declares delegate types that write an object to a JsonWriter, convert one value to another, or
 * create an IJsonWrapper.
 */
namespace LitJson
{
    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
    public delegate IJsonWrapper WrapperFactory ();
}
