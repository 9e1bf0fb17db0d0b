using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.DataProvider;

using Eldeza.Constructions.ClientCommands.ObjectGroups;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.Commands;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions;

/// <summary>
/// Сводка по копии конструкций: сколько объектов попадёт в копию, какие не попадут
/// и какие утратят привязку.
/// </summary>
public sealed class CopySummary
{
    /// <summary>Разделитель, которым перечисляются корневые объекты таблицы.</summary>
    private const string RootNamesSeparator = ", ";

    private readonly CopyConstructionsModel _model;
    private readonly ConstructionCloneSourcesAnalysis _analysis;

    /// <summary>Число корневых объектов конструкции-источника.</summary>
    private readonly int _sourcesCount;

    internal CopySummary(CopyConstructionsModel model,
                         ConstructionCloneSourcesAnalysis analysis,
                         int sourcesCount)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(analysis);

        _model = model;
        _analysis = analysis;
        _sourcesCount = sourcesCount;
    }

    /// <summary>
    /// Есть ли в сводке хотя бы одна потеря, которую пользователь не выбирал сам:
    /// отвергнутые корни, исключённые экземпляры с деревом или утрата привязки
    /// в группе, вариант для которой не выбран пользователем.
    /// </summary>
    public bool HasLossesNotChosenByUser
    {
        get
        {
            // Rejected roots are a loss the user never chose, so they settle the answer before any
            // group is checked.
            if (_analysis.TryGetRejectedRoots(out _))
            {
                return true;
            }

            // An excluded instance with a tree is always reported, whatever the user chose.
            // Mapping and binding groups count only when the losing option was not picked by the
            // user.
            return _analysis.ExcludedInstancesWithTree.Count > 0
                   || HasLossNotChosenByUser(_model.MappingChoices)
                   || HasLossNotChosenByUser(_model.BindingChoices);
        }
    }

    /// <summary>Полный текст сводки для показа на экран перед запуском копии.</summary>
    public string Text
    {
        // The text is rebuilt on every read, so it follows the current choices in the model.
        get { return BuildSummary(); }
    }

    /// <summary>
    /// Число экземпляров с деревом, чьи группы сопоставления теряют привязку
    /// и потому в копию не попадают.
    /// </summary>
    internal int NotCopiedInstancesWithTreeCount
    {
        // Only mapping groups whose resolution loses the binding count here. Each contributes all
        // of its instances.
        get { return CountInstancesLosingConstruction(_model.MappingChoices); }
    }

    /// <summary>
    /// Пытается получить текст с именами корневых объектов, которые не смогут быть
    /// вставлены в результирующую копию, вместе с причиной.
    /// </summary>
    public bool TryGetRejectedRootsText([NotNullWhen(true)] out TextWithNames? text)
    {
        // False means no root was rejected, and the text is then null.
        if (!_analysis.TryGetRejectedRoots(out var rejected))
        {
            text = null;
            return false;
        }

        var joinedNames = JoinRootNames(rejected);

        // Each rejection reason has its own wording. An unknown reason throws rather than showing
        // no text.
        text = rejected.Reason switch
        {
            ConstructionCloneRootRejectionReason.DestinationHasRootConstruction =>
                TextWithNames.Format(Strings.CopyRootNotCopiedIntoDestinationWithRoot, joinedNames),

            ConstructionCloneRootRejectionReason.SeveralRootsCopied =>
                TextWithNames.Format(Strings.CopySeveralRootsNotCopied, joinedNames),

            ConstructionCloneRootRejectionReason.DestinationCannotHoldTree =>
                DescribeRootsWithErrorDescription(rejected, joinedNames),

            _ => throw new ArgumentOutOfRangeException(nameof(rejected.Reason), rejected.Reason, null),
        };

        return true;
    }

    /// <summary>
    /// Пытается получить текст о невставляемых экземплярах с деревом и об объектах,
    /// теряющих привязку, вместе с причиной отсутствия дерева в приёмнике, если она есть.
    /// </summary>
    public bool TryGetNotCopiedAndLosingBindingText([NotNullWhen(true)] out string? text)
    {
        text = null;

        // Both parts are computed first because the method returns false when neither has anything
        // to report.
        var notCopiedCount = NotCopiedInstancesWithTreeCount;
        var losingBindingText = TryGetObjectsLosingBindingText(out var bindingText)
                                    ? bindingText
                                    : null;

        if (notCopiedCount == 0 && losingBindingText == null)
        {
            return false;
        }

        var lines = new List<string>(capacity: 3);

        // The reason the destination has no tree goes first, so it heads the lines about the
        // losses it causes.
        if (_analysis.TryGetDestinationTreeAbsence(out var absence))
        {
            lines.Add(ConstructionTreeAbsenceTexts.Describe(absence));
        }

        if (notCopiedCount > 0)
        {
            var (inCopyCount, objectsCount) = CountCopied(notCopiedCount);
            // The wording changes when nothing at all reaches the copy. Neither instances with a
            // tree nor other objects counted as in the copy means the "nothing copied" format is
            // used.
            var lineFormat = inCopyCount + objectsCount > 0
                                 ? Strings.CopyInstancesWithTreeNotCopiedWithoutRoot
                                 : Strings.CopyInstancesWithTreeNotCopiedWithoutRootNothingCopied;

            // Objects count is zero, so the line names only instances with a tree.
            AddSummaryLine(lines, lineFormat, notCopiedCount, 0);
        }

        if (losingBindingText != null)
        {
            lines.Add(losingBindingText);
        }

        text = string.Join(Environment.NewLine, lines);
        return true;
    }

    /// <summary>
    /// Пытается получить строку сводки об экземплярах с деревом, сопоставленных
    /// с удалёнными конструкциями.
    /// </summary>
    public bool TryGetObjectsMappedToRemovedConstructionsText([NotNullWhen(true)] out string? text)
    {
        return TryFormatCountedLine(Strings.CopySummaryObjectsMappedToRemovedConstruction,
                                    instancesWithTreeCount: _analysis.ExcludedInstancesWithTree.Count,
                                    objectsCount: 0,
                                    out text);
    }

    /// <summary>
    /// Пытается получить строку сводки об объектах, привязанных к удалённым
    /// конструкциям-источникам и теряющих привязку.
    /// </summary>
    public bool TryGetObjectsBoundToRemovedConstructionsText([NotNullWhen(true)] out string? text)
    {
        return TryFormatCountedLine(Strings.CopySummaryObjectsBoundToRemovedConstruction,
                                    instancesWithTreeCount: 0,
                                    objectsCount: CountBoundObjectsLosingBinding(isSourceConstructionRemoved: true),
                                    out text);
    }

    /// <summary>
    /// Объекты-источники, разбитые по исходу копии: попадающие в копию, не копируемые
    /// и теряющие привязку к конструкции.
    /// </summary>
    internal (int InCopy, int NotCopied, int DestinationlessConstruction) CountObjectsByOutcome()
    {
        // Not copied covers both mapping groups that lose the binding and instances excluded by
        // the analysis.
        var notCopied = NotCopiedInstancesWithTreeCount
                        + _analysis.ExcludedInstancesWithTree.Count;
        var rejectedCount = _analysis.TryGetRejectedRoots(out var rejected)
                                ? rejected.Roots.Count
                                : 0;
        // Whatever is neither rejected nor not copied is counted as in the copy. For example, 10
        // sources with 2 rejected roots and 3 not copied gives 5 in the copy.
        var inCopy = _sourcesCount - rejectedCount - notCopied;

        // The third figure comes from binding groups, unlike the not-copied count, which comes
        // from mapping groups.
        var losingConstruction = CountInstancesLosingConstruction(_model.BindingChoices);
        return (inCopy, notCopied, losingConstruction);
    }

    /// <summary>
    /// Пытается получить строку сводки об объектах, теряющих привязку
    /// к сохраняемым конструкциям.
    /// </summary>
    private bool TryGetObjectsLosingBindingText([NotNullWhen(true)] out string? text)
    {
        // Only binding groups whose source construction is kept count here. Groups with a removed
        // source construction go to their own line.
        return TryFormatCountedLine(Strings.SummaryObjectsLosingBinding,
                                    instancesWithTreeCount: 0,
                                    objectsCount: CountBoundObjectsLosingBinding(isSourceConstructionRemoved: false),
                                    out text);
    }

    private string BuildSummary()
    {
        var notCopiedInstancesWithTreeCount = NotCopiedInstancesWithTreeCount;
        // The not-copied count is read once and passed on, so both lines use the same figure.
        var (inCopyCount, objectsCount) = CountCopied(notCopiedInstancesWithTreeCount);

        var lines = new List<string>(capacity: 6);

        AddSummaryLine(lines, Strings.CopySummaryInCopy, inCopyCount, objectsCount);
        // Like every counted line, this one is left out when its count is zero.
        AddSummaryLine(lines, Strings.CopySummaryNotCopied, notCopiedInstancesWithTreeCount, objectsCount: 0);

        if (_analysis.TryGetRejectedRoots(out var rejectedRoots))
        {
            lines.Add(string.Format(Strings.CopySummaryRootsNotCopied,
                                    JoinRootNames(rejectedRoots).Text));
        }

        if (TryGetObjectsMappedToRemovedConstructionsText(out var mapped))
        {
            lines.Add(mapped);
        }

        if (TryGetObjectsLosingBindingText(out var losingBinding))
        {
            lines.Add(losingBinding);
        }

        if (TryGetObjectsBoundToRemovedConstructionsText(out var boundToRemoved))
        {
            lines.Add(boundToRemoved);
        }

        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// Считает экземпляры с деревом, попадающие в копию, и прочие копируемые объекты.
    /// </summary>
    private (int InCopyCount, int ObjectsCount) CountCopied(int notCopiedInstancesWithTreeCount)
    {
        var excludedInstancesCount = _analysis.ExcludedInstancesWithTree.Count;
        // Instances with a tree are those mapped within the copy, those excluded, and those in
        // every mapping group. Everything else among the sources is an object without a tree.
        var instancesCount = _analysis.InstancesMappedWithinCopyCount + excludedInstancesCount;
        var objectsCount = 0;

        foreach (var choice in _model.MappingChoices)
        {
            instancesCount += choice.Instances.Count;
        }

        var rejectedRootsCount = _analysis.TryGetRejectedRoots(out var rejectedRoots)
                                     ? rejectedRoots.Roots.Count
                                     : 0;

        // For example, 20 sources with 4 mapped within the copy, 1 excluded, 5 in groups and 2
        // rejected roots gives 10 instances and 8 objects.
        objectsCount = _sourcesCount - instancesCount - rejectedRootsCount;

        // Not-copied and excluded instances are taken out of the in-copy figure. With 3 not copied
        // in the example above, 10 - 3 - 1 = 6 are in the copy.
        return (InCopyCount: instancesCount - notCopiedInstancesWithTreeCount - excludedInstancesCount,
                ObjectsCount: objectsCount);
    }

    private static int CountInstancesLosingConstruction(IReadOnlyList<ObjectGroupChoice> choices)
    {
        var count = 0;

        foreach (var choice in choices)
        {
            if (choice.Resolution.LosesBinding)
            {
                count += choice.Instances.Count;
            }
        }

        return count;
    }

    private int CountBoundObjectsLosingBinding(bool isSourceConstructionRemoved)
    {
        var count = 0;

        foreach (var choice in _model.BindingChoices)
        {
            // The flag splits the binding groups into two disjoint lines, so a group is never
            // counted in both.
            if (choice.IsSourceConstructionRemoved == isSourceConstructionRemoved
                && choice.Resolution.LosesBinding)
            {
                count += choice.Instances.Count;
            }
        }

        return count;
    }

    /// <summary>
    /// Есть ли среди непустых групп такая, что теряет привязку по варианту,
    /// не выбранному пользователем.
    /// </summary>
    private static bool HasLossNotChosenByUser(IReadOnlyList<ObjectGroupChoice> choices)
    {
        foreach (var choice in choices)
        {
            var resolution = choice.Resolution;

            // An empty group loses nothing, so it never makes the summary report a loss.
            if (choice.Instances.Count > 0
                && !resolution.IsChosenByUser
                && resolution.LosesBinding)
            {
                return true;
            }
        }

        return false;
    }

    private static void AddSummaryLine(
        List<string> lines,
        string lineFormat,
        int instancesWithTreeCount,
        int objectsCount)
    {
        if (TryFormatCountedLine(lineFormat, instancesWithTreeCount, objectsCount, out var line))
        {
            lines.Add(line);
        }
    }

    /// <summary>
    /// Пытается сформировать строку сводки с перечислением объектов с деревом и без,
    /// через общий союз перечисления. Если обе категории пусты, строка не формируется.
    /// </summary>
    private static bool TryFormatCountedLine(
        string lineFormat,
        int instancesWithTreeCount,
        int objectsCount,
        [NotNullWhen(true)] out string? line)
    {
        var countedParts = new List<string>(capacity: 2);

        if (instancesWithTreeCount > 0)
        {
            countedParts.Add(StringsCountedNouns.Format(instancesWithTreeCount, nameof(Strings.InstancesWithTreeCounted)));
        }

        if (objectsCount > 0)
        {
            // When instances with a tree are listed first, the rest are called other objects so
            // the phrase does not suggest they include those instances.
            var objectsGroup = instancesWithTreeCount > 0
                                   ? nameof(Strings.OtherObjectsCounted)
                                   : nameof(Strings.ObjectsCounted);

            countedParts.Add(StringsCountedNouns.Format(objectsCount, objectsGroup));
        }

        // With both counts at zero or below, no line is produced rather than a sentence with an
        // empty list.
        if (countedParts.Count == 0)
        {
            line = null;
            return false;
        }

        // The format receives one argument: the counted parts joined by the shared conjunction.
        line = string.Format(lineFormat,
                             string.Join(Strings.CopyListConjunction, countedParts));
        return true;
    }

    /// <summary>
    /// Описывает корни, не прошедшие проверку вставки, вместе с описанием ошибки этой проверки.
    /// </summary>
    private static TextWithNames DescribeRootsWithErrorDescription(
        ConstructionCloneRejectedRoots rejectedRoots,
        TextWithNames joinedRootNames)
    {
        // This reason is expected to carry the check's error description. Without it the rejection
        // could not be explained, so the method throws.
        if (!rejectedRoots.TryGetErrorDescription(out var errorDescription))
        {
            throw new InvalidOperationException(
                "Roots rejected by the insertion check carry its error description");
        }

        var messages = new[]
                       {
                           TextWithNames.Format(
                               Strings.CopyRootNotCopiedIntoDestinationThatCannotHoldTree,
                               joinedRootNames),
                           TextWithNames.Plain(errorDescription),
                       };

        return TextWithNames.Join(Environment.NewLine, messages);
    }

    private static TextWithNames JoinRootNames(ConstructionCloneRejectedRoots rejectedRoots)
    {
        var names = new List<TextWithNames>(rejectedRoots.Roots.Count);

        foreach (var root in rejectedRoots.Roots)
        {
            names.Add(TextWithNames.Name(root.Name));
        }

        // The names keep their name marking inside the joined text, so callers can show them apart
        // from the surrounding wording.
        return TextWithNames.Join(RootNamesSeparator, names);
    }
}
