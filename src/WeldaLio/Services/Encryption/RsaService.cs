using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using WeldaLio.Bo.Core;

namespace WeldaLio.Services.Encryption
{
   /// <summary>
   /// Класс работы с RSA-шифрованием.
   /// </summary>
   public class RsaService
   {
      /// <summary>
      /// Создание нового RSA-ключа.
      /// </summary>
      /// <param name="dwKeySize">Размер ключа.</param>
      /// <returns>RSA-ключ.</returns>
      private static RsaKey GenerateRsaKey(int dwKeySize)
      {
         using (var rsaProvider = new RSACryptoServiceProvider(dwKeySize))
         {
            // Passing true exports the private parts too (D, P, Q, DP, DQ, InverseQ), so the RsaKey
            // can later decrypt.
            RSAParameters parameters = rsaProvider.ExportParameters(true);
            return convertRsaKey(parameters);
         }
      }

      /// <summary>
      /// Создание нового RSA-ключа.
      /// </summary>
      /// <returns>RSA-ключ.</returns>
      public static RsaKey CreateRsaKey()
      {
         // The key size is fixed at 2048 bits, a 256-byte modulus.
         return GenerateRsaKey(2048);
      }

      /// <summary>
      /// Конвертирует RSA-ключ.
      /// </summary>
      /// <param name="rsaKey">RSA-параметры ключа.</param>
      /// <returns>RSA-ключ.</returns>
      private static RsaKey convertRsaKey(RSAParameters rsaKey)
      {
         // The byte arrays are assigned, not cloned, so RsaKey and the RSAParameters share the
         // same arrays.
         var localRsaKey = new RsaKey();
         localRsaKey.D = rsaKey.D;
         localRsaKey.Dp = rsaKey.DP;
         localRsaKey.Dq = rsaKey.DQ;
         localRsaKey.Exponent = rsaKey.Exponent;
         localRsaKey.InverseQ = rsaKey.InverseQ;
         localRsaKey.Modulus = rsaKey.Modulus;
         localRsaKey.P = rsaKey.P;
         localRsaKey.Q = rsaKey.Q;
         return localRsaKey;
      }

      /// <summary>
      /// Конвертирует RSA-ключ.
      /// </summary>
      /// <param name="rsaKey">RSA-параметры ключа.</param>
      /// <returns>RSA-ключ.</returns>
      private static RsaPublicKey convertRsaPublicKey(RSAParameters rsaKey)
      {
         var localRsaKey = new RsaPublicKey();
         localRsaKey.Exponent = rsaKey.Exponent;
         localRsaKey.Modulus = rsaKey.Modulus;
         return localRsaKey;
      }

      /// <summary>
      /// Конвертирует RSA-ключ.
      /// </summary>
      /// <param name="rsaKey">RSA-ключ.</param>
      /// <returns>RSA-параметры ключа.</returns>
      private static RSAParameters convertRsaKey(RsaKey rsaKey)
      {
         // All private fields are needed here because Decrypt and the private blob export use
         // them.
         return new RSAParameters
                    {
                       D = rsaKey.D,
                       DP = rsaKey.Dp,
                       DQ = rsaKey.Dq,
                       Exponent = rsaKey.Exponent,
                       InverseQ = rsaKey.InverseQ,
                       Modulus = rsaKey.Modulus,
                       P = rsaKey.P,
                       Q = rsaKey.Q
                    };
      }

      /// <summary>
      /// Конвертирует RSA-ключ.
      /// </summary>
      /// <param name="rsaKey">RSA-ключ.</param>
      /// <returns>RSA-параметры ключа.</returns>
      private static RSAParameters convertRsaKey(RsaPublicKey rsaKey)
      {
         return new RSAParameters
                    {
                       Exponent = rsaKey.Exponent,
                       Modulus = rsaKey.Modulus
                    };
      }

