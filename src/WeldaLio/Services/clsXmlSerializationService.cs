/*
 * Holds a shared XmlSerializer for update info arrays and turns any value into XML bytes through a
 * given serializer.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using WeldaLio.Bo.Core.Local;

namespace WeldaLio.Services
{
    internal static class XmlSerializers
    {
        /// <summary>
        /// One instance, built when the class is first used and shared by every caller.
        /// </summary>
        public static readonly XmlSerializer LocalProductUpdateInfos = new XmlSerializer(typeof(LocalProductUpdateInfo[]));
    }

    internal static class clsXmlSerializationService
    {
        /// <summary>
        /// The XML of the value, in the system's ANSI code page.
        /// </summary>
        public static byte[] Serialize(XmlSerializer serializer, object value)
        {
            using (var stream = new MemoryStream())
            {
                // The writer is disposed before ToArray so its buffered output is flushed into the
                // stream; the XML declaration it writes names the same encoding.
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = Encoding.Default }))
                {
                    serializer.Serialize(writer, value);
                }

                return stream.ToArray();
            }
        }
    }
}
