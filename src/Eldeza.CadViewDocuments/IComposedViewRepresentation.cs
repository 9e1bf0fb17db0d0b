/*
 * Extends a view representation with nested ones: it enumerates the visible nested
 * representations, finds one matching a predicate (the out value may be null on false), and checks
 * for a nested representation of a type.
 */
using Eldeza.CadViewEntities;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Интерфейс, представляющий метод для работы с совокупностью представлений.
/// </summary>
public interface IComposedViewRepresentation : IViewRepresentation
{
  NestedRepresentationsEnumerable GetVisibleNestedViewRepresentations();

  bool TryFindNestedViewRepresentation(
    Predicate<IViewRepresentation> predicate, [MaybeNullWhen(false)] out IViewRepresentation result);

  bool HasNestedViewRepresentation<TViewRepresentation>()
    where TViewRepresentation : IViewRepresentation;
}