      /// <summary>
      /// Шифрование данных.
      /// </summary>
      /// <param name="dataToEncrypt">Данные для шифрования.</param>
      /// <param name="rsaPublicKey">Публичный RSA-ключ.</param>
      /// <returns>Зашифрованные данные.</returns>
      public static byte[] Encrypt(byte[] dataToEncrypt, RsaPublicKey rsaPublicKey)
      {
         RSAParameters rsaKey = convertRsaKey(rsaPublicKey);

         using (
            var localRsaProvider = new RSACryptoServiceProvider())
         {
            localRsaProvider.ImportParameters(rsaKey);
            // Passing false selects PKCS#1 v1.5 padding. With a 2048-bit key the input can be at
            // most 256 - 11 = 245 bytes, otherwise a CryptographicException is thrown.
            return localRsaProvider.Encrypt(dataToEncrypt, false);
         }
      }

      /// <summary>
      /// Дешифрование данных.
      /// </summary>
      /// <param name="dataEncrypted">Данные, которые необходимо дешифровать.</param>
      /// <param name="rsaPrivateKey">Приватный RSA-ключ.</param>
      /// <returns>Дешифрованные данные.</returns>
      public static byte[] Decrypt(byte[] dataEncrypted, RsaKey rsaPrivateKey)
      {
         RSAParameters rsaKey = convertRsaKey(rsaPrivateKey);

         using (
            var localRsaProvider = new RSACryptoServiceProvider())
         {
            localRsaProvider.ImportParameters(rsaKey);
            // The padding flag must match the one used by Encrypt, or decryption throws.
            return localRsaProvider.Decrypt(dataEncrypted, false);
         }
      }

      /// <summary>
      /// Экспорт ключа в файл в кодировке Base64.
      /// </summary>
      /// <param name="filePathName">Имя файла.</param>
      /// <param name="rsaPrivateKey">Приватный RSA-ключ.
      /// </param>
      public static void ExportKeyToFileBase64(string filePathName, RsaKey rsaPrivateKey)
      {
         byte[] data = ExportKey(rsaPrivateKey);
         string base64Data = Convert.ToBase64String(data);
         // Base64 text is plain ASCII, so Encoding.Default yields the same bytes on any code page.
         // The import methods read the file back the same way.
         byte[] fileData = Encoding.Default.GetBytes(base64Data);
         // File.Create replaces an existing file. The length is used only as the buffer size.
         using (FileStream fileStream = File.Create(filePathName, fileData.Length))
         {
            fileStream.Write(fileData, 0, fileData.Length);
         }
      }

      /// <summary>
      /// Экспорт ключа в файл в кодировке Base64.
      /// </summary>
      /// <param name="filePathName">Имя файла.</param>
      /// <param name="rsaPublicKey">Публичный RSA-ключ.</param>
      public static void ExportKeyToFileBase64(string filePathName, RsaPublicKey rsaPublicKey)
      {
         byte[] data = ExportKey(rsaPublicKey);
         string base64Data = Convert.ToBase64String(data);
         byte[] fileData = Encoding.Default.GetBytes(base64Data);
         using (FileStream fileStream = File.Create(filePathName, fileData.Length))
         {
            fileStream.Write(fileData, 0, fileData.Length);
         }
      }

      /// <summary>
      /// Экспорт ключа в файл.
      /// </summary>
      /// <param name="filePathName">Путь к файлу.</param>
      /// <param name="rsaPrivateKey">Приватный RSA-ключ.
      /// </param>
      public static void ExportKeyToFile(string filePathName, RsaKey rsaPrivateKey)
      {
         byte[] data = ExportKey(rsaPrivateKey);
         using (FileStream fileStream = File.Create(filePathName, data.Length))
         {
            fileStream.Write(data, 0, data.Length);
         }
      }

