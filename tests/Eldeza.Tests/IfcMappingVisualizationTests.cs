/*
 * Contains plain unit tests that need no application. Two tests run an edit history of delegate
 * operations and check the order of do and undo calls in a log. The third checks the display name
 * and equality of a property type info.
 */
using System;
using System.Collections.Generic;
using Eldeza.Functional;
using Eldeza.IfcMapping.Visualization;
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.ModelsRepository.DataProvider;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.IfcMapping.Visualization: the IFC mapping profile editor's edit history and the property type names it shows.
/// </summary>
public sealed class IfcMappingVisualizationTests
{
    [Fact]
    public void Edits_are_undone_newest_first_and_redone_the_oldest_beyond_the_size_is_dropped()
    {
        var log = new List<string>();
        // The history keeps at most two edits, so after three the oldest, a, can no longer be
        // undone.
        var history = new ConcurrentEditHistory(new Optional<int>(2));
        foreach (var name in new[] { "a", "b", "c" })
        {
            history.Execute(new DelegateEditOperation(() => log.Add("do " + name), () => log.Add("undo " + name)));
        }

        // The third undo finds nothing left because a was dropped, which is why the log has no
        // "undo a".
        history.Undo();
        history.Undo();
        history.Undo();
        // Redo replays the edit undone last, b, and c is still left to redo.
        history.Redo();

        Assert.Equal(new[] { "do a", "do b", "do c", "undo c", "undo b", "do b" }, log);
        Assert.True(history.CanRedo);
    }

    [Fact]
    public void A_failing_undo_clears_the_history()
    {
        var history = new ConcurrentEditHistory();
        history.Execute(new DelegateEditOperation(() => { }, () => { }));
        // This second operation throws when undone.
        history.Execute(new DelegateEditOperation(() => { }, () => throw new InvalidOperationException()));

        // The exception reaches the caller of Undo.
        Assert.Throws<InvalidOperationException>(history.Undo);

        // After the failure neither undo nor redo is possible, even for the first edit, whose undo
        // never failed.
        Assert.False(history.CanUndo || history.CanRedo);
    }

    [Fact]
    public void A_property_type_without_an_ifc_type_is_shown_as_not_found_and_equality_ignores_the_type_name()
    {
        var id = new TypeDefinitionId(Guid.NewGuid());

        var found = new IfcMappingEldezaPropertyTypeInfo(id, "Length", new IfcTypeInfo("IfcLengthMeasure"));
        // IfcTypeInfo.Empty makes the display name end with a not-found text instead of an IFC
        // type name.
        var missing = new IfcMappingEldezaPropertyTypeInfo(id, "Length", IfcTypeInfo.Empty);

        Assert.Equal("Тип данных \"Length\" не может быть выгружен в свойства IfcLengthMeasure", found.DisplayName);
        Assert.Equal("Тип данных \"Length\" не может быть выгружен в свойства Не найдено соответствие типов свойств программы и IFC", missing.DisplayName);
        // With the same id and IFC type, a different type name still compares equal.
        Assert.Equal(found, new IfcMappingEldezaPropertyTypeInfo(id, "Other", new IfcTypeInfo("IfcLengthMeasure")));
    }
}
