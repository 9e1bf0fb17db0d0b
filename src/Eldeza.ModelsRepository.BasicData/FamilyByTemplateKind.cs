/*
 * Bit flags that mark a family as made by a view template, a leader template, both, or neither.
 */
using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.BasicData;

[PublicAPI]
[Flags]
public enum FamilyByTemplateKind
{
	WithoutTemplate = 0b00,
	ByViewTemplate = 0b01,
	ByLeaderTemplate = 0b10
}
