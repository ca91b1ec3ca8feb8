using System;

using WeldaLio.Bo.Core;
using WeldaLio.Constants;

namespace WeldaLio
{
   /// <summary>
   /// Класс работы с защитой приложений.
   /// <para></para>
   /// Методы класса позволяют активировать/регистрировать продукт,
   /// проверить текущее состояние лицензии, считать информацию заказчика о продукте,
   /// а также продлить лицензионный код.
   /// <para></para>
   /// При использовании офлайновых методов для активации/регистрации/
   /// продления активация/регистрация/продление продукта происходит
   /// при выполнении двух шагов, а каждый шаг - это создание запроса/файла
   /// и дальнейшее использование уже сформированного ответного файла для
   /// активации продукта, его регистрации или продления. На каждом из шагов
   /// на компьютере клиента выполняется "запись" метода активации/регистрации/
   /// продления (ссылка на "запись" компьютера клиента остается в о.п.),
   /// а на компьютере разработчика выполняется метод, который "исполняет" ранее
   /// выполненный метод активации/регистрации/продления на компьютере разработчика
   /// и в результате вернет те же самые ключи активации/регистрации/продления,
   /// которые ранее вернул метод на компьютере клиента (в этом и состоит
   /// основная "хитрость" процесса активации/регистрации/продления без выхода
   /// в Интернет). Сначала на компьютере клиента выполняется метод, который
   /// создает типизированный XML (запрос), а на компьютере разработчика создан
   /// метод, который принимает типизированный XML (запрос), выполняет деятельность
   /// метода активации/регистрации/продления (вычисляет необходимые ключи),
   /// создает типизированный XML (ответ) и сохраняет его в файл, тот же самый
   /// метод возвращает ключи активации/регистрации/продления. Теперь на компьютер
   /// клиента передается ответный типизированный XML файл (либо копированием,
   /// либо взятие его содержимого из типизированного XML запроса), который позволяет
   /// получить на компьютере клиента те же ключи, которые были получены при
   /// выполнении метода-"исполнителя" на компьютере разработчика. На последнем
   /// этапе методу на компьютере клиента передается путь к последнему типизированному
   /// XML, который был получен от метода-"исполнителя" и вычисляет ключи для данного
   /// компьютера клиента - метод возвращает ключи, включая значения ключей,
   /// требующих уникальной идентификации компьютера клиента.
   /// </summary>
   public class ItpClient
   {
      /// <summary>
      /// Объект, который выполняет большую часть действий данного класса.
      /// </summary>
      private static readonly ProtectionHost Host = new ProtectionHost();

      /// <summary>
      /// Gets сигнатуры защиты.
      /// </summary>
      public static string[] ProtectionSignature
      {
         get
         {
            // A new array is built on every call, so a caller that changes its copy does not
            // affect later reads.
            return new string[]
            {
               "3NH2mtT9A4SDB0gvnbnxn8ipL-Kf8Wu6VBhKEcOW5CmCCy_Y9akHR" +
               "JrUPb6M4c4xiBEKVSM576WNiG_t5ocH1Q",
               "5v8TkiLA7dRPL_N6vBuFDYXH7bN0kc1ow7DRfiamQYWvtaoUU_61k6" +
               "70UYEc7MRQk9EtiblvInieJ3Pn-QPXhlU",
               "12emqn2UvA1AzIr2oGHsdOHG6oFTe_fg4yaY12utvZ7MOQYDphKIsTn" +
               "_OvAViFtnFp0EbgbR0_k4ORKyvoi8Q2_0"
            };
         }
      }

      /// <summary>
      /// Загружает основные параметры защищенного приложения
      /// синхронно.
      /// </summary>
      public static void Load()
      {
         // All static and instance members of ItpClient share this one static Host. Load blocks
         // until Host has loaded the protection parameters.
         Host.EnsureIsLoaded();
      }

      /// <summary>
      /// Загружает основные параметры защищенного приложения
      /// асинхронно.
      /// </summary>
      public static void InitAsync()
      {
         // InitAsync returns at once. Use IsInitialized to find out when loading has finished
         // before relying on licence state.
         Host.InitializeAsync();
      }

