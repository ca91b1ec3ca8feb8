/*
 * Decides whether an order or license code string is acceptable from its length, its leading three
 * characters and, for some codes, a checksum after the last dash. VerifyCode and VerifyOrder share
 * one pipeline: a length test, then a prefix check against three fixed lists, then the last
 * character of the second dash-separated segment, where the digit 2 calls CheckOrderString. Codes
 * that start with none of the listed prefixes pass with no further checks. The class holds no
 * mutable state.
 */
using System;
using System.Text;

namespace WeldaLio.Services {
    public static class OrderCodeValidation {
        /// <summary>
        /// The start of each code is compared against these lists; a code that matches none of the
        /// three is treated as a trial order.
        /// </summary>
        private static readonly string[] LicenseOrderPrefixes = new[] { "9PG", "9PC" };
        private static readonly string[] UpdatesOrderPrefixes = new[] { "9PX", "9NX", "9NY", "9NZ", "9LX" };
        private static readonly string[] RecommendedOrderPrefixes = new[] { "8PG", "8PC", "8NG", "8NC", "8NX" };

        /// <summary>
        /// Accepts license and updates prefixes and rejects recommended ones. Example: a code whose
        /// second segment ends in "7" passes at once; one ending in "2" must carry a matching
        /// checksum; any other last character passes.
        /// </summary>
        public static bool VerifyCode(string codeToVerify) {
            if (string.IsNullOrEmpty(codeToVerify)) {
                return false;
            }

            if (!IsOrderCodeSuitable(codeToVerify)) {
                return false;
            }

            if (IsTrialOrder(codeToVerify)) {
                return true;
            }

            if (!IsLicenseOrUpdatesOrder(codeToVerify)) {
                return false;
            }

            // RemoveEmptyEntries drops empty pieces, so doubled dashes do not shift which segment
            // counts as the second.
            var splitData = codeToVerify.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            var infoString = splitData[1].Substring(splitData[1].Length - 1, 1);

            switch(infoString) {
                case "1":
                case "3":
                case "5":
                case "7":
                case "9":
                    return true;

                case "2":
                    return CheckOrderString(codeToVerify);
            }

            return true;
        }

        /// <summary>
        /// Same pipeline as VerifyCode, but the allowed prefixes are license and recommended ones,
        /// so a code with an updates prefix fails here even though VerifyCode accepts it.
        /// </summary>
        public static bool VerifyOrder(string orderToVerify) {
            if (string.IsNullOrEmpty(orderToVerify)) {
                return false;
            }

            if (!IsOrderCodeSuitable(orderToVerify)) {
                return false;
            }

            if (IsTrialOrder(orderToVerify)) {
                return true;
            }

            if (!IsLicenseOrder(orderToVerify)) {
                return false;
            }

            var splitData = orderToVerify.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            var infoString = splitData[1].Substring(splitData[1].Length - 1, 1);

            switch (infoString) {
                case "1":
                case "3":
                case "5":
                case "7":
                case "9":
                    return true;

                case "2":
                    return CheckOrderString(orderToVerify);
            }

            return true;
        }

