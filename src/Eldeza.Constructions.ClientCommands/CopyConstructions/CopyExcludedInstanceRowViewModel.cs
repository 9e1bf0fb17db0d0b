using Eldeza.Constructions.Commands;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientCommands.ObjectGroups;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions;

/// <summary>
/// Строка копируемого изделия, исключённого из копирования (<see cref="ConstructionCloneExcludedInstanceWithTree"/>).
/// Конструкция-копия для него не создаётся. Строка показывает имя изделия (при его отсутствии —
/// «Безымянный объект») и статус «<see cref="ObjectGroups.GroupRowStatus.NotCopied"/>».
/// </summary>
public sealed class CopyExcludedInstanceRowViewModel : ObjectGroups.GroupRowViewModel
{

    // -------------------------------------------------- Private Readonly Fields

    private readonly ConstructionCloneExcludedInstanceWithTree _excludedInstance;

    // -------------------------------------------------- Constructor

    /// <summary>
    /// Создаёт строку исключённого изделия.
    /// </summary>
    /// <param name="excludedInstance">Исключённое из копирования изделие.</param>
    internal CopyExcludedInstanceRowViewModel(ConstructionCloneExcludedInstanceWithTree excludedInstance)
        : this(excludedInstance, ClientLogic.ObjectNames.OrUntitled(excludedInstance.Instance.Name))
    {
        // This guard runs only after the chained constructor has already read
        // excludedInstance.Instance.Name, so a null argument fails there first and never reaches
        // it.
        Guard.ThrowIf.Argument.IsNull(excludedInstance, nameof(excludedInstance));
    }

    /// <summary>
    /// Создаёт строку исключённого изделия с явно заданным именем источника.
    /// </summary>
    /// <param name="excludedInstance">Исключённое из копирования изделие.</param>
    /// <param name="instanceName">Имя источника, отображаемое строкой.</param>
    private CopyExcludedInstanceRowViewModel(ConstructionCloneExcludedInstanceWithTree excludedInstance, string instanceName)
        : base(instanceName, instanceName)
    {
        // The same name is passed to the base as both the display name and the full path, because
        // an excluded item has no construction path of its own.
        _excludedInstance = excludedInstance;
    }

    // -------------------------------------------------- Public Members

    /// <inheritdoc/>
    public override bool HasConstructionTree => true;

    /// <inheritdoc/>
    public override ObjectGroups.GroupRowStatus Status => ObjectGroups.GroupRowStatus.NotCopied;

    /// <inheritdoc/>
    public override TextWithNames TargetName
        => TextWithNames.Plain(Strings.CopyTargetNotCopied);

    /// <inheritdoc/>
    public override string TargetFullPath
        => Strings.CopyTargetNotCopied;

    /// <inheritdoc/>
    /// <remarks>
    /// Если известно имя удалённой конструкции, с которой сопоставлено изделие, оно называется в причине.
    /// </remarks>
    public override TextWithNames ReasonText
    {
        get
        {
            TextWithNames cause;
            // When the removed construction's name is unknown, the reason falls back to a generic
            // wording instead of leaving an empty name in the format.
            if (_excludedInstance.TryGetRemovedConstructionName(out var removedConstructionName))
                cause = TextWithNames.Format(
                    Strings.CopyReasonMappedToRemovedConstruction,
                    TextWithNames.Name(removedConstructionName));
            else
                cause = TextWithNames.Plain(Strings.CopyReasonMappedToRemovedConstructionWithoutName);

            // The cause is nested inside the common "not copied" format, so this row reads the
            // same way as the not-copied mapping rows.
            return TextWithNames.Format(Strings.CopyReasonNotCopied, cause);
        }
    }

    /// <inheritdoc/>
    /// <remarks>
    /// Для исключённого изделия конструкция не выбирается, так что строка всегда неизменяемая.
    /// </remarks>
    public override bool HasChoice => false;

}