      /// <summary>
      /// Определяет, были ли проинициализированы параметры защищенного заказчика
      /// методом  InitAsync (по-умолчанию асинхронно), либо методом Load.
      /// </summary>
      /// <returns>
      /// Значение true, если инициализация параметров завершена.</returns>
      public static bool IsInitialized()
      {
         // This reports completion for either InitAsync or Load.
         return Host.IsInitializationCompleted();
      }

      /// <summary>
      /// Проверяет, является ли лицензионный ключ просроченным.
      /// </summary>
      /// <returns>Значение true, если лицензия просрочена.</returns>
      /// <remarks> Свойство будет иметь значение true, когда
      /// разработчик отметил, что лицензионный ключ является просроченным.
      /// Свойство имеет значение true также и в том случае, если лицензионный
      /// ключ - это ключ подписки на продукт (FlexiPass) и время действия
      /// ключа подписки вышло.</remarks>
      public static bool IsLicenseExpired()
      {
         // This returns true both when the key is marked expired and when a subscription key has
         // run out.
         return Host.IsLicenseExpired();
      }

      /// <summary>
      /// Проверяет, является ли время поддержки продукта истекшим.
      /// </summary>
      /// <returns>Значение true, если время поддержки продукта истекло.
      /// </returns>
      /// <remarks> Свойство будет иметь значение true, когда
      /// разработчик отметил, что лицензионный ключ является просроченным.
      /// Свойство имеет значение true так же и в том случае, если лицензионный
      /// ключ - это ключ подписки на продукт (FlexiPass) и время действия
      /// ключа подписки вышло. Свойство выдает истинный результат также
      /// в том случае, если время доступа к обновлениям продукта истекло.
      /// </remarks>
      public static bool IsSupportExpired()
      {
         // Besides an expired licence, this also returns true when access to updates has ended.
         return Host.IsSupportExpired();
      }

      /// <summary>
      /// Проверяет, был ли активирован продукт.
      /// </summary>
      /// <returns>Значение true, если программа активирована.</returns>
      public static bool IsSoftwareActivated()
      {
         return Host.IsSoftwareActivated();
      }

      /// <summary>
      /// Проверяет, был ли зарегистрирован продукт.
      /// </summary>
      /// <returns>Значение true, если программа зарегистрирована.</returns>
      public static bool IsSoftwareRegistered()
      {
         return Host.IsSoftwareRegistered();
      }

      /// <summary>
      /// Считывает размерность пробного периода.
      /// </summary>
      /// <param name="iDimension">Размерность из перечисления WeldaLio.Dimension.</param>
      /// <returns>Размерность продукта для видов "Time" и "Launch".</returns>
      public static int GetTrialUnitsCount(int iDimension)
      {
         // A C# cast from int to an enum does not check the value. Any int reaches Host as a
         // Dimension, including one that names no member.
         var dimension = (Dimension) iDimension;
         return Host.GetTrialUnitsCount(dimension);
      }

      /// <summary>
      /// Считывает количество дней пробного периода продукта.
      /// </summary>
      /// <returns>Количество дней пробного периода продукта.</returns>
      public static int GetTrialDaysCount()
      {
         return Host.GetTrialDaysCount();
      }

      /// <summary>
      /// Считвает оставшееся количество единиц пробного периода.
      /// </summary>
      /// <param name="iDimension">Размерность пробного периода, выраженная числом
      /// из перечисления WeldaLio.Dimension.
      /// </param>
      /// <returns>Оставшееся количество единиц пробного периода.</returns>
      public static int GetTrialUnitsLeftCount(int iDimension)
      {
         // The same unchecked cast from int to Dimension applies here as in GetTrialUnitsCount.
         var dimension = (Dimension) iDimension;
         return Host.GetTrialUnitsLeftCount(dimension);
      }

      /// <summary>
      /// Считывает количество оставшихся дней пробного периода.
      /// </summary>
      /// <returns>Количество оставшихся дней пробного периода.</returns>
      public static int GetTrialDaysLeftCount()
      {
         return Host.GetTrialDaysLeftCount();
      }

      /// <summary>
      /// Считывает количество запусков пробного периода типа Launch.
      /// </summary>
      /// <returns>Количество запусков пробного периода типа Launch.
      /// </returns>
      public static int GetTrialLaunchesCount()
      {
         return Host.GetTrialLaunchesCount();
      }

