using Eldeza.CadCommands.Attributes;
using Prisarix.CadInterop.Commands;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CadCommands.Attributes
{
    /// <summary>
    /// Помечает реализацию интерфейса <see cref="IApplicationCommand" /> как принадлежащую к группе 
    /// команд приложения, описывая ее параметры
    /// </summary> 
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ApplicationCadCommandAttribute : Attribute
    {
        /// <summary>
        /// Экземпляр класса <see cref="ApplicationCadCommandAttribute" />
        /// </summary>
        /// <param name="group">Полное имя (включая путь) группы в которую входит команда</param>
        /// <param name="name">Имя команды</param>
        /// <param name="descriptionProviderType">Тип, наследованный от 
        /// <see cref="ICommandDescriptionProvider" />, который выводит описание класса</param>
        /// <param name="type">Тип сессионной команды</param>
        public ApplicationCadCommandAttribute(string group, string name, Type descriptionProviderType,
            SessionCadCommandType type)
        {
            // Descriptor for a session command. The three reference arguments are checked for
            // null; Type is an enum value and needs no check. descriptionProviderType is expected
            // to implement ICommandDescriptionProvider, but that is not checked here.
            Guard.ThrowIf.Argument.IsNull(descriptionProviderType, nameof(descriptionProviderType));
            Guard.ThrowIf.Argument.IsNull(group, nameof(group));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            // All properties are get-only and set only here, so an instance never changes after
            // attribute construction.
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
        /// Тип сессионной команды
        /// </summary>
        public SessionCadCommandType Type { get; }
    }
}
