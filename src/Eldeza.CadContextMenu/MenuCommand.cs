namespace Eldeza.CadContextMenu
{
    using System.Diagnostics.CodeAnalysis;
    using MenuCommandParameters;

    /// <summary>
    /// The suppression exists only so that the aligned assignments in the constructor pass the
    /// style rule against repeated spaces.
    /// </summary>
    [SuppressMessage(
        "StyleCop.CSharp.SpacingRules",
        "SA1025:Code should not contain multiple whitespace in a row",
        Justification = "Выравнивание")]
    public sealed class MenuCommand
    {
        /// <summary>
        /// Экземпляр команды меню.
        /// </summary>
        /// <param name="commandName">Имя команды.</param>
        /// <param name="label">Отображаемая метка команды.</param>
        /// <param name="parent">Имя родительской команды, из БД выгружается из поля NeedCommand.</param>
        /// <param name="parameters">Параметры команды.</param>
        public MenuCommand(
            string commandName,
            string label,
            string? parent = null,
            IMenuCommandParameters? parameters = null)
        {
            // Only the command name and the label are required; Parent and Parameters stay null
            // when omitted.
            Guard.ThrowIf.Argument.IsNull(commandName);
            Guard.ThrowIf.Argument.IsNull(label);

            // The properties are get-only, so a command cannot change after construction and one
            // instance can be shared safely between menu builds.
            CommandName = commandName;
            Label       = label;
            Parent      = parent;
            Parameters  = parameters;
        }

        /// <summary>
        /// Команда AutoCAD, вызываемая пунктом меню, из бд выгружается из поля Command.
        /// </summary>
        public string CommandName { get; }

        /// <summary>
        /// Отображаемая в меню метка команды. Может выходить за границу столбца текста команды,
        /// текст будет выделен полужирным. Нужно для создания заголовков пунктов меню.
        /// </summary>
        public string Label { get; }

        /// <summary>
        /// Имя родительской команды, из БД выгружается из поля NeedCommand.
        /// </summary>
        public string? Parent { get; }

        /// <summary>
        /// Параметры команды.
        /// </summary>
        public IMenuCommandParameters? Parameters { get; }
    }
}
