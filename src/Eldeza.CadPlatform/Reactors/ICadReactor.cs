using Eldeza.Container;
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Reactors
{
	/// <summary>
	/// A CAD reactor that lives in the lifetime scope tagged <typeparamref name="TLifetimeTag"/>: a
	/// [CadReactor] class is registered once for each such interface it implements, and all of a
	/// tag's reactors are created when that lifetime starts.
	/// </summary>
	[PublicAPI]
	public interface ICadReactor<TLifetimeTag>
		where TLifetimeTag : INamedLifetimeTag
	{
	}
}
