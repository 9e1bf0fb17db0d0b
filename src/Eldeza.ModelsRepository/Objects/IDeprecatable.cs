using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ModelsRepository.Objects;

/// <summary>
/// <para>Provides a marking that an implementer of this interface is obsolete and should not be used.</para>
/// </summary>
public interface IDeprecatable
{
	/// <summary>
	/// <para>true if this object is obsolete and should not be used, false otherwise.</para>
	/// </summary>
	public bool Deprecated { get; }
}
