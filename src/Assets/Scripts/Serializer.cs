/*
 * Converts serializable objects to BinaryFormatter bytes, optionally Base64-encoded so they fit in
 * a string such as a PlayerPrefs value, and back.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using UnityEngine;

public class Serializer
{
    //	주어진 object를 직렬화한다.
    public static string ObjectToStringSerialize(object obj)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, obj);

            ms.Flush();
            ms.Position = 0;
            // ToArray copies the whole buffer, and Base64 makes the binary data storable as text.
            return Convert.ToBase64String(ms.ToArray());
        }
    }

    //	주어진 object를 byte 배열로 직렬화한다.
    public static Byte[] ObjectToByteArraySerialize(object obj)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, obj);

            ms.Flush();
            ms.Position = 0;
            return ms.ToArray();
        }
    }

    //	주어진 byte배열을 역직렬화 하여 object로 반환한다.
    public static T Deserialize<T>(string xmlText)
    {
        // The text must be Base64 from ObjectToStringSerialize; null or empty returns default(T),
        // which is null for arrays, and a stored object of another type makes the cast throw.
        if (xmlText == null || xmlText == string.Empty)
        {
            return default(T);
        }

        using (var ms = new MemoryStream(Convert.FromBase64String(xmlText)))
        {
            BinaryFormatter formatter = new BinaryFormatter();

            ms.Seek(0, SeekOrigin.Begin);

            return (T)formatter.Deserialize(ms);
        }
    }

    //	주어진 byte배열을 역직렬화 하여 object로 반환한다.
    public static T Deserialize<T>(Byte[] byteData)
    {
        // Pairs with ObjectToByteArraySerialize, working on the raw bytes with no Base64 step.
        using (MemoryStream ms = new MemoryStream(byteData))
        {
            BinaryFormatter formatter = new BinaryFormatter();

            ms.Seek(0, SeekOrigin.Begin);

            return (T)formatter.Deserialize(ms);
        }
    }
}
