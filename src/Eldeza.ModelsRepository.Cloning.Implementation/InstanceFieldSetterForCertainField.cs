using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Implementacja ustawiania pola instancji dla podanej instancji
/// </summary>
internal readonly struct InstanceFieldSetterForCertainField
{
	/// <summary>
	/// Tworzy mechanizm ustawiania pola instancji.
	/// </summary>
	/// <param name="destination">Instancja docelowa.</param>
	/// <param name="fieldId">Identyfikator pola wartości.</param>
	/// <param name="isTransient">Czy wartość pola ma być traktowana jako <c>Transient</c>?</param>
	public InstanceFieldSetterForCertainField(IRepositoryObjectReflection destination, InstanceFieldId fieldId, bool isTransient)
	{
		Guard.ThrowIf.Argument.IsNull(destination);
		_destination = destination;
		_fieldId = fieldId;
		_isTransient = isTransient;
	}

	/// <summary>
	/// Ustawia wartość pola
	/// </summary>
	/// <param name="value">Wartość do ustawienia.</param>
	/// <typeparam name="TValue">Typ wartości pola.</typeparam>
	public void SetInstanceValue<TValue>(TValue value)
	{
		// Every value passed here is a freshly built or matched evaluable wrapper, so a null means
		// a caller passed something unexpected.
		Guard.ThrowIf.Argument.IsNull(value);
		// The flag is fixed at construction, so every value written through one setter goes either
		// to the transient store or the normal one, never both.
		if (_isTransient)
		{
			_destination.SetTransientInstanceValue(_fieldId, value);
		}
		else
		{
			_destination.SetInstanceValue(_fieldId, value);
		}
	}

	private readonly IRepositoryObjectReflection _destination;
	private readonly InstanceFieldId _fieldId;
	private readonly bool _isTransient;
}
