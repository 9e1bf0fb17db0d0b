using Prisarix.CadInterop.Commands;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CadCommands.Attributes
{
    /// <summary>
    /// Помечает реализацию интерфейса <see cref="IProjectDocumentCommand" /> как принадлежащую к 
    /// группе команд значка проекта, описывая ее параметры
    /// </summary> 
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ProjectDocumentCadCommandAttribute : Attribute
    {
        /// <summary>
        /// Экземпляр класса <see cref="ProjectDocumentCadCommandAttribute" />
        /// </summary>
        /// <param name="group">Полное имя (включая путь) группы в которую входит команда</param>
        /// <param name="name">Имя команды</param>
        /// <param name="descriptionProviderType">Тип, наследованный от 
        /// <see cref="ICommandDescriptionProvider" />, который выводит описание класса</param>
        /// <param name="type">Тип модальной команды</param>
        public ProjectDocumentCadCommandAttribute(string group, string name, Type descriptionProviderType,
            ModalCadCommandType type)
        {
            // Same null checks as the project attribute; the difference is that it marks
            // IProjectDocumentCommand implementations. Empty strings are not rejected, only null.
            Guard.ThrowIf.Argument.IsNull(descriptionProviderType, nameof(descriptionProviderType));
            Guard.ThrowIf.Argument.IsNull(group, nameof(group));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            // Get-only properties are set once in the constructor, so the attribute cannot be
            // changed after it is read through reflection.
            Group = group;
            Name = name;
            DescriptionProviderType = descriptionProviderType;
            Type = type;
        }

        /// <summary>
        /// Полное имя (включая путь) группы в которую входит команда
        /// </summary>
        public string Group { get; }

        /// <summary>
        /// Имя команды
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Тип, наследованный от <see cref="ICommandDescriptionProvider" />, который выводит 
        /// описание команды
        /// </summary>
        public Type DescriptionProviderType { get; }

        /// <summary>
        /// Тип модальной команды
        /// </summary>
        public ModalCadCommandType Type { get; }
    }
}
