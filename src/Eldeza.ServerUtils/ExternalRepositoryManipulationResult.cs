/*
 * Holds the outcome of opening or creating an external repository: a descriptor on success or an
 * error message on failure. Each private constructor sets only one of the two, and the factories
 * reject null.
 */
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ServerUtils;

public sealed class ExternalRepositoryManipulationResult<TRepositoryDescriptor>
	where TRepositoryDescriptor : IExternalRepositoryDescriptor
{
	private readonly TRepositoryDescriptor _data;
	private readonly string _error;

	private ExternalRepositoryManipulationResult(TRepositoryDescriptor data)
	{
		_data = data;
		_error = null;
	}

	private ExternalRepositoryManipulationResult(string error)
	{
		_data = default;
		_error = error;
	}

	public bool TryGetData([MaybeNullWhen(false)] out TRepositoryDescriptor data, [MaybeNullWhen(true)] out string error)
	{
		data = _data;
		error = _error;
		// Success is judged by the descriptor alone. On failure, data is default and error holds
		// the message; on success, error is null.
		return _data is not null;
	}

	public static ExternalRepositoryManipulationResult<TRepositoryDescriptor> Success(TRepositoryDescriptor descriptor)
	{
		Guard.ThrowIf.Argument.IsNull(descriptor);

		return new(descriptor);
	}

	public static ExternalRepositoryManipulationResult<TRepositoryDescriptor> Fail(string errorMessage)
	{
		Guard.ThrowIf.Argument.IsNull(errorMessage);

		return new(errorMessage);
	}
}
