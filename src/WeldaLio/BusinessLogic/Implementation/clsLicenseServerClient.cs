using System;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using WeldaLio.Bo.Core.Local;
using WeldaLio.Bo.Core.Request;
using WeldaLio.Bo.PluginsXml;
using WeldaLio.BusinessLogic.Factories;

namespace WeldaLio.BusinessLogic.Implementation
{
    /// <summary>
    /// Talks to the licence servers of the remote-services setting. A request is the XML of its
    /// class, an answer the XML of the matching Local* class, online and in the offline files alike.
    /// </summary>
    internal static class clsLicenseServerClient
    {
        public static byte[] GetRequest(ProjectOptionsManualProtection configuration, RequestBase request)
        {
            request.ProjectId = configuration.ProjectId;
            request.Version = configuration.Version;
            using (var stream = new MemoryStream())
            {
                new XmlSerializer(request.GetType()).Serialize(stream, request);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The answer, or null where it cannot be read.
        /// </summary>
        public static T ReadAnswer<T>(byte[] answer) where T : class
        {
            try
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(new MemoryStream(answer));
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Posts the request to each licence server in turn; null when none answers.
        /// </summary>
        public static T Send<T>(ProjectOptionsManualProtection configuration, RequestBase request) where T : class
        {
            LocalRemoteConnections connections;
            if (!new clsLocalRemoteServicesSettingService(configuration.PlatformType, configuration.Version)
                .Load(clsAes256EncryptionKeyService.Produce(configuration.AesEncryptionKey), out connections))
            {
                return null;
            }

            byte[] data = GetRequest(configuration, request);
            foreach (string link in connections.ConnectionLinks ?? new string[0])
            {
                try
                {
                    using (var client = new WebClient())
                    {
                        client.Headers[HttpRequestHeader.ContentType] = "text/xml";
                        T answer = ReadAnswer<T>(client.UploadData(link, data));
                        if (answer != null)
                        {
                            return answer;
                        }
                    }
                }
                catch (WebException)
                {
                }
            }

            return null;
        }
    }

    /// <summary>
    /// The request and answer files of the offline scheme.
    /// </summary>
    internal static class clsCertificateDataBuilder
    {
        public static bool Save(string path, byte[] data)
        {
            try
            {
                File.WriteAllBytes(path, data);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool Load(string path, out byte[] data)
        {
            try
            {
                data = File.ReadAllBytes(path);
                return true;
            }
            catch (Exception)
            {
                data = null;
                return false;
            }
        }
    }
}
