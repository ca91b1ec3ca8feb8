using System;

using WeldaLio.Constants;
using WeldaLio.Services.Encryption;

namespace WeldaLio.Services
{
   /// <summary>
   /// Базовый класс для работы с оффлайновым кодом продукта.
   /// </summary>
   public class OfflineCodeGeneratorBase
   {
      /// <summary>
      /// Формат даты.
      /// </summary>
      protected const string DateFormat = "yyyyMMdd";

      /// <summary>
      /// Конвертирует дату в строку.
      /// </summary>
      /// <param name="date">Дата.</param>
      /// <returns>Дата в формате строки.</returns>
      protected static string ToDateString(DateTime? date)
      {
         if (date != null)
         {
            // The output is eight digits, year then month then day. GetDateNullable reverses it
            // with the same pattern.
            return date.Value.ToString(DateFormat);
         }

         // Null is written as an empty string, which GetDateNullable and GetNumberNullable read
         // back as null.
         return string.Empty;
      }

      /// <summary>
      /// Конвертирует число в строку.
      /// </summary>
      /// <param name="number">Число.</param>
      /// <returns>Число в формат строки.</returns>
      protected static string ToNumberString(long? number)
      {
         if (number != null)
         {
            // The invariant culture keeps the digits free of group separators, whatever the user's
            // locale.
            return number.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
         }

         return string.Empty;
      }

      /// <summary>
      /// Ковертирует строку в дату.
      /// </summary>
      /// <param name="dateString">Дата в формате строки.</param>
      /// <returns>Дата.</returns>
      protected static DateTime GetDate(string dateString)
      {
         var date = GetDateNullable(dateString);

         if (!date.HasValue)
         {
            // A missing date becomes the current local time, not null. Use GetDateNullable where
            // absence must be kept.
            return DateTime.Now;
         }
         
         return date.Value;
      }

      /// <summary>
      /// Ковертирует строку в дату.
      /// </summary>
      /// <param name="dateString">Дата в формате строки.</param>
      /// <returns>Дата.</returns>
      protected static DateTime? GetDateNullable(string dateString)
      {
         if (String.IsNullOrEmpty(dateString))
         {
            return null;
         }

         // ParseExact requires exactly the eight-digit pattern and throws FormatException
         // otherwise.
         return DateTime.ParseExact(dateString, DateFormat, System.Globalization.CultureInfo.InvariantCulture);
      }

      /// <summary>
      /// Ковертирует строку в число.
      /// </summary>
      /// <param name="numberString">Число в формате строки.</param>
      /// <returns>Число.</returns>
      protected static long? GetNumberNullable(string numberString)
      {
         if (String.IsNullOrEmpty(numberString))
         {
            return null;
         }

         // Convert.ToInt64 throws FormatException on non-digits and OverflowException beyond the
         // range of long.
         return System.Convert.ToInt64(numberString);
      }

      /// <summary>
      /// Обрезает строку до допустимой длины и заменяет в ней символы ';' на ','.
      /// </summary>
      /// <param name="value">Строка.</param>
      /// <param name="maxLen">Допустимая длина.</param>
      /// <returns>Строка без определенных символов.</returns>
      protected static string NormalizeBodyValue(
         string value,
         int maxLen)
      {
         if (String.IsNullOrEmpty(value))
         {
            return String.Empty;
         }

         if (value.Length > maxLen)
         {
            // Truncation happens before the replacement, which keeps the same length. For example,
            // "a;bcd" with maxLen 3 becomes "a,b".
            value = value.Substring(0, maxLen);
         }

         return value.Replace(';', ',');
      }
   }
}
