using System;
using WeldaLio;

/// <summary>
/// A protected program: loads the licensing client, prints the licence state and exits. Started
/// with a licensing argument, the client runs that action instead and ends the program.
/// </summary>
internal static class Program
{
    [STAThread]
    private static void Main()
    {
        ItpClient.Load();
        Console.WriteLine("Product: " + new ItpClient().GetProductName());
        Console.WriteLine("Activated: " + ItpClient.IsSoftwareActivated());
        Console.WriteLine("Registered: " + ItpClient.IsSoftwareRegistered());
        Console.WriteLine("Trial days left: " + ItpClient.GetTrialDaysLeftCount());
        Console.WriteLine("Licence code: " + ItpClient.GetLicenseCode());
    }
}
