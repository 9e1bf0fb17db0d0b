using System;

namespace Eldeza.DataEnum
{
    /// <summary>
    /// Помечает перечисление, значения которого хранятся в данных как словарь с постоянным
    /// идентификатором
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum, Inherited = false)]
    public sealed class DataEnumAttribute : Attribute
    {
        /// <summary>
        /// Помечает перечисление
        /// </summary>
        /// <param name="dictIdString">идентификатор словаря (Guid, с фигурными скобками или без)</param>
        /// <param name="writable">словарь можно дополнять, и перечисление можно брать в пользовательские семейства</param>
        /// <param name="hasFlags">значения перечисления - флаги</param>
        public DataEnumAttribute(string dictIdString, bool writable = false, bool hasFlags = false)
        {
            Guard.ThrowIf.Argument.IsNull(dictIdString, nameof(dictIdString));

            DataEnumId = Guid.Parse(dictIdString);
            CanUseInCustomFamilies = writable;
            HasFlags = hasFlags;
        }

        /// <summary>
        /// Идентификатор словаря
        /// </summary>
        public Guid DataEnumId { get; }

        /// <summary>
        /// Словарь можно дополнять, и перечисление можно брать в пользовательские семейства
        /// </summary>
        public bool CanUseInCustomFamilies { get; }

        /// <summary>
        /// Значения перечисления - флаги
        /// </summary>
        public bool HasFlags { get; }
    }
}
