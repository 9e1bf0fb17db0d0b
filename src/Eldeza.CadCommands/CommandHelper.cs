/*
 * Builds command text by adding an underscore before the name and a newline after it, so "LINE"
 * becomes "_LINE\n".
 */
using Prisarix;
using System.ComponentModel;

namespace Eldeza.CadCommands
{
    public static class CommandHelper
    {
        [Localizable(false)]
        public static string Format(
            string commandName)
        {
            Guard.ThrowIf.Argument.IsNull(commandName, nameof(commandName));
            return "_" + commandName + "\n";
        }
    }
}