      /// <summary>
      /// Экспорт ключа в битовое представление.
      /// </summary>
      /// <param name="rsaKey">RSA-параметры ключа.</param>
      /// <param name="private">Значение true - если приватный ключ, false - если
      /// публичный ключ.</param>
      /// <returns>Битовое представление ключа.</returns>
      private static byte[] exportKeyCore(RSAParameters rsaKey, bool @private)
      {
         // Provider type 1 is PROV_RSA_FULL. The key container is placed in the machine key store
         // rather than the user's store, with the store's default access rights.
         var cspPars = new CspParameters(1);
         cspPars.Flags = CspProviderFlags.UseMachineKeyStore;

         using (
            var localRsaProvider = new RSACryptoServiceProvider(cspPars))
         {
            localRsaProvider.ImportParameters(rsaKey);
            // The blob is the CryptoAPI key format. Passing true includes the private key, which
            // requires the imported parameters to hold the private fields.
            return localRsaProvider.ExportCspBlob(@private);
         }
      }

      /// <summary>
      /// Экспорт ключа в битовое представление формата CAPI.
      /// </summary>
      /// <param name="rsaPrivateKey">Приватный RSA-ключ.</param>
      /// <returns>Битовое представление ключа формата CAPI.</returns>
      public static byte[] ExportKey(RsaKey rsaPrivateKey)
      {
         return exportKeyCore(convertRsaKey(rsaPrivateKey), true);
      }

      /// <summary>
      /// Экспорт ключа в битовое представление формата CAPI.
      /// </summary>
      /// <param name="rsaPublicKey">Публичный RSA-ключ.</param>
      /// <returns>Битовое представление ключа формата CAPI.</returns>
      public static byte[] ExportKey(RsaPublicKey rsaPublicKey)
      {
         return exportKeyCore(convertRsaKey(rsaPublicKey), false);
      }

      /// <summary>
      /// Получение RSA-параметров ключа из битового представления.
      /// </summary>
      /// <param name="bytesBlob">Битовое представление ключа.</param>
      /// <param name="private">Значение true - если приватный ключ, false - если
      /// публичный ключ.</param>
      /// <param name="rsaKey">RSA-параметры ключа.</param>
      /// <returns>Значение true - выполнено успешно, false - нет.</returns>
      private static bool importKeyCore(byte[] bytesBlob, bool @private, out RSAParameters rsaKey)
      {
         // Only a null blob returns false. A malformed blob throws from ImportCspBlob instead.
         if (bytesBlob == null)
         {
            rsaKey = new RSAParameters();
            return false;
         }

         var cspPars = new CspParameters(1);
         cspPars.Flags = CspProviderFlags.UseMachineKeyStore;

         using (
            var localRsaProvider = new RSACryptoServiceProvider(cspPars))
         {
            localRsaProvider.ImportCspBlob(bytesBlob);
            // Exporting with true needs a blob that carries the private key, otherwise it throws.
            rsaKey = localRsaProvider.ExportParameters(@private);
            return true;
         }
      }

      /// <summary>
      /// Чтение ключа из битового представления.
      /// </summary>
      /// <param name="bytesBlob">Битовое представление ключа.</param>
      /// <param name="rsaPrivateKey">Приватный RSA-ключ.</param>
      /// <returns>Значение true - выполнено успешно, false - нет.</returns>
      public static bool ImportKey(byte[] bytesBlob, out RsaKey rsaPrivateKey)
      {
         rsaPrivateKey = null;
         RSAParameters parameters;
         if (!importKeyCore(bytesBlob, true, out parameters))
         {
            return false;
         }

         rsaPrivateKey = convertRsaKey(parameters);
         return true;
      }

      /// <summary>
      /// Чтение ключа из битового представления.
      /// </summary>
      /// <param name="bytesBlob">Битовое представление ключа.</param>
      /// <param name="rsaPublicKey">Публичный RSA-ключ.</param>
      /// <returns>Значение true - выполнено успешно, false - нет.</returns>
      public static bool ImportKey(byte[] bytesBlob, out RsaPublicKey rsaPublicKey)
      {
         rsaPublicKey = null;
         RSAParameters parameters;
         if (!importKeyCore(bytesBlob, false, out parameters))
         {
            return false;
         }

         rsaPublicKey = convertRsaPublicKey(parameters);
         return true;
      }