      /// <summary>
      /// Считывает количество оставшихся запусков пробного периода типа Launch.
      /// </summary>
      /// <returns>Количество оставшихся запусков пробного периода типа
      /// Launch.</returns>
      public static int GetTrialLaunchesLeftCount()
      {
         return Host.GetTrialLaunchesLeftCount();
      }

      /// <summary>
      /// Определяет, является ли перечисление пробного периода истекшим.
      /// </summary>
      /// <returns>
      /// Значение true, если перечисление пробного периода истекло, иначе - значение
      /// false.
      /// </returns>
      public static bool IsTrialElapsed()
      {
         return Host.IsTrialElapsed();
      }

      /// <summary>
      /// Возвращает продлевающую лицензионную ссылку на Интернет-магазин,
      /// по которой клиент может приобрести продлевающий код.
      /// </summary>
      /// <returns>Продлевающая лицензионная ссылка на Интернет-магазин.
      /// </returns>
      public static string GetRenewalPurchaseLink()
      {
         return Host.GetRenewalPurchaseLink();
      }

      /// <summary>
      /// Возвращает ссылку на продающую страницу, на которой можно приобрести продукт.
      /// </summary>
      /// <returns>Ссылка на продающую страницу.</returns>
      public static string GetBuyNowLink()
      {
         return Host.GetBuyNowLink();
      }

      /// <summary>
      /// Получает значение типа лицензии.
      /// </summary>
      /// <returns>Числовое значение типа лицензии.
      /// </returns>
      public static int GetLicenseType()
      {
         return Host.GetLicenseType();
      }

      /// <summary>
      /// Считывает код последней успешной регистрации.
      /// </summary>
      /// <returns>Код последней успешной регистрации.</returns>
      public static string GetLastUsedLicenseCode()
      {
         return Host.GetLastUsedLicenseCode();
      }

      /// <summary>
      /// Считывает количество дней срока
      /// действия лицензионного ключа.
      /// </summary>
      /// <returns>Количество дней срока действия лицензионного
      /// ключа.</returns>
      public static int GetLicenseExpirationDaysCount()
      {
         return Host.GetLicenseExpirationDaysCount();
      }

      /// <summary>
      /// Считывает количество дней, оставшихся до окончания срока
      /// действия лицензионного ключа.
      /// </summary>
      /// <returns>Количество дней до окончания срока действия лицензионного
      /// ключа.</returns>
      /// <remarks>При срок действия лицензионного ключа истек значение
      /// будет равно "0".</remarks>
      public static int GetLicenseExpirationDaysLeftCount()
      {
         // For an expired key this is documented to return 0, not a negative number.
         return Host.GetLicenseExpirationDaysLeftCount();
      }

      /// <summary>
      /// Считывание количества дней поддержки версий продукта.
      /// </summary>
      /// <returns>Количество дней поддержки версий продукта.</returns>
      public static int GetSupportExpirationDaysCount()
      {
         return Host.GetSupportExpirationDaysCount();
      }

      /// <summary>
      /// Считывание количества дней, оставшихся на получение последних
      /// версий продукта без дополнительной оплаты (что касается подписочных
      /// лицензий - то без дополнительной подписки).
      /// </summary>
      /// <returns>Количество дней поддержки версий продукта.</returns>
      public static int GetSupportExpirationDaysLeftCount()
      {
         return Host.GetSupportExpirationDaysLeftCount();
      }

      /// <summary>
      /// Считывает информацию о версии продукта.
      /// </summary>
      /// <returns>Версия продукта вида "1.1.0.0".</returns>
      public static string GetCurrentProductVersion()
      {
         return Host.GetCurrentProductVersion();
      }

      /// <summary>
      /// Считывает имя заказчика/владельца продукта.
      /// </summary>
      /// <returns>Имя заказчика/владельца продукта.</returns>
      public static string GetCustomerName()
      {
         return Host.GetCustomerName();
      }

      /// <summary>
      /// Считывает e-mail заказчика/владельца продукта.
      /// </summary>
      /// <returns>E-mail заказчика/владельца продукта.</returns>
      public static string GetCustomerEMail()
      {
         return Host.GetCustomerEMail();
      }

