/*
 * Turns a structure into its XML bytes and back, using one XmlSerializer per structure type.
 */
using System.IO;
using System.Xml.Serialization;

namespace RenneRel.Api.P8Addin.Serialization
{
   /// <summary>
   /// The XML form of a structure, as bytes.
   /// </summary>
   public static class XmlStructureSerializer<T>
   {
      /// <summary>
      /// A static field of a generic class exists once for each T, so each serializer is built once
      /// and shared by every call for that type.
      /// </summary>
      private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(T));

      public static byte[] Serialize(T structure)
      {
         using (MemoryStream stream = new MemoryStream())
         {
            Serializer.Serialize(stream, structure);
            return stream.ToArray();
         }
      }

      public static T Deserialize(byte[] xml)
      {
         using (MemoryStream stream = new MemoryStream(xml))
            return (T)Serializer.Deserialize(stream);
      }
   }
}
