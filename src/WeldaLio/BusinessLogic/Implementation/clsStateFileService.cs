/*
 * Keeps each piece of client state as one file in a per-user folder. The static class gives that
 * folder and plain text files in it. The generic class maps a kind, platform type and version to
 * one .dat path, writes a value as XML through an AES encryptor and reads it back through the
 * matching decryptor. Load can also require that the platform bindings stored in the value equal
 * the caller's. Each subclass fixes the kind and, where it overrides CurrentBindings, says where
 * its type keeps those bindings.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;
using WeldaLio.Bo;
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Local;

namespace WeldaLio.BusinessLogic.Implementation
{
    internal static class clsStateFileService
    {
        /// <summary>
        /// The client's folder in the user's local application data.
        /// </summary>
        public static string LocalFolder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WeldaLio");
                // CreateDirectory does nothing when the folder already exists, so every caller can
                // write into the returned path without checking first.
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// The text of a plain file in that folder; null where there is none.
        /// </summary>
        public static string ReadText(string name)
        {
            string path = Path.Combine(LocalFolder, name);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        public static void WriteText(string name, string text)
        {
            File.WriteAllText(Path.Combine(LocalFolder, name), text);
        }
    }

    /// <summary>
    /// One state file: AES-256-encrypted XML under the user's local application data, named by
    /// kind, platform type and version.
    /// </summary>
    internal abstract class clsStateFileService<T> where T : class
    {
        private readonly string _path;

        protected clsStateFileService(string kind, PlatformType platformType, string version)
        {
            // For example, kind "TrialActivation" with version "1.2" gives
            // TrialActivation_<platform type>_1.2.dat inside LocalFolder, with the platform type
            // entering as its ToString text.
            _path = Path.Combine(clsStateFileService.LocalFolder, kind + "_" + platformType + "_" + version + ".dat");
        }

        public bool IsExist()
        {
            return File.Exists(_path);
        }

        public bool Delete()
        {
            try
            {
                // File.Delete does not throw for a file that is absent, so this returns true then
                // too; false means the delete itself failed.
                File.Delete(_path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Save(SymmetricKey key, T value)
        {
            // The Aes instance only builds the encryptor from the stored key and IV, so Load needs
            // the same pair. File.Create truncates an older file, and the CryptoStream is disposed
            // before the file, which writes the final padded block.
            using (var aes = Aes.Create())
            using (var file = File.Create(_path))
            using (var crypto = new CryptoStream(file, aes.CreateEncryptor(key.Key, key.IV), CryptoStreamMode.Write))
            {
                new XmlSerializer(typeof(T)).Serialize(crypto, value);
            }
        }

        public bool Load(SymmetricKey key, out T value)
        {
            value = null;
            // Any failure, such as a missing file, a wrong key or IV, or XML that does not match
            // T, is caught and reported as false with value null.
            try
            {
                using (var aes = Aes.Create())
                using (var file = File.OpenRead(_path))
                using (var crypto = new CryptoStream(file, aes.CreateDecryptor(key.Key, key.IV), CryptoStreamMode.Read))
                {
                    value = (T)new XmlSerializer(typeof(T)).Deserialize(crypto);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Given bindings, a file is accepted only when its CurrentBindings equal them.
        /// </summary>
        public bool Load(SymmetricKey key, PlatformBindings bindings, out T value)
        {
            // A null bindings argument skips the check. Types that keep the base CurrentBindings
            // compare the given bindings with null.
            if (Load(key, out value) && (bindings == null || bindings.Equals(CurrentBindings(value))))
            {
                return true;
            }

            // Reset so that a value which decrypted but failed the bindings check never reaches
            // the caller.
            value = null;
            return false;
        }

        /// <summary>
        /// Subclasses override this to return the bindings stored in the loaded value.
        /// </summary>
        protected virtual PlatformBindings CurrentBindings(T value)
        {
            return null;
        }
    }

    internal sealed class clsTrialActivationStateFileService : clsStateFileService<LocalActivation>
    {
        public clsTrialActivationStateFileService(PlatformType platformType, string version)
            : base("TrialActivation", platformType, version)
        {
        }

        protected override PlatformBindings CurrentBindings(LocalActivation value)
        {
            return value.CurrentBindings;
        }
    }

    /// <summary>
    /// The registration; the offline and semi-online registrations are kinds of their own.
    /// </summary>
    internal sealed class clsLocalRegistrationStateFileService : clsStateFileService<LocalRegistration>
    {
        public clsLocalRegistrationStateFileService(PlatformType platformType, string version, string kind = clsLocalStateManager.Registration)
            : base(kind, platformType, version)
        {
        }

        protected override PlatformBindings CurrentBindings(LocalRegistration value)
        {
            return value.CurrentBindings;
        }
    }

    internal sealed class clsLocalLicenseValidationService : clsStateFileService<LocalLicenseValidation>
    {
        public clsLocalLicenseValidationService(PlatformType platformType, string version)
            : base("LicenseValidation", platformType, version)
        {
        }
    }

    internal sealed class clsLocalRemoteServicesSettingService : clsStateFileService<LocalRemoteConnections>
    {
        public clsLocalRemoteServicesSettingService(PlatformType platformType, string version)
            : base("RemoteServices", platformType, version)
        {
        }
    }
}
