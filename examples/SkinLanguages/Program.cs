using System;
using System.Windows.Forms;

/// <summary>
/// Opens the skin-languages dialog on the folder given as the first argument, with the existing and
/// default folders as the next two, and prints the default folder when the dialog closes with OK.
/// </summary>
internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        Application.EnableVisualStyles();
        using (var form = new SkinLanguageForm(args[0], args.Length > 1 ? args[1] : null, args.Length > 2 ? args[2] : null))
        {
            if (form.ShowDialog() == DialogResult.OK)
            {
                Console.WriteLine(form.GetDefaultFolder());
            }
        }
    }
}