      /// <summary>
      /// Считывает действительный лицензионный ключ.
      /// </summary>
      /// <returns>Действительный лицензионный ключ.</returns>
      public static string GetLicenseCode()
      {
         return Host.GetLicenseCode();
      }

      /// <summary>
      /// Активация продукта через Интернет.
      /// </summary>
      /// <returns>Код выполнения активации продукта через Интернет.</returns>
      public static ClientActivationResponseCode ActivateSoftware()
      {
         // Online activation. For offline activation use CreateActivationRequestCertificate, then
         // UseActivationResponseCertificate.
         return Host.ActivateSoftware();
      }

      /// <summary>
      /// Регистрация программного продукта.
      /// </summary>
      /// <param name="licenseCode">Действительный ключ продукта.
      /// </param>
      /// <returns>Код регистрации программного продукта.</returns>
      public static ClientRegistrationResponseCode RegisterSoftware(string licenseCode)
      {
         // The licence code is passed to Host as given, with no trimming or normalizing here.
         return Host.RegisterSoftware(licenseCode);
      }

      /// <summary>
      /// Продлевает лицензионный ключ, используя информацию о продлевающем ключе
      /// и действительном лицензионном ключе.
      /// </summary>
      /// <param name="renewalCode">Код продления.</param>
      /// <param name="licenseCode">Действительный лицензионный ключ.</param>
      /// <returns>Результат продления ключа в виде кода продления ключа.
      /// </returns>
      public static ClientRenewalResponseCode RenewLicenseCode(
         string renewalCode,
         string licenseCode)
      {
         // Both the renewal code and the current valid licence code are required. The order of the
         // arguments matters.
         return Host.RenewLicenseCode(renewalCode, licenseCode);
      }

      /// <summary>
      /// Регистрирует e-mail-адрес заказчика в списке рассылки.
      /// </summary>
      /// <param name="emailAddress">e-mail-адрес заказчика.</param>
      /// <returns>Код результата регистрации e-mail-адреса
      /// для получения новостных рассылок.</returns>
      public ClientSubscribeForNewsResponseCode SubscribeForNews(string emailAddress)
      {
         // Unlike most members this is an instance method, yet it still uses the shared static
         // Host.
         return Host.SubscribeForNews(emailAddress);
      }

      /// <summary>
      /// Считывает дату активации продукта.
      /// </summary>
      /// <returns>Дата активации продукта.
      /// </returns>
      public static DateTime GetCurrentActivationDate()
      {
         return Host.GetCurrentActivationDate();
      }

      /// <summary>
      /// Считывает дату регистрации продукта.
      /// </summary>
      /// <returns>Дата регистрации продукта.</returns>
      public static DateTime GetCurrentRegistrationDate()
      {
         return Host.GetCurrentRegistrationDate();
      }

      /// <summary>
      /// Считывает дату первой регистрации продукта.
      /// </summary>
      /// <returns>Дата первой регистрации продукта.</returns>
      public static DateTime GetFirstRegistrationDate()
      {
         return Host.GetFirstRegistrationDate();
      }

      /// <summary>
      /// Считывает дату создания лицензионного ключа.
      /// </summary>
      /// <returns>Дата создания лицензионного ключа.</returns>
      public static DateTime GetOrderDate()
      {
         return Host.GetOrderDate();
      }

      /// <summary>
      /// Считывает дату окончания срока действия лицензионного ключа.
      /// </summary>
      /// <returns>Дата окончания срока действия лицензионного ключа.</returns>
      public static DateTime GetLicenseExpirationDate()
      {
         return Host.GetLicenseExpirationDate();
      }

      /// <summary>
      /// Считывает название продукта.
      /// </summary>
      /// <returns>Название продукта.</returns>
      public string GetProductName()
      {
         // This is an instance method, but it reads the same static Host as the static getters.
         return Host.GetProductName();
      }

      /// <summary>
      /// Считывает дату подписывания файла.
      /// </summary>
      /// <returns>Дата подписывания файла.</returns>
      public static DateTime GetProtectionDate()
      {
         return Host.GetProtectionDate();
      }

      /// <summary>
      /// Считывает дату истечения срока обновлений продукта (без дополнительной
      /// оплаты).
      /// </summary>
      /// <returns>Дата истечения срока обновлений продукта.</returns>
      public static DateTime GetSupportExpirationDate()
      {
         return Host.GetSupportExpirationDate();
      }

