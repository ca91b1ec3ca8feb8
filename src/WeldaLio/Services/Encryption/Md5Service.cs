using System;
using System.Security.Cryptography;
using System.Text;

namespace WeldaLio.Services.Encryption
{
   /// <summary>
   /// Класс работы с хеш-суммой MD5.
   /// </summary>
   public class Md5Service
   {
      /// <summary>
      /// Возвращает хэш-сумму для строки.
      /// </summary>
      /// <param name="input">Строка для создания суммы.</param>
      /// <param name="encoding">Кодировка строки, которая будет конвертирована
      /// в набор байт.</param>
      /// <returns>Хэш-сумма.</returns>
      public static string GetHash(string input, Encoding encoding)
      {
         // The same encoding must be used when hashing and when checking, or equal strings give
         // different hashes.
         byte[] inputBytes = encoding.GetBytes(input);
         return GetHash(inputBytes);
      }

      /// <summary>
      /// Возвращает хэш-сумму для массива байтов.
      /// </summary>
      /// <param name="input">Массив байт для создания суммы.</param>
      /// <returns>Хэш-сумма.</returns>
      public static string GetHash(byte[] input)
      {
         using (MD5 md5Hash = MD5.Create())
         {
            byte[] hashBytes = md5Hash.ComputeHash(input);
            // MD5 yields 16 bytes, which Base64 turns into 24 characters ending in "==".
            return Convert.ToBase64String(hashBytes);
         }
      }

      /// <summary>
      /// Проверка соответствия массива байтов его хэш-сумме.
      /// </summary>
      /// <param name="input">Массив байт для создания суммы.</param>
      /// <param name="hash">Хэш-сумма для соответствия.</param>
      /// <returns>Значение true - соответствует, false - нет.</returns>
      public static bool IsEqual(byte[] input, string hash)
      {
         string hashOfInput = GetHash(input);
         // The comparison is ordinal and case-sensitive, which suits Base64, where case is
         // significant.
         return string.CompareOrdinal(hashOfInput, hash) == 0;
      }

      /// <summary>
      /// Проверяет соответствие строки его хэш-сумме.
      /// </summary>
      /// <param name="input">Строка для создания суммы.</param>
      /// <param name="encoding">Кодировка строки, которая будет конвертирована
      /// в набор байт.</param>
      /// <param name="hash">Хэш-сумма для соответствия.</param>
      /// <returns>Значение true - соответствует, false - нет.</returns>
      public static bool IsEqual(string input, Encoding encoding, string hash)
      {
         string hashOfInput = GetHash(input, encoding);
         return string.CompareOrdinal(hashOfInput, hash) == 0;
      }
   }
}
