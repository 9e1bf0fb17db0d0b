using Eldeza.CadCommands.Attributes;
using Prisarix.CadInterop.Commands;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CadCommands.Attributes
{
    /// <summary>
    /// Помечает реализацию интерфейса <see cref="IProjectCommand" /> как принадлежащую к группе 
    /// команд проекта, описывая ее параметры
    /// </summary> 
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ProjectCadCommandAttribute : Attribute
    {
        /// <summary>
        /// Экземпляр класса <see cref="ProjectCadCommandAttribute" />
        /// </summary>
        /// <param name="group">Полное имя (включая путь) группы в которую входит команда</param>
        /// <param name="name">Имя команды</param>
        /// <param name="descriptionProviderType">Тип, наследованный от 
        /// <see cref="ICommandDescriptionProvider" />, который выводит описание класса</param>
        /// <param name="type">Тип модальной команды</param>
        public ProjectCadCommandAttribute(string group, string name, Type descriptionProviderType,
            ModalCadCommandType type)
        {
            // Same null checks as for application commands, but Type is a ModalCadCommandType
            // because project commands are modal. Whether descriptionProviderType implements
            // ICommandDescriptionProvider is not checked here.
            Guard.ThrowIf.Argument.IsNull(descriptionProviderType, nameof(descriptionProviderType));
            Guard.ThrowIf.Argument.IsNull(group, nameof(group));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            // Values are set once here, and the get-only properties keep the attribute unchanged
            // afterwards.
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