      /// <summary>
      /// Чтение приватного ключа из файла, записанного в кодировке Base64.
      /// </summary>
      /// <param name="filePathName">Путь к файлу</param>
      /// <param name="rsaPrivateKey">Приватный RSA-ключ.</param>
      /// <returns>Значение true - выполнено успешно, false нет.</returns>
      public static bool ImportKeyFromFileBase64(string filePathName, out RsaKey rsaPrivateKey)
      {
         rsaPrivateKey = null;
         byte[] fileData;
         if (!importKeyFromFileCore(filePathName, out fileData))
         {
            return false;
         }

         string base64Data = Encoding.Default.GetString(fileData);
         // Malformed file content throws FormatException here. Only a missing file makes the
         // method return false.
         byte[] data = Convert.FromBase64String(base64Data);
         return ImportKey(data, out rsaPrivateKey);
      }

      /// <summary>
      /// Чтение публичного ключа из файла, записанного в кодировке Base64.
      /// </summary>
      /// <param name="filePathName">Путь к файлу</param>
      /// <param name="rsaPublicKey">Публичный RSA-ключ.</param>
      /// <returns>Значение true - выполнено успешно, false нет.</returns>
      public static bool ImportKeyFromFileBase64(string filePathName, out RsaPublicKey rsaPublicKey)
      {
         rsaPublicKey = null;
         byte[] fileData;
         if (!importKeyFromFileCore(filePathName, out fileData))
         {
            return false;
         }

         string base64Data = Encoding.Default.GetString(fileData);
         // This has the same rule as the private-key variant: bad Base64 throws rather than
         // returning false.
         byte[] data = Convert.FromBase64String(base64Data);
         return ImportKey(data, out rsaPublicKey);
      }

      /// <summary>
      /// Чтение ключа из файла.
      /// </summary>
      /// <param name="filePathName">Имя файла.</param>
      /// <param name="data">Данные.</param>
      /// <returns>Значение true - выполнено успешно, false - нет.</returns>
      private static bool importKeyFromFileCore(string filePathName, out byte[] data)
      {
         data = null;

         // A missing file returns false, and the out data stays null.
         if (!File.Exists(filePathName))
         {
            return false;
         }

         using (FileStream fileStream = File.Open(filePathName, FileMode.Open, FileAccess.Read))
         {
            // The whole file is read into one buffer sized to the stream length.
            var fileData = new byte[fileStream.Length];
            fileStream.Read(fileData, 0, fileData.Length);
            data = fileData;
         }

         return true;
      }

      /// <summary>
      /// Чтение приватного ключа из файла.
      /// </summary>
      /// <param name="filePathName">Путь к файлу.</param>
      /// <param name="rsaPrivateKey">Приватный RSA-ключ.</param>
      /// <returns>Значение true - выполнено успешно, false - нет.</returns>
      public static bool ImportKeyFromFile(string filePathName, out RsaKey rsaPrivateKey)
      {
         rsaPrivateKey = null;
         byte[] data;

         if (!importKeyFromFileCore(filePathName, out data))
         {
            return false;
         }

         return ImportKey(data, out rsaPrivateKey);
      }

      /// <summary>
      /// Считывание публичного ключа из файла.
      /// </summary>
      /// <param name="filePathName">Путь к файлу.</param>
      /// <param name="rsaPublicKey">Публичный RSA-ключ.</param>
      /// <returns>Значение true - выполнено успешно, false - нет.</returns>
      public static bool ImportKeyFromFile(string filePathName, out RsaPublicKey rsaPublicKey)
      {
         rsaPublicKey = null;
         byte[] data;

         if (!importKeyFromFileCore(filePathName, out data))
         {
            return false;
         }

         return ImportKey(data, out rsaPublicKey);
      }
   }
}
