/*
 * Joins two non-null sentence strings with a single space between them.
 */
namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion
{
    using System.ComponentModel;

    internal static class Sentences
    {
        [Localizable(false)]
        internal static string Join(string first, string second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            Guard.ThrowIf.Argument.IsNull(second);
            return first + " " + second;
        }
    }
}
