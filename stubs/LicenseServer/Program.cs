// Stand-in for the licence server, which is not rebuilt here. It listens on 127.0.0.1 at the port
// given on its command line and refuses every request: each gets its service's refusal,
// ProjectIsBlocked where the service's response codes have it, else WrongRequest. What it answers
// to the content of an offline request file is that request's answer file.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using System.Xml.Serialization;
using WeldaLio.Bo.Core.Local;
using WeldaLio.Bo.Core.Request;
using WeldaLio.Constants;

public static class LicenseServerStandIn
{
    private const string Refused = "Refused: this licence server stand-in refuses every request.";

    public static void Main(string[] args)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
        listener.Start();
        Console.WriteLine("Refusing licence requests on http://127.0.0.1:{0}/", args[0]);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            byte[] answer = Answer(new StreamReader(context.Request.InputStream).ReadToEnd());
            if (answer == null)
            {
                context.Response.StatusCode = 400;
            }
            else
            {
                context.Response.ContentType = "text/xml";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
            }

            context.Response.Close();
        }
    }

    /// <summary>
    /// The refusal of the request's service, as XML; null for what is no request.
    /// </summary>
    public static byte[] Answer(string request)
    {
        object answer;
        string name;
        try
        {
            name = XDocument.Parse(request).Root.Name.LocalName;
        }
        catch (System.Xml.XmlException)
        {
            return null;
        }

        switch (name)
        {
            case "ActivationRequest":
                answer = new LocalActivation { ClientResponseCode = ClientActivationResponseCode.ProjectIsBlocked, Message = Refused };
                break;
            case "RegistrationRequest":
                answer = new LocalRegistration { ClientResponseCode = ClientRegistrationResponseCode.ProjectIsBlocked, Message = Refused };
                break;
            case "RenewalRequest":
                answer = new LocalRenewal { ClientResponseCode = ClientRenewalResponseCode.ProjectIsBlocked, Message = Refused };
                break;
            case "LicenseValidationRequest":
                answer = new LocalLicenseValidation { ClientResponseCode = ClientLicenseValidationResponseCode.ProjectIsBlocked, Message = Refused };
                break;
            case "CheckUpdatesRequest":
                answer = new LocalProductUpdates { ClientResponseCode = ClientCheckUpdatesResponseCode.WrongRequest, Message = Refused };
                break;
            case "SubscribeForNewsRequest":
                answer = new LocalSubscribeForNews { ClientResponseCode = ClientSubscribeForNewsResponseCode.WrongRequest, Message = Refused };
                break;
            case "UnbindManyHardwareRequest":
                var unbind = (UnbindManyHardwareRequest)new XmlSerializer(typeof(UnbindManyHardwareRequest)).Deserialize(new StringReader(request));
                answer = new LocalUnbindManyHardware
                {
                    UnbindResults = (unbind.PlatformBindings ?? new WeldaLio.Bo.Core.PlatformBindings[0])
                        .Select(b => new LocalUnbindHardwareResult(Refused, ClientDeregisterSoftwareResponseCode.WrongRequest)).ToArray()
                };
                break;
            default:
                return null;
        }

        var stream = new MemoryStream();
        new XmlSerializer(answer.GetType()).Serialize(stream, answer);
        return stream.ToArray();
    }
}
