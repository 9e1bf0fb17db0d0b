using Eldeza.Utils;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions.ClientCommands.Resources
{
    /// <summary>
    /// Оболочка над <see cref="CountedNouns"/> для числительных, чьи формы лежат
    /// в ресурсах <see cref="Strings"/>.
    /// </summary>
    internal static class StringsCountedNouns
    {
        /// <summary>
        /// Формирует строку с числом и формой существительного из ресурсов <see cref="Strings"/>
        /// в их текущей культуре.
        /// </summary>
        internal static string Format(int count, string formsName)
        {
            // formsName names the resource entry that holds the noun forms, so it must not be
            // null.
            Guard.ThrowIf.Argument.IsNull(formsName, nameof(formsName));

            // The count, the forms resource name, the resource manager, the assembly and the
            // culture all go to CountedNouns, so the noun form follows the culture currently set
            // on Strings.
            return CountedNouns.Format(count, formsName, Strings.ResourceManager, typeof(Strings).Assembly, Strings.Culture);
        }
    }
}
