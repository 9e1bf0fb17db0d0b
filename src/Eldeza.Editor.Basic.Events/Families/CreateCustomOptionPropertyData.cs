/*
 * Value record naming one custom option property and its type definition id, so two instances
 * compare equal by value.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.Families;

public sealed record CreateCustomOptionPropertyData(string Name, TypeDefinitionId TypeDefinitionId);
