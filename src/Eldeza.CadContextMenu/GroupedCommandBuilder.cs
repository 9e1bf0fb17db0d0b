namespace Eldeza.CadContextMenu;

/// <summary>
/// Pairing of a <see cref="ICommandBuilder"/> with its resolved group label,
/// used internally by the menu builder pipeline after sorting and storage load/save.
/// The group value stored here comes from <see cref="IGroupedCommandBuilder.Group"/>
/// or from the ordering file, and is <see langword="null"/> for ungrouped builders.
/// </summary>
internal sealed record GroupedCommandBuilder(ICommandBuilder Builder, string? Group);
