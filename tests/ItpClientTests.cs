/*
 * Checks the licensing client ItpClient against LicenseServerStandIn, which refuses every request.
 * LicensingFixture runs once for the class: it points XDG_DATA_HOME at a new empty folder, starts
 * the server on port 8731 and loads the client, so every test shares one server and one loaded
 * client. Online calls, offline request and answer files, malformed codes and an unlicensed
 * machine's state are each checked. Message boxes the client raises are closed by a WinForms timer
 * in ClosingBoxes, which records their label texts in _boxes so a test can compare their order.
 * Two tests start ProtectedApp.exe under mono as a separate process, one of them after changing a
 * copy of it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using WeldaLio;
using WeldaLio.Constants;
using WeldaLio.Services.Encryption;
using Xunit;

/// <summary>
/// The licence-server stand-in on this machine, a data folder of the tests' own, and the client
/// loaded as the example protected program loads it.
/// </summary>
public class LicensingFixture
{
    public LicensingFixture()
    {
        // The variable is process-wide and set before the server thread starts and Load runs, so
        // both see a folder that is unique to this run and starts empty.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
        // IsBackground keeps this thread from holding the test process open after the tests
        // finish. The port must match the address OfflinePair posts to.
        new Thread(() => LicenseServerStandIn.Main(new[] { "8731" })) { IsBackground = true }.Start();
        ItpClient.Load();
    }
}

/// <summary>
/// xUnit builds one LicensingFixture for all tests in this class but a new ItpClientTests instance
/// for each test, so _boxes starts empty in every test.
/// </summary>
public class ItpClientTests : IClassFixture<LicensingFixture>
{
    /// <summary>
    /// WeldaLioTests shows that VerifyCode accepts this code and rejects it once its last character
    /// is changed, which MalformedCodesAreRejectedBeforeAnyRequest relies on.
    /// </summary>
    private const string License = "9PG-ABC2-B44C8459";
    private const string Renewal = "9PX-REN1-ZZ";
    /// <summary>
    /// The text each refusal shows in its message box, compared against _boxes.
    /// </summary>
    private const string Refused = "Refused: this licence server stand-in refuses every request.";
    private readonly List<string> _boxes = new List<string>();

    /// <summary>
    /// Runs a call, closing each message box it shows with its OK button, as a user would.
    /// </summary>
    private T ClosingBoxes<T>(Func<T> call)
    {
        // A WinForms timer ticks through the message loop, so it fires only while the call pumps
        // messages, as a modal box does. It checks every 100 ms.
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            // ToList takes a copy first, because clicking OK closes the form and changes
            // Application.OpenForms during the loop.
            foreach (FormMessageBox box in Application.OpenForms.OfType<FormMessageBox>().ToList())
            {
                // Single throws unless the box has exactly one label and one button.
                _boxes.Add(box.Controls.OfType<Label>().Single().Text);
                box.Controls.OfType<Button>().Single().PerformClick();
            }
        };
        timer.Start();
        try
        {
            return call();
        }
        finally
        {
            // Disposing stops the timer even when the call throws, so no tick can close a box
            // raised by a later call.
            timer.Dispose();
        }
    }

    [Fact]
    public void LoadsAndInitializes()
    {
        // InitAsync returns before initialization ends. The loop polls up to 100 times at 50 ms,
        // about 5 seconds, before asserting.
        ItpClient.InitAsync();
        for (int i = 0; i < 100 && !ItpClient.IsInitialized(); i++)
            Thread.Sleep(50);
        Assert.True(ItpClient.IsInitialized());
        Assert.Equal("Example Product", new ItpClient().GetProductName());
        Assert.Equal("1.0", ItpClient.GetCurrentProductVersion());
        Assert.Equal(new DateTime(2026, 12, 1), ItpClient.GetProtectionDate());
        Assert.Equal("http://vendor-portal.example/Prices", ItpClient.GetBuyNowLink());
        Assert.False(new ItpClient().DoBlockWhenChecksumChanged());
        // The reported version must be the version of the assembly that contains ItpClient.
        Assert.Equal(typeof(ItpClient).Assembly.GetName().Version.ToString(), ItpClient.GetMelreRixVersion());
    }

    [Fact]
    public void MachineWithoutLicenceHasNoState()
    {
        // Nothing is stored for this data folder: every flag is false except IsTrialElapsed,
        // counts are -1, dates are DateTime.MinValue and strings are empty.
        Assert.False(ItpClient.IsSoftwareActivated());
        Assert.False(ItpClient.IsSoftwareRegistered());
        Assert.True(ItpClient.IsTrialElapsed());
        Assert.False(ItpClient.IsLicenseExpired());
        Assert.False(ItpClient.IsSupportExpired());
        Assert.Equal(-1, ItpClient.GetTrialDaysCount());
        Assert.Equal(-1, ItpClient.GetTrialDaysLeftCount());
        // The unit is passed as the int value of Dimension.
        Assert.Equal(-1, ItpClient.GetTrialUnitsLeftCount((int)Dimension.Hours));
        Assert.Equal(-1, ItpClient.GetTrialLaunchesLeftCount());
        Assert.Equal(-1, ItpClient.GetLicenseType());
        Assert.Equal(-1, ItpClient.GetLicenseExpirationDaysLeftCount());
        Assert.Equal(-1, ItpClient.GetSupportExpirationDaysCount());
        Assert.Equal(DateTime.MinValue, ItpClient.GetCurrentActivationDate());
        Assert.Equal(DateTime.MinValue, ItpClient.GetCurrentRegistrationDate());
        Assert.Equal(DateTime.MinValue, ItpClient.GetLicenseExpirationDate());
        Assert.Equal(DateTime.MinValue, ItpClient.GetOrderDate());
        Assert.Equal(string.Empty, ItpClient.GetLicenseCode());
        Assert.Equal(string.Empty, ItpClient.GetCustomerName());
        Assert.Equal(string.Empty, ItpClient.GetSupportExpirationProductVersion());
    }

    [Fact]
    public void OnlineCallsAreRefusedByTheLicenceServer()
    {
        // Each online call reaches the server, is refused, returns ProjectIsBlocked and shows one
        // box with the Refused text. The method group serves as Func<T>.
        Assert.Equal(ClientActivationResponseCode.ProjectIsBlocked, ClosingBoxes(ItpClient.ActivateSoftware));
        Assert.Equal(ClientRegistrationResponseCode.ProjectIsBlocked, ClosingBoxes(() => ItpClient.RegisterSoftware(License)));
        Assert.Equal(ClientRenewalResponseCode.ProjectIsBlocked, ClosingBoxes(() => ItpClient.RenewLicenseCode(Renewal, License)));
        Assert.Equal(new[] { Refused, Refused, Refused }, _boxes);
        Assert.False(ItpClient.IsSoftwareActivated());
        Assert.False(ItpClient.IsSoftwareRegistered());

        string xml, message;
        // This call runs outside ClosingBoxes, so it must show no box. It answers WrongRequest
        // with empty XML and a bracketed message code.
        Assert.Equal(ClientCheckUpdatesResponseCode.WrongRequest, ItpClient.CheckForUpdates(out xml, out message));
        Assert.Equal(string.Empty, xml);
        Assert.Equal("[550916707]", message);
    }

    [Fact]
    public void MalformedCodesAreRejectedBeforeAnyRequest()
    {
        Assert.Equal(ClientRegistrationResponseCode.WrongLicenseCode, ClosingBoxes(() => ItpClient.RegisterSoftware("9PG-ABC2-B44C8458")));
        Assert.Equal(ClientRenewalResponseCode.WrongRenewalCode, ClosingBoxes(() => ItpClient.RenewLicenseCode("bad", License)));
        Assert.Equal(ClientRenewalResponseCode.WrongLicenseCode, ClosingBoxes(() => ItpClient.RenewLicenseCode(Renewal, "8PG-ABC1-ZZ")));
        Assert.Equal(new[] { "The licence code is not valid.", "[550916900]", "[550916943]" }, _boxes);
    }

    [Fact]
    public void SubscribeForNewsChecksTheAddressFirst()
    {
        // An address with no dot after the @ fails IsEmailValid and returns WrongEmail. A
        // well-formed address reaches the server, whose refusal comes back as WrongRequest.
        Assert.Equal(ClientSubscribeForNewsResponseCode.WrongEmail, ClosingBoxes(() => new ItpClient().SubscribeForNews("john@example")));
        Assert.Equal(ClientSubscribeForNewsResponseCode.WrongRequest, ClosingBoxes(() => new ItpClient().SubscribeForNews("john.smith@example.com")));
        Assert.Equal(new[] { "[550916761]", Refused }, _boxes);
    }

    [Fact]
    public void NothingToDeactivateOrDeregister()
    {
        // With nothing stored, both calls return their nothing-there codes and show no box, since
        // neither is wrapped in ClosingBoxes.
        Assert.Equal(ClientDeactivateSoftwareResponseCode.NotActivated, ItpClient.DeactivateSoftware());
        Assert.Equal(ClientDeregisterSoftwareResponseCode.LicenseNotFound, ItpClient.DeregisterSoftware());
    }

    /// <summary>
    /// Writes the request file, refuses a missing answer file, then uses the stand-in's answer to
    /// the request file.
    /// </summary>
    private TCode OfflinePair<TCode>(Func<string, Enum> createRequest, Func<string, TCode> useAnswer, string requestName)
    {
        // GetTempFileName creates an empty file that the request overwrites. The answer path only
        // gets ".answer" appended, so no answer file exists yet.
        string request = Path.GetTempFileName();
        string answer = request + ".answer";
        // createRequest returns Enum so one helper can serve three different request-code enums.
        // The result is compared by name.
        Assert.Equal("Ok", createRequest(request).ToString());
        Assert.Contains("<" + requestName, File.ReadAllText(request));
        // Using a missing answer file returns WrongRequest without a box, so no ClosingBoxes is
        // needed here.
        Assert.Equal("WrongRequest", useAnswer(answer).ToString());
        // UploadData POSTs the request bytes to the server from the fixture, and the bytes it
        // returns become the answer file.
        using (var client = new WebClient())
            File.WriteAllBytes(answer, client.UploadData("http://127.0.0.1:8731/", File.ReadAllBytes(request)));
        // The server's answer carries the refusal, which shows a box, so this call is wrapped.
        return ClosingBoxes(() => useAnswer(answer));
    }

    [Fact]
    public void OfflinePairsAreRefused()
    {
        Assert.Equal(ClientActivationResponseCode.ProjectIsBlocked,
            OfflinePair(path => ItpClient.CreateActivationRequestCertificate(path), ItpClient.UseActivationResponseCertificate, "ActivationRequest"));
        Assert.Equal(ClientRegistrationResponseCode.ProjectIsBlocked,
            OfflinePair(path => ItpClient.CreateRegistrationRequestCertificate(path, License), ItpClient.UseRegistrationResponseCertificate, "RegistrationRequest"));
        // Creating the registration request records the licence code, and the code is still
        // readable even though registration was refused.
        Assert.Equal(License, ItpClient.GetLastUsedLicenseCode());
        Assert.Equal(ClientRenewalResponseCode.ProjectIsBlocked,
            OfflinePair(path => ItpClient.CreateRenewalRequestCertificate(path, Renewal, License), ItpClient.UseRenewalResponseCertificate, "RenewalRequest"));
        Assert.Equal(new[] { Refused, Refused, Refused }, _boxes);
        Assert.False(ItpClient.IsSoftwareActivated());
        Assert.False(ItpClient.IsSoftwareRegistered());

        // Malformed codes are already rejected when the request file is created, with the
        // request-specific result enums.
        Assert.Equal(ClientRegistrationRequestResponseCode.WrongLicenseCode, ItpClient.CreateRegistrationRequestCertificate(Path.GetTempFileName(), "bad"));
        Assert.Equal(ClientRenewalRequestResponseCode.WrongRenewalCode, ItpClient.CreateRenewalRequestCertificate(Path.GetTempFileName(), "bad", License));
    }

    private static string Run(string folder, params string[] arguments)
    {
        // The exe path is quoted so a folder containing spaces stays one argument. The extra
        // arguments are joined unquoted.
        var start = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "ProtectedApp.exe") + "\" " + string.Join(" ", arguments))
        {
            UseShellExecute = false,
            RedirectStandardOutput = true
        };
        using (Process process = Process.Start(start))
        {
            // Reading all output before WaitForExit keeps the child from blocking on a full output
            // pipe.
            string output = process.StandardOutput.ReadToEnd();
            // The program must end within 60 seconds and exit with code 0, even when the checksum
            // check stops it.
            Assert.True(process.WaitForExit(60000));
            Assert.Equal(0, process.ExitCode);
            return output;
        }
    }

    [Fact]
    public void ExampleRunsALicensingArgument()
    {
        string folder = AppDomain.CurrentDomain.BaseDirectory;
        Assert.Contains("Product: Example Product", Run(folder));
        // With no argument the program prints the product name. The -watermark argument makes it
        // print a watermark line first.
        Assert.StartsWith("Example Product watermark", Run(folder, "-watermark"));
    }

    [Fact]
    public void ChecksumBlockingEndsTheProgramOnAChangedFile()
    {
        // The test works on a copy so the files in the build folder are never changed.
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
        string exe = Path.Combine(folder, "ProtectedApp.exe");
        string settings = Path.Combine(folder, "ProjectOptionsManualProtection.xml");
        // This turns ChecksumChanged on and adds a Checksum element after </Watermark> with the
        // Md5Service hash of the unchanged exe. Both Replace calls depend on the exact text in the
        // settings file.
        File.WriteAllText(settings, File.ReadAllText(settings)
            .Replace("<ChecksumChanged>false", "<ChecksumChanged>true")
            .Replace("</Watermark>", "</Watermark><Checksum>" + Md5Service.GetHash(File.ReadAllBytes(exe)) + "</Checksum>"));
        // The exe still matches the stored hash, so the program runs normally.
        Assert.Contains("Product: Example Product", Run(folder));

        // Appending bytes changes the hash. The program then prints nothing but still exits with
        // 0, which Run asserts.
        File.AppendAllText(exe, "changed");
        Assert.Equal(string.Empty, Run(folder));
        // This is reached only if every assertion passed, so a failed run leaves the copied folder
        // behind.
        Directory.Delete(folder, true);
    }
}
