using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace dalviLio.Internal
{
    /// <summary>
    /// Static class containing methods for (de)serialization
    /// </summary>
    static class Serialization
    {
        /// <summary>
        /// Serializes object with DataContractSerializer 
        /// </summary>
        /// <typeparam name="T">Type of serialized object</typeparam>
        /// <param name="obj">Object to serialize</param>
        /// <returns>String containing serialized object</returns>
        internal static string DCSerialize<T>(T obj)
        {
            // Declares List<string> and Dictionary<string, string> so members typed as object can
            // hold them.
            List<Type> knownTypes = new List<Type>() { typeof(List<string>) };
            knownTypes.Add(typeof(Dictionary<string, string>));

            // Uses the runtime type, so a derived object is written as itself; a null obj throws
            // before anything is written.
            System.Runtime.Serialization.DataContractSerializer serializer = new System.Runtime.Serialization.DataContractSerializer(obj.GetType(),
                knownTypes);

            using (StringWriter sw = new StringWriter())
            {
                using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(sw))
                {
                    serializer.WriteObject(writer, obj);
                    return sw.ToString();
                }
            }
        }

        /// <summary>
        /// Deserializes object with DataContractSerializer
        /// </summary>
        /// <typeparam name="T">Type of deserialized object</typeparam>
        /// <param name="serialized">String containing serialized object</param>
        /// <returns>Deserialized object</returns>
        internal static T DCDeserialize<T>(string serialized)
        {
            System.Runtime.Serialization.DataContractSerializer serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T),
                new List<Type>() { typeof(List<string>), typeof(Dictionary<string, string>) });

            using (StringReader sr = new StringReader(serialized))
            {
                using (System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(sr))
                {
                    // A document containing a DOCTYPE is rejected with an XmlException instead of
                    // being processed.
                    reader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                    // No resolver, so no external documents are fetched while reading.
                    reader.XmlResolver = null;
                    // The cast throws InvalidCastException when the root object is not a T.
                    return (T)serializer.ReadObject(reader);
                }
            }
        }

        /// <summary>
        /// Serializes object with XmlSerializer
        /// </summary>
        /// <typeparam name="T">Type of serialized object</typeparam>
        /// <param name="obj">Object to serialize</param>
        /// <returns>String containing serialized object</returns>
        internal static string XMLSerialize<T>(T obj)
        {
            using (var memoryStream = new MemoryStream())
            using (var writer = System.Xml.XmlWriter.Create(memoryStream))
            {
                // Built from the runtime type, while XMLDeserialize uses typeof(T); both must
                // match for a round trip.
                var serializer = new XmlSerializer(obj.GetType());
                serializer.Serialize(writer, obj);
                // The writer's default encoding is UTF-8, so the bytes are decoded as UTF-8.
                return System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// Deserializes object with XmlSerializer
        /// </summary>
        /// <typeparam name="T">Type of deserialized object</typeparam>
        /// <param name="serialized">String containing serialized object</param>
        /// <returns>Deserialized object</returns>
        internal static T XMLDeserialize<T>(string serialized)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            using (StringReader sr = new StringReader(serialized))
            {
                using (System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(sr))
                {
                    // A DOCTYPE in the input makes reading fail instead of being processed.
                    reader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                    reader.XmlResolver = null;
                    return (T)serializer.Deserialize(reader);
                }
            }
        }
    }
}