      /// <summary>
      /// Считывает последнюю версию продукта, которая была получена
      /// в рамках тарифного плана с оплатой.
      /// </summary>
      /// <returns>Последняя версия продукта вида 1.1.0.0.</returns>
      public static string GetSupportExpirationProductVersion()
      {
         return Host.GetSupportExpirationProductVersion();
      }

      /// <summary>
      /// Считывает версию MelreRix, который был использован
      /// для защиты файла.
      /// </summary>
      /// <returns>Версия MelreRix, который был использован для защиты
      /// файла.</returns>
      public static string GetMelreRixVersion()
      {
         return Host.GetMelreRixVersion();
      }

      /// <summary>
      /// Деактивация программы на сервере MelreRix.NET.
      /// </summary>
      /// <returns>Код возврата деактивации активированной программы.</returns>
      public static ClientDeactivateSoftwareResponseCode DeactivateSoftware()
      {
         return Host.DeactivateSoftware();
      }

      /// <summary>
      /// Отменяет регистрацию продукта на сервере MelreRix.NET.
      /// </summary>
      /// <returns>Код результата отмены регистрации.</returns>
      public static ClientDeregisterSoftwareResponseCode DeregisterSoftware()
      {
         return Host.DeregisterSoftware();
      }

      /// <summary>
      /// Отображает DEMO-окно активации.
      /// </summary>
      public static void ShowActivationWindow()
      {
         Host.ShowActivationWindow();
      }

      /// <summary>
      /// Отображает DEMO-окно регистрации.
      /// </summary>
      public static void ShowRegistrationWindow()
      {
         Host.ShowRegistrationWindow();
      }

      /// <summary>
      /// Отображает DEMO-окно продления лицензионного ключа.
      /// </summary>
      public static void ShowRenewalWindow()
      {
         Host.ShowRenewalWindow();
      }

      /// <summary>
      /// Создает запрос активации.
      /// </summary>
      /// <param name="filePathName">Путь для размещения запроса активации.</param>
      /// <returns>
      /// Результат создания запроса активации. Возвращаемые значения:
      /// RequestCreated - запрос создан;
      /// CannotCreateRequest - ошибка при создании запроса;
      /// ActivationCannotBePerformed - активация невозможна;
      /// AlreadyActivated - продукт уже активирован.
      /// </returns>
      public static ClientActivationRequestResponseCode CreateActivationRequestCertificate(
         string filePathName)
      {
         // Step one of offline activation: write the request file that is taken to the developer's
         // side. A return of AlreadyActivated means no file is needed.
         return Host.CreateActivationRequestCertificate(filePathName);
      }

      /// <summary>
      /// Использует ответный файл сертификата активации для завершения процесса активации.
      /// </summary>
      /// <param name="filePathName">Путь к ответному файлу сертификата активации.
      /// </param>
      /// <returns>Результат использования ответного файла сертификата активации.
      /// Возвращаемые значения:
      /// Succeed - активация выполнена успешно;
      /// CannotVerifyCertificateSignature - не верная цифровая подпись ответного
      /// файла;
      /// CannotCreateCertificate - ошибка при создании сертификата активации;
      /// ActivationCannotBePerformed - нельзя выполнить активацию;
      /// AlreadyActivated - продукт уже активирован.
      /// </returns>
      public static ClientActivationResponseCode UseActivationResponseCertificate(
         string filePathName)
      {
         // Step two: read the response file produced from the request. Its signature is checked,
         // and CannotVerifyCertificateSignature is returned when the check fails.
         return Host.UseActivationResponseCertificate(filePathName);
      }

      /// <summary>
      /// Создает запрос регистрации.
      /// </summary>
      /// <param name="filePathName">Путь для размещения запроса регистрации.</param>
      /// <param name="licenseCode">Лицензионный ключ продукта.</param>
      /// <returns>
      /// Результат создания запроса регистрации. Возвращаемые значения:
      /// RequestCreated - запрос на регистрацию создан;
      /// CannotCreateRequest - ошибка при создании запроса;
      /// NoRenewalCodeFound - не найден код продления;
      /// AlreadyRegistered - продукт уже зарегистрирован.
      /// </returns>
      public static ClientRegistrationRequestResponseCode CreateRegistrationRequestCertificate(
         string filePathName,
         string licenseCode)
      {
         // Step one of offline registration. The licence code goes into the request, so the
         // response step takes only a path.
         return Host.CreateRegistrationRequestCertificate(filePathName, licenseCode);
      }

