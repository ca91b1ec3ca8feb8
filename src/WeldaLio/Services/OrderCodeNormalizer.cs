using System;
using System.Collections.Specialized;

namespace WeldaLio.Services
{
   /// <summary>
   /// Статический класс. Осуществляет нормализацию строки кода заказа.
   /// </summary>
   /// <remarks>
   /// Данная необходимость была вызвана ошибками при
   /// парсинге строки кода заказа от различных платежных систем.
   /// </remarks>
   public static class OrderCodeNormalizer
   {
      /// <summary>
      /// Словарь замены.
      /// </summary>
      private static readonly NameValueCollection NormalizeMap;

      /// <summary>
      /// Инициализация репозитория коллекции замен.
      /// </summary>
      static OrderCodeNormalizer()
      {
         // The map has only these two entries. Neither replacement text contains another key, so
         // the order in which they are applied does not matter.
         var map = new NameValueCollection();

         map.Add("&lt;", "<");
         map.Add("&gt;", ">");

         NormalizeMap = map;
      }

      /// <summary>
      /// Нормализация значения строки.
      /// </summary>
      /// <param name="srcValue">Исходное значение.</param>
      /// <returns>Нормализованное значение.</returns>
      public static string NormalizeString(string srcValue)
      {
         if (String.IsNullOrEmpty(srcValue))
         {
            return srcValue;
         }
         // Enumerating a NameValueCollection yields its keys, so key.ToString() is the entity
         // text.
         foreach (var key in NormalizeMap)
         {
            // For example, "&lt;A&gt;" becomes "<A>".
            srcValue = srcValue.Replace(key.ToString(), NormalizeMap[key.ToString()]);
         }
         return srcValue;
      } 

      /// <summary>
      /// Денормализация значения строки.
      /// </summary>
      /// <param name="srcValue">Исходное значение.</param>
      /// <returns>Денормализованное значение.</returns>
      public static string DenormalizeString(string srcValue)
      {
         if (String.IsNullOrEmpty(srcValue))
         {
            return srcValue;
         }

         foreach (var key in NormalizeMap)
         {
            // This is the reverse mapping, where "<A>" becomes "&lt;A&gt;". Any literal '<' or '>'
            // in the input is encoded too, so denormalizing after normalizing need not give back
            // the original string.
            srcValue = srcValue.Replace(NormalizeMap[key.ToString()], key.ToString());
         }

         return srcValue;
      }
   }
}
