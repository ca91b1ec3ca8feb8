/*
 * Checks small helpers: byte-pattern search, trial unit scaling, enum mapping with its fallbacks,
 * coloured text in a RichTextBox, ThreadRunner start, cancel and retire, and form localization.
 * The assembly attribute here turns off parallel test runs for the whole test assembly. Tests that
 * share process state therefore never overlap, such as the ItpClient fixture, the static Folders
 * cache and open WinForms forms.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using WeldaLio.Constants;
using Xunit;
using PluginsXml = WeldaLio.Bo.PluginsXml;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PartTests
{
    [Fact]
    public void ByteArraySearchFindsAndExtracts()
    {
        byte[] data = { 9, 1, 2, 7, 7, 7, 7, 7, 3, 4, 1, 2, 5, 6, 3, 4 };
        // The bytes 3 and 4 first stand together at indexes 8 and 9. The pair 4 then 9 never
        // occurs, giving -1.
        Assert.Equal(8, ByteArraySearch.IndexOf(data, new byte[] { 3, 4 }));
        Assert.Equal(-1, ByteArraySearch.IndexOf(data, new byte[] { 4, 9 }));
        // The end marker after the first start marker is too far away, so the second start marker is taken.
        Assert.Equal(new byte[] { 5, 6 }, ByteArraySearch.ExtractBetween(data, new byte[] { 1, 2 }, new byte[] { 3, 4 }, 1));
        // Without the start marker there is nothing to extract, and the result is null.
        Assert.Null(ByteArraySearch.ExtractBetween(data, new byte[] { 8, 8 }, new byte[] { 3, 4 }, 1));
    }

    [Fact]
    public void TrialHelperKeysScaleAndConvert()
    {
        // Keys are listed per language, English first and the Russian key at index 4. A Language
        // value outside the enum gives an empty list.
        Assert.Equal("EnglishKey1", TrialHelper.GetLanguageResourceKeys(Language.English)[0]);
        Assert.Equal("RussianKey5", TrialHelper.GetLanguageResourceKeys(Language.Russian)[4]);
        Assert.Empty(TrialHelper.GetLanguageResourceKeys((Language)7));
        // A day is 1440 minutes, so 2 days give 2880 and 2 weeks give 20160. A month counts as
        // 43800 minutes.
        Assert.Equal(2880, TrialHelper.ScaleToMinutes(2, Dimension.Days));
        Assert.Equal(20160, TrialHelper.ScaleToMinutes(2, Dimension.Weeks));
        Assert.Equal(43800, TrialHelper.ScaleToMinutes(1, Dimension.Months));
        Assert.Equal(1, TrialHelper.ConvertFromMinutes(43800, Dimension.Months));
        // Conversion back rounds down: 90 minutes give 1 hour and 1439 minutes give 0 days.
        Assert.Equal(1, TrialHelper.ConvertFromMinutes(90, Dimension.Hours));
        Assert.Equal(0, TrialHelper.ConvertFromMinutes(1439, Dimension.Days));
    }

    [Fact]
    public void PluginEnumMapperRoundTripsAndFallsBack()
    {
        foreach (PopupType popup in Enum.GetValues(typeof(PopupType)))
        {
            if (popup != PopupType.All)
                Assert.Equal(popup, PluginEnumMapper.ToConstantsPopupType(PluginEnumMapper.ToPluginPopupType(popup)));
        }
        foreach (ModuleType module in Enum.GetValues(typeof(ModuleType)))
            Assert.Equal(module, PluginEnumMapper.ToConstantsModuleType(PluginEnumMapper.ToPluginModuleType(module)));
        Assert.Equal(PluginsXml.PlatformType.WindowsUser, PluginEnumMapper.ToPluginPlatformType(WeldaLio.Bo.PlatformType.WindowsUser));
        Assert.Equal(PluginsXml.PlatformType.WindowsU3, PluginEnumMapper.ToPluginPlatformType(WeldaLio.Bo.PlatformType.WindowsU3));
        Assert.Equal(PluginsXml.ProtectionScheme.Offline, PluginEnumMapper.ToPluginProtectionScheme(WeldaLio.Bo.ProtectionScheme.Offline));
        Assert.Equal(PluginsXml.ProtectionScheme.Online, PluginEnumMapper.ToPluginProtectionScheme(WeldaLio.Bo.ProtectionScheme.Online));

        // Fallbacks: PopupType.All gives TrialActivationDirectly, Android gives WindowsDesktop,
        // undefined scheme 9 gives SemiOnline and undefined module 9 gives Native.
        Assert.Equal(PluginsXml.PopupType.TrialActivationDirectly, PluginEnumMapper.ToPluginPopupType(PopupType.All));
        Assert.Equal(PluginsXml.PlatformType.WindowsDesktop, PluginEnumMapper.ToPluginPlatformType(WeldaLio.Bo.PlatformType.Android));
        Assert.Equal(PluginsXml.ProtectionScheme.SemiOnline, PluginEnumMapper.ToPluginProtectionScheme((WeldaLio.Bo.ProtectionScheme)9));
        Assert.Equal(ModuleType.Native, PluginEnumMapper.ToConstantsModuleType((PluginsXml.ModuleType)9));
    }

    [Fact]
    public void RichTextBoxHelperColoursOnlyTheAppendedText()
    {
        using (var box = new RichTextBox())
        {
            box.AppendText("plain ");
            RichTextBoxHelper.AppendColoredText(box, "red", Color.Red);
            // The text is "plain red", length 9, so index 7 is the "e" of "red" and must be red.
            // Index 1, inside "plain", keeps the box's ForeColor.
            box.Select(box.TextLength - 2, 1);
            Assert.Equal(Color.Red.ToArgb(), box.SelectionColor.ToArgb());
            box.Select(1, 1);
            Assert.Equal(box.ForeColor.ToArgb(), box.SelectionColor.ToArgb());
        }
    }

    [Fact]
    public void ThreadRunnerStartsCancelsAndRetires()
    {
        var runner = new ThreadRunner();
        var seen = new ManualResetEvent(false);
        // The body polls IsCancelRequested every 5 ms and sets seen once cancelled. While it runs,
        // a second Start returns false.
        Assert.True(runner.Start(() => { while (!runner.IsCancelRequested()) Thread.Sleep(5); seen.Set(); }));
        Assert.Equal(10, runner.GetToken().Length);
        Assert.True(runner.IsRunning());
        Assert.False(runner.Start(() => { }));
        runner.RequestCancel();
        Assert.True(seen.WaitOne(5000));
        Assert.False(ThreadRunner.WaitForInterval(runner, 1000, 10));
        while (runner.IsRunning()) Thread.Sleep(5);

        // This body sleeps 10 seconds and never checks for cancellation. RetireCurrent(true) still
        // returns true and leaves nothing running. With nothing running, RetireCurrent(false)
        // returns false.
        Assert.True(runner.Start(() => Thread.Sleep(10000)));
        Assert.True(runner.RetireCurrent(true));
        Assert.False(runner.IsRunning());
        Assert.False(runner.RetireCurrent(false));
    }

    [Fact]
    public void FormLocalizerAppliesTextsAndToolTips()
    {
        using (var form = new LocalizedForm())
        {
            // The invariant culture reads the neutral texts from LocalizedForm.resx, down to the
            // nested menu item. The form text and button text are checked only after ApplyToolTips
            // has also run.
            FormLocalizer.ApplyFormResources(form, CultureInfo.InvariantCulture);
            Assert.Equal("Localized title", form.Title.Text);
            Assert.Equal("Localized file", form.Menu.MenuItems[0].Text);
            Assert.Equal("Localized open", form.Menu.MenuItems[0].MenuItems[0].Text);
            var toolTip = new ToolTip();
            FormLocalizer.ApplyToolTips(form, toolTip);
            Assert.Equal("Localized form", form.Text);
            Assert.Equal("Go now", form.Go.Text);
            Assert.Equal("Starts the job", toolTip.GetToolTip(form.Go));
        }
    }
}
