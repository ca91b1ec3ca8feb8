using System;

namespace WeldaLio.Services
{
   /// <summary>
   /// Класс работы с форматом даты.
   /// </summary>
   public static class DateFormat
   {
      /// <summary>
      /// Получает дату в строковом формате.
      /// </summary>
      /// <param name="objDate">Дата в объекте.</param>
      /// <returns>Дату в строковом формате.</returns>
      public static string GetDateString(object objDate)
      {
         if (objDate == null)
         {
            // A null argument, such as a missing date, gives an empty string.
            return string.Empty;
         }

         // Setting the kind to Unspecified leaves the clock value unchanged before formatting. A
         // non-DateTime object makes the cast throw InvalidCastException.
         return DateTime.SpecifyKind((DateTime) objDate, DateTimeKind.Unspecified).ToString(GetDateFormatString());
      }

      /// <summary>
      /// Определяет строковый формат даты.
      /// </summary>
      /// <returns>Строковый формат даты.</returns>
      public static string GetDateFormatString()
      {
         return "yyyyMMdd";
      }
   }
}
