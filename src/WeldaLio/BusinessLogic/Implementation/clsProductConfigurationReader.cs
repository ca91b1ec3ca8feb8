/*
 * Deserializes the product settings from an XML file in the application's base directory, not the
 * working directory; a missing file or XML that does not match ProjectOptionsManualProtection
 * throws to the caller uncaught.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using WeldaLio.Bo.PluginsXml;

namespace WeldaLio.BusinessLogic.Implementation
{
    /// <summary>
    /// Reads the settings file that lies beside the protected program.
    /// </summary>
    internal static class clsProductConfigurationReader
    {
        public const string FileName = "ProjectOptionsManualProtection.xml";

        public static ProjectOptionsManualProtection Load()
        {
            using (var stream = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName)))
            {
                return (ProjectOptionsManualProtection)new XmlSerializer(typeof(ProjectOptionsManualProtection)).Deserialize(stream);
            }
        }
    }
}
