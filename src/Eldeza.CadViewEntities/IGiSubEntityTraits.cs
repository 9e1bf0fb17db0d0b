/*
 * Returns a GiSubEntityTraitsCookie from NewTraits, its only member.
 */
namespace Eldeza.CadViewEntities;

public interface IGiSubEntityTraits
{
	public GiSubEntityTraitsCookie NewTraits();
}
