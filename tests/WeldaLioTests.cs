/*
 * Checks value equality of LicenseInfo and PlatformBindings, order and licence code checks, the
 * text, MD5, date and RSA helpers, and the protected field helpers of OfflineCodeGeneratorBase,
 * reached through a nested subclass. It also covers two forms, FormMessageBox and
 * FormAssignedPlatforms, whose buttons are clicked from Shown handlers so ShowDialog returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using WeldaLio;
using WeldaLio.Bo;
using WeldaLio.Bo.Core;
using WeldaLio.Services;
using WeldaLio.Services.Encryption;
using Xunit;

public class WeldaLioTests
{
    /// <summary>
    /// Only the machine binding code and the Computer display code vary between calls, so the
    /// equality tests can change one of them at a time.
    /// </summary>
    private static PlatformBindings Bindings(string machine, string display)
    {
        return new PlatformBindings
        {
            PlatformType = PlatformType.WindowsDesktop,
            BindingCodes = new[] { new BindingCode { Key = "Machine", Code = machine } },
            DisplayCodes = new[] { new DisplayCode { Key = "Computer", Code = display }, new DisplayCode { Key = "User", Code = "u" } }
        };
    }

    [Fact]
    public void LicenseInfoAndPlatformBindingsCompareByValue()
    {
        // a and b differ in FirstRegistrationDate and in the version text, yet compare equal. They
        // also stay equal when b's version is null, and become unequal only once both version
        // parts change.
        var a = new LicenseInfo { LicenseCode = "L1", LicenseValidationDays = 3, SupportExpiresByProductVersionExpiresOn = new PublicProductVersionShort("2.0", "20") };
        var b = new LicenseInfo { LicenseCode = "L1", LicenseValidationDays = 3, FirstRegistrationDate = DateTime.Now, SupportExpiresByProductVersionExpiresOn = new PublicProductVersionShort("2.0 beta", "20") };
        Assert.True(a == b);
        b.SupportExpiresByProductVersionExpiresOn = null;
        Assert.True(a.Equals(b));
        b.SupportExpiresByProductVersionExpiresOn = new PublicProductVersionShort("2.1", "21");
        Assert.False(a.Equals(b));
        Assert.True(a != new LicenseInfo { LicenseCode = "L2", LicenseValidationDays = 3 });
        Assert.False(a.Equals(null));

        // Different display codes still compare equal, while a different machine code does not.
        // Two empty instances are equal, but an empty one does not equal a filled one.
        Assert.True(Bindings("m1", "x") == Bindings("m1", "y"));
        Assert.False(Bindings("m1", "x").Equals(Bindings("m2", "x")));
        Assert.True(new PlatformBindings() == new PlatformBindings());
        Assert.False(new PlatformBindings().Equals(Bindings("m1", "x")));
    }

    [Fact]
    public void OrderCodeValidationChecksPrefixesLengthAndChecksum()
    {
        // Null, the short "9PG-1" and a 128-character code are rejected.
        Assert.False(OrderCodeValidation.VerifyCode(null));
        Assert.False(OrderCodeValidation.VerifyCode("9PG-1"));
        Assert.False(OrderCodeValidation.VerifyCode("9PG-" + new string('1', 124)));
        Assert.True(OrderCodeValidation.VerifyCode("TRIAL-CODE-1"));
        // VerifyCode accepts the 9PG and 9PX prefixes but not 8PG, which only VerifyOrder accepts.
        // Changing the last character of a valid code makes it fail.
        Assert.True(OrderCodeValidation.VerifyCode("9PG-ABC1-ZZ"));
        Assert.True(OrderCodeValidation.VerifyCode("9PX-ABC1-ZZ"));
        Assert.False(OrderCodeValidation.VerifyCode("8PG-ABC1-ZZ"));
        Assert.True(OrderCodeValidation.VerifyOrder("8PG-ABC1-ZZ"));
        Assert.False(OrderCodeValidation.VerifyOrder("9PX-ABC1-ZZ"));
        Assert.True(OrderCodeValidation.VerifyCode("9PG-ABC2-B44C8459"));
        Assert.False(OrderCodeValidation.VerifyCode("9PG-ABC2-B44C8458"));
        Assert.True(OrderCodeValidation.IsOrderSuitable("1234567890"));
    }

    [Fact]
    public void TextAndHashServices()
    {
        // Upper case letters are accepted. An address with no dot after the @, or an empty one, is
        // not.
        Assert.True(TextValidation.IsEmailValid("John.Smith@Example.com"));
        Assert.False(TextValidation.IsEmailValid("john@example"));
        Assert.False(TextValidation.IsEmailValid(""));

        // The hash comes back as a 24-character Base64 string, and IsEqual compares it
        // case-sensitively, so the lower-cased form fails.
        Assert.Equal("XUFAKrxLKna5cZ2REBfFkg==", Md5Service.GetHash("hello", Encoding.ASCII));
        Assert.True(Md5Service.IsEqual(Encoding.ASCII.GetBytes("hello"), "XUFAKrxLKna5cZ2REBfFkg=="));
        Assert.False(Md5Service.IsEqual("hello", Encoding.ASCII, "xufakrxlkna5cz2rebfFkg=="));

        // Normalizing decodes &lt; and &gt;, denormalizing encodes them again, and null passes
        // through.
        Assert.Equal("<A>", OrderCodeNormalizer.NormalizeString("&lt;A&gt;"));
        Assert.Equal("&lt;A&gt;", OrderCodeNormalizer.DenormalizeString("<A>"));
        Assert.Null(OrderCodeNormalizer.NormalizeString(null));

        Assert.Equal("20261214", DateFormat.GetDateString(new DateTime(2026, 12, 14, 23, 0, 0, DateTimeKind.Utc)));
        // A null date gives an empty string.
        Assert.Equal(string.Empty, DateFormat.GetDateString(null));
    }

    [Fact]
    public void RsaServiceRoundTripsDataAndKeys()
    {
        RsaKey key = RsaService.CreateRsaKey();
        // The public key is built from the Exponent and Modulus of the full key. Encrypting with
        // it and decrypting with the full key must return the same bytes.
        var publicKey = new RsaPublicKey { Exponent = key.Exponent, Modulus = key.Modulus };
        byte[] secret = Encoding.UTF8.GetBytes("secret");
        Assert.Equal(secret, RsaService.Decrypt(RsaService.Encrypt(secret, publicKey), key));

        RsaKey fromBlob;
        // Each export and import pair is checked by one part of the key: D for the blob, Modulus
        // and a public-key round trip for the Base64 file, P for the plain file.
        Assert.True(RsaService.ImportKey(RsaService.ExportKey(key), out fromBlob));
        Assert.Equal(key.D, fromBlob.D);

        string file = Path.GetTempFileName();
        try
        {
            RsaService.ExportKeyToFileBase64(file, key);
            RsaKey fromFile;
            Assert.True(RsaService.ImportKeyFromFileBase64(file, out fromFile));
            Assert.Equal(key.Modulus, fromFile.Modulus);
            RsaService.ExportKeyToFileBase64(file, publicKey);
            RsaPublicKey publicFromFile;
            Assert.True(RsaService.ImportKeyFromFileBase64(file, out publicFromFile));
            Assert.Equal(secret, RsaService.Decrypt(RsaService.Encrypt(secret, publicFromFile), key));
            RsaService.ExportKeyToFile(file, key);
            Assert.True(RsaService.ImportKeyFromFile(file, out fromFile));
            Assert.Equal(key.P, fromFile.P);
        }
        finally
        {
            File.Delete(file);
        }
        // Once the file is deleted, importing fails and sets the out key to null.
        Assert.False(RsaService.ImportKeyFromFile(file, out fromBlob));
        Assert.Null(fromBlob);
    }

    /// <summary>
    /// The subclass exists only to call the protected static helpers of OfflineCodeGeneratorBase.
    /// </summary>
    private sealed class OfflineCode : OfflineCodeGeneratorBase
    {
        public static string Body(DateTime? date, long? number, string text)
        {
            // In the test, "a;bcd" becomes "a,b": the semicolon, which separates fields here,
            // turns into a comma and the value is cut to 3 characters. Null values come out empty.
            return ToDateString(date) + ";" + ToNumberString(number) + ";" + NormalizeBodyValue(text, 3);
        }

        public static object[] Read(string date, string number)
        {
            // An empty date gives null from GetDateNullable but the current time from GetDate. A
            // dashed date makes the read throw FormatException.
            return new object[] { GetDateNullable(date), GetNumberNullable(number), GetDate(date) };
        }
    }

    [Fact]
    public void OfflineCodeGeneratorBaseWritesAndReadsFields()
    {
        Assert.Equal("20261214;-42;a,b", OfflineCode.Body(new DateTime(2026, 12, 14), -42, "a;bcd"));
        Assert.Equal(";;", OfflineCode.Body(null, null, null));
        object[] read = OfflineCode.Read("20261214", "42");
        Assert.Equal(new DateTime(2026, 12, 14), read[0]);
        Assert.Equal(42L, read[1]);
        read = OfflineCode.Read("", "");
        Assert.Null(read[0]);
        Assert.Null(read[1]);
        Assert.True(Math.Abs(((DateTime)read[2] - DateTime.Now).TotalMinutes) < 1);
        Assert.Throws<FormatException>(() => OfflineCode.Read("2026-12-14", null));
    }

    [Fact]
    public void FormMessageBoxShowsTextAndClosesWithOk()
    {
        // The second argument becomes the caption and the first goes into a label. Its single
        // button closes the box with DialogResult.OK.
        using (var box = new FormMessageBox("Trial expired", "Product", false))
        {
            Assert.Equal("Product", box.Text);
            Assert.Contains(box.Controls.OfType<Label>(), l => l.Text == "Trial expired");
            box.Shown += (s, e) => box.Controls.OfType<Button>().Single().PerformClick();
            Assert.Equal(DialogResult.OK, box.ShowDialog());
        }
    }

    [Fact]
    public void FormAssignedPlatformsReturnsTheRemovedRows()
    {
        PlatformBindings[] assigned = { Bindings("m1", "PC-1"), Bindings("m2", "PC-2"), Bindings("m3", "PC-3") };
        using (var form = new FormAssignedPlatforms(assigned, false))
        {
            form.Shown += (s, e) =>
            {
                var list = form.Controls.OfType<ListView>().Single();
                Assert.Equal(new[] { "PC-1", "PC-2", "PC-3" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("Computer", list.Columns[0].Text);
                Assert.Empty(form.GetPlatformsToUnbind());

                list.Items[1].Selected = true;
                // OnKeyDown is protected, so it is called by reflection to press Delete on the
                // selected second row, which queues assigned[1] for unbinding.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(list, new object[] { new KeyEventArgs(Keys.Delete) });
                Assert.Equal(new[] { assigned[1] }, form.GetPlatformsToUnbind());

                // After the button with empty text is clicked, assigned[0] joins the list ahead of
                // assigned[1]. Unbind then closes the form with OK.
                form.Controls.OfType<Button>().Single(b => b.Text == "").PerformClick();
                Assert.Equal(new[] { assigned[0], assigned[1] }, form.GetPlatformsToUnbind());
                form.Controls.OfType<Button>().Single(b => b.Text == "Unbind").PerformClick();
            };
            Assert.Equal(DialogResult.OK, form.ShowDialog());
        }
    }
}