      /// <summary>
      /// Использует ответный файл сертификата регистрации для завершения
      /// процесса регистрации.
      /// </summary>
      /// <param name="filePathName">Путь к ответному файлу сертификата регистрации.
      /// </param>
      /// <returns>Результат использования ответного файла сертификата регистрации.
      /// Возвращаемые значения:
      /// Succeed - регистрация выполнена успешно;
      /// CannotVerifyCertificateSignature - не верная цифровая подпись ответного
      /// файла;
      /// CannotCreateCertificate - ошибка при создании сертификата регистрации;
      /// NoRenewalCodeFound - не найден код продления;
      /// AlreadyRegistered - продукт уже зарегистрирован;
      /// RegistrationCannotBePerformed - нельзя выполнить регистрацию.
      /// </returns>
      public static ClientRegistrationResponseCode UseRegistrationResponseCertificate(
         string filePathName)
      {
         // Step two of offline registration. It must follow a request made on this computer with
         // CreateRegistrationRequestCertificate.
         return Host.UseRegistrationResponseCertificate(filePathName);
      }

      /// <summary>
      /// Создает запрос продления.
      /// </summary>
      /// <param name="filePathName">Путь для размещения запроса продления.</param>
      /// <param name="renewalCode">Код продления.</param>
      /// <param name="licenseCode">Действительный лицензионный код.</param>
      /// <returns>
      /// Результат создания запроса продления. Возвращаемые значения:
      /// RequestCreated - запрос на продление создан;
      /// CannotCreateRequest - ошибка при создании запроса;
      /// CannotPerformRenewal - нельзя выполнить продление.
      /// </returns>
      public static ClientRenewalRequestResponseCode CreateRenewalRequestCertificate(
         string filePathName,
         string renewalCode,
         string licenseCode)
      {
         // Step one of offline renewal. Both codes are written into the request, in the same order
         // as in RenewLicenseCode.
         return Host.CreateRenewalRequestCertificate(
            filePathName,
            renewalCode,
            licenseCode);
      }

      /// <summary>
      /// Использует ответный файл сертификата продления для завершения
      /// процесса продления.
      /// </summary>
      /// <param name="filePathName">Путь к ответному файлу сертификата
      /// продления.</param>
      /// <returns>Результат использования ответного файла сертификата продления.
      /// Возвращаемые значения:
      /// Succeed - продление выполнено успешно;
      /// CannotVerifyCertificateSignature - не верная цифровая подпись
      /// ответного файла;
      /// CannotCreateCertificate - ошибка при создании сертификата продления;
      /// CannotPerformRenewal - нельзя выполнить продление.
      /// </returns>
      public static ClientRenewalResponseCode UseRenewalResponseCertificate(
         string filePathName)
      {
         // Step two of offline renewal. It uses the response file made from the request above.
         return Host.UseRenewalResponseCertificate(filePathName);
      }

      /// <summary>
      /// Проверка обновлений.
      /// </summary>
      /// <param name="productUpdatesXml">XML данные с обновлением.</param>
      /// <param name="responseMessage">Сообщение об ответе.</param>
      /// <returns>Код ответа на запрос проверки наличия обновлений продукта.
      /// </returns>
      public static ClientCheckUpdatesResponseCode CheckForUpdates(
         out string productUpdatesXml,
         out string responseMessage)
      {
         // Both out values are assigned by Host, whatever the response code.
         return Host.CheckForUpdates(out productUpdatesXml, out responseMessage);
      }

      /// <summary>
      /// Получает значение, определяющее что необходимо делать
      /// при обнаружении изменения контрольной суммы защищенного файла.
      /// </summary>
      /// <returns>Значение true, если необходимо блокировать работу
      /// приложения, false - в противном случае.</returns>
      public bool DoBlockWhenChecksumChanged()
      {
         // An instance method, but it reads the same shared Host.
         return Host.DoBlockWhenChecksumChanged();
      }
   }
}
