/*
 * Checks e-mail addresses against a compiled regular expression after lowercasing them, and
 * rejects null or empty input.
 */
using System.Text.RegularExpressions;

namespace WeldaLio.Services {
    public static class TextValidation {
        public static readonly Regex EmailPattern = new Regex(@"^([0-9a-zA-Z]([\+\-_\.][0-9a-zA-Z]+)*)+@[0-9a-zA-Z]+([-_\.][0-9a-zA-Z]+)*-*\.+[a-zA-Z]{2,63}$", RegexOptions.Compiled);
        public static bool IsEmailValid(string email) {
            if (string.IsNullOrEmpty(email)) {
                return false;
            }

            // Every letter class in the pattern allows both cases, so lowercasing does not change
            // the result.
            var email2Check = email.ToLower();
            return EmailPattern.IsMatch(email2Check);
        }
    }
}
