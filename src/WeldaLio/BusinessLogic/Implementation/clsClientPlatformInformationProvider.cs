/*
 * Builds the PlatformBindings sent with activation and registration requests. The machine name,
 * and for user platforms the domain-qualified user name, are upper-cased and MD5-hashed into
 * binding codes, and plain names are kept as display captions.
 */
using System;
using System.Collections.Generic;
using WeldaLio.Bo;
using WeldaLio.Bo.Core;
using WeldaLio.Services.Encryption;

namespace WeldaLio.BusinessLogic.Implementation
{
    /// <summary>
    /// The bindings of this machine: the machine, and the user as well for the *User platforms.
    /// </summary>
    internal sealed class clsClientPlatformInformationProvider
    {
        public PlatformBindings GetPlatformInformation(PlatformType platformType)
        {
            var codes = new List<BindingCode> { Code("Machine", Environment.MachineName) };
            var display = new List<DisplayCode> { new DisplayCode { Key = "Computer", Code = Environment.MachineName } };
            // The test uses the enum member's name, so any PlatformType whose name ends in User,
            // compared case-sensitively, adds the user binding.
            if (platformType.ToString().EndsWith("User", StringComparison.Ordinal))
            {
                codes.Add(Code("User", Environment.UserDomainName + "\\" + Environment.UserName));
                display.Add(new DisplayCode { Key = "User", Code = Environment.UserName });
            }

            return new PlatformBindings { PlatformType = platformType, BindingCodes = codes.ToArray(), DisplayCodes = display.ToArray() };
        }

        private static BindingCode Code(string key, string value)
        {
            // Upper-casing before hashing makes the code case-blind; for example, pc01 and PC01
            // give the same code.
            return new BindingCode { Key = key, Code = Md5Service.GetHash(value.ToUpperInvariant(), System.Text.Encoding.UTF8) };
        }
    }
}
