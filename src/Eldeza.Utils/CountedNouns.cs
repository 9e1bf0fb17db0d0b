using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Eldeza.Utils
{
    /// <summary>
    /// A count followed by the form of its noun that agrees with it, the forms read from a resource entry.
    /// </summary>
    /// <remarks>
    /// The entry holds the forms separated by <c>|</c>: one form for every count, two (one, many) or three
    /// (one, few, many, the East Slavic rule: 1, 21, ... take the first; 2-4, 22-24, ... the second; the rest the third).
    /// </remarks>
    public static class CountedNouns
    {
        private const char FormsSeparator = '|';

        /// <summary>
        /// The count and the form of the noun named by <paramref name="formsName"/> in <paramref name="resourceManager"/>
        /// for <paramref name="culture"/> (the current UI culture when <c>null</c>).
        /// </summary>
        /// <param name="assembly">The assembly holding the resources; named when the entry is missing.</param>
        public static string Format(int count, string formsName, ResourceManager resourceManager, Assembly assembly, CultureInfo? culture)
        {
            Guard.ThrowIf.Argument.IsNull(formsName, nameof(formsName));
            Guard.ThrowIf.Argument.IsNull(resourceManager, nameof(resourceManager));
            Guard.ThrowIf.Argument.IsNull(assembly, nameof(assembly));

            var forms = resourceManager.GetString(formsName, culture)
                ?? throw new MissingManifestResourceException($"The noun forms '{formsName}' are not in the resources of {assembly.GetName().Name}");

            var noun = ChooseForm(count, forms.Split(FormsSeparator));
            return string.Format(culture ?? CultureInfo.CurrentCulture, "{0} {1}", count, noun.Trim());
        }

        private static string ChooseForm(int count, string[] forms)
        {
            var lastTwoDigits = Math.Abs(count % 100);
            var lastDigit = lastTwoDigits % 10;

            switch (forms.Length)
            {
                case 1:
                    return forms[0];
                case 2:
                    return Math.Abs(count) == 1 ? forms[0] : forms[1];
                default:
                    if (lastDigit == 1 && lastTwoDigits != 11)
                        return forms[0];
                    return lastDigit is >= 2 and <= 4 && lastTwoDigits is < 12 or > 14 ? forms[1] : forms[2];
            }
        }
    }
}