        /// <summary>
        /// True only when the order starts with no prefix from any list; IndexOf(...) == 0 acts as
        /// a starts-with test, so a prefix that appears later in the string is ignored.
        /// </summary>
        private static bool IsTrialOrder(string order) {
            var isLicenseOrder = false;
            foreach (var testOrder in LicenseOrderPrefixes) {
                if (order.IndexOf(testOrder, StringComparison.InvariantCulture) == 0) {
                    isLicenseOrder = true;
                    break;
                }
            }

            if (isLicenseOrder) {
                return false;
            }

            var isUpdatesOrder = false;
            foreach (var testOrder in UpdatesOrderPrefixes) {
                if (order.IndexOf(testOrder, StringComparison.InvariantCulture) == 0) {
                    isUpdatesOrder = true;
                    break;
                }
            }

            if (isUpdatesOrder) {
                return false;
            }

            var isRecommendedOrder = false;
            foreach (var testOrder in RecommendedOrderPrefixes) {
                if (order.IndexOf(testOrder, StringComparison.InvariantCulture) == 0) {
                    isRecommendedOrder = true;
                    break;
                }
            }

            if (isRecommendedOrder) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs after trial orders have been filtered out, so a false result here means the code
        /// has a recommended prefix.
        /// </summary>
        private static bool IsLicenseOrUpdatesOrder(string order) {
            var isLicenseOrder = false;
            foreach (var testOrder in LicenseOrderPrefixes) {
                if (order.IndexOf(testOrder, StringComparison.InvariantCulture) == 0) {
                    isLicenseOrder = true;
                    break;
                }
            }

            if (isLicenseOrder) {
                return true;
            }

            var isUpdatesOrder = false;
            foreach (var testOrder in UpdatesOrderPrefixes) {
                if (order.IndexOf(testOrder, StringComparison.InvariantCulture) == 0) {
                    isUpdatesOrder = true;
                    break;
                }
            }

            if (isUpdatesOrder) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True for license or recommended prefixes, the set that VerifyOrder accepts.
        /// </summary>
        private static bool IsLicenseOrder(string order) {
            var isLicenseOrder = false;
            foreach (var testOrder in LicenseOrderPrefixes) {
                if (order.IndexOf(testOrder, StringComparison.InvariantCulture) == 0) {
                    isLicenseOrder = true;
                    break;
                }
            }

            if (isLicenseOrder) {
                return true;
            }

            var isRecommendedOrder = false;
            foreach (var testOrder in RecommendedOrderPrefixes) {
                if (order.IndexOf(testOrder, StringComparison.InvariantCulture) == 0) {
                    isRecommendedOrder = true;
                    break;
                }
            }

            if (isRecommendedOrder) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Accepts lengths from 10 to 127 characters inclusive; IsOrderSuitable applies the same
        /// rule.
        /// </summary>
        public static bool IsOrderCodeSuitable(string code) {
            if (string.IsNullOrEmpty(code)) {
                return false;
            }

            if (code.Length < 10 || code.Length >= 128) {
                return false;
            }

            return true;
        }

        public static bool IsOrderSuitable(string order) {
            if (string.IsNullOrEmpty(order)) {
                return false;
            }

            if (order.Length < 10 || order.Length >= 128) {
                return false;
            }

            return true;
        }

        private static bool CheckOrderString(string order) {
            if (string.IsNullOrEmpty(order)) {
                return false;
            }

            var denormalizedOrder = OrderCodeNormalizer.DenormalizeString(order);
            // Text after the last dash is the expected checksum and everything before it is the
            // payload that gets hashed; with no dash there is nothing to compare, so the order is
            // rejected.
            var crcDelimiter = denormalizedOrder.LastIndexOf("-", StringComparison.Ordinal);
            if (crcDelimiter < 0) {
                return false;
            }

            var orderToCheck = denormalizedOrder.Substring(0, crcDelimiter);
            var crcToCheck = denormalizedOrder.Substring(crcDelimiter + 1, denormalizedOrder.Length - crcDelimiter - 1);

            var orderBytes = Encoding.UTF8.GetBytes(orderToCheck);
            var crc = OrderChecksum.Compute(orderBytes);
            // X8 gives uppercase hex zero-padded to at least eight digits, and the comparison is
            // case-sensitive, so lowercase checksum text never matches. Example: for a
            // denormalized "AB-CD-0000BEEF", the UTF-8 bytes of "AB-CD" must hash to a value that
            // formats as "0000BEEF".
            var crcString = crc.ToString("X8").ToUpper();

            var result = string.Compare(crcString, crcToCheck, StringComparison.InvariantCulture) == 0;
            return result;
        }
    }
}
