using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Serialization/deserialization of any type
/// Note: These functions use the legacy binary formatter and is thus not compatible with
/// the IL2CPP AOT compiler (needed for ios and wp8 builds).  Therefore it should only
/// be used for debugging purposes.
/// </summary>
public class ObjectSerializer : MonoBehaviour {

    /// <summary>
    /// Convert any type (including value types!) to byte array
    /// For value types will do typecasting to object type
    /// </summary>
    public static byte[] Serialize (object toSerialize) {
        // BinaryFormatter needs the object graph to be marked serializable, and value types arrive
        // boxed as object.
        var formatter = new BinaryFormatter ();
        var stream = new MemoryStream ();
        formatter.Serialize (stream, toSerialize);

        // ToArray copies only the written bytes, not the stream's unused capacity.
        return stream.ToArray ();
    }

    /// <summary>
    /// Convert back from byte array to any type
    /// </summary>
    public static T Deserialize<T> (byte[] toDeserialize) {
        var formatter = new BinaryFormatter ();
        var stream = new MemoryStream (toDeserialize);

        // The cast throws if the bytes hold a type other than T.
        return (T)formatter.Deserialize (stream);
    }
}
