/*
 * Carries the client-side outcome of an activation: the response code and message, the allowed
 * date window, an optional launch limit, the binding data and an encrypted symmetric key.
 * XmlSerializer attributes fix the element names. CurrentBindings has no attribute, so it is
 * written under its property name.
 */
using WeldaLio.Constants;
using System;
using System.Xml.Serialization;

namespace WeldaLio.Bo.Core.Local
{
    [XmlType("LocalActivation")]
    public class LocalActivation
    {
        [XmlElement("ClientResponseCode")]
        public ClientActivationResponseCode ClientResponseCode { get; set; }

        [XmlElement("Message")]
        public string Message { get; set; }

        [XmlElement("AllowedStartDate")]
        public DateTime AllowedStartDate { get; set; }

        [XmlElement("AllowedEndDate")]
        public DateTime AllowedEndDate { get; set; }

        /// <summary>
        /// When this is true, Launches and LaunchesMax hold the used count and the cap; nothing
        /// here checks one against the other.
        /// </summary>
        [XmlElement("UseLaunchesLimit")]
        public bool UseLaunchesLimit { get; set; }

        [XmlElement("Launches")]
        public int Launches { get; set; }

        [XmlElement("LaunchesMax")]
        public int LaunchesMax { get; set; }

        public PlatformBindings CurrentBindings { get; set; }

        [XmlElement("AesEncryptedKey")]
        public EncryptedSymmetricKey AesEncryptedKey { get; set; }

        [XmlElement("PlatformBindingKeys")]
        public PlatformBindingKeys PlatformBindingKeys { get; set; }
    }
}
