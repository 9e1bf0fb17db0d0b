using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Результат анализа корректности привязки объекта к конструкции по конструкции-владельцу.
/// </summary>
public sealed class InstanceConstructionMappingAnalysis
{
	private readonly string? _instanceName;
	private readonly string? _errorDescription;
	private readonly ConstructionMappingAnalysis? _analysis;

	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="instanceId">Идентификатор исходного привязанного объекта.</param>
	/// <param name="instanceName">Имя исходного объекта.</param>
	/// <param name="analysis">Анализ привязки.</param>
	/// <param name="errorDescription">Описание ошибки анализа привязки.</param>
	private InstanceConstructionMappingAnalysis(
		ProductInstanceId instanceId,
		string? instanceName,
		ConstructionMappingAnalysis? analysis,
		string? errorDescription)
	{
		InstanceId = instanceId;
		_instanceName = instanceName;
		_analysis = analysis;
		_errorDescription = errorDescription;
	}


	/// <summary>
	/// Идентификатор исходного привязанного объекта.
	/// </summary>
	public ProductInstanceId InstanceId { get; }

	/// <summary>
	/// Факт анализа привязки объекта к конструкции без ошибок.
	/// </summary>
	/// <param name="instanceId">Идентификатор исходного привязанного объекта.</param>
	/// <param name="analysis">Анализ привязки объекта.</param>
	/// <returns>Анализ привязки.</returns>
	public static InstanceConstructionMappingAnalysis Analyzed(
		ProductInstanceId instanceId,
		ConstructionMappingAnalysis analysis)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(instanceId.IsValid);
		Guard.ThrowIf.Argument.IsNull(analysis);
		// A successful analysis must not report a tree absence, so an Analyzed result always
		// describes an instance mapped within a tree.
		Guard.ThrowIf.Invariant.Failed(!analysis.TryGetTreeAbsence(out _),
			"An analyzed instance is mapped within a tree");

		// The name comes from the analysis itself, so TryGetInstanceName succeeds for Analyzed
		// results.
		return new InstanceConstructionMappingAnalysis(instanceId, analysis.InstanceName, analysis, null);
	}

	/// <summary>
	/// Факт анализа привязки объекта к конструкции с ошибками.
	/// </summary>
	/// <param name="instanceId">Идентификатор исходного привязанного объекта.</param>
	/// <param name="instanceName">Имя исходного объекта для перепривязки.</param>
	/// <param name="errorDescription">Описание ошибки анализа привязки.</param>
	/// <returns>Анализ привязки.</returns>
	public static InstanceConstructionMappingAnalysis NotMappable(
		ProductInstanceId instanceId,
		string instanceName,
		string errorDescription)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(instanceId.IsValid);
		Guard.ThrowIf.Argument.IsNull(instanceName);
		Guard.ThrowIf.Argument.IsNull(errorDescription);

		// NotMappable carries a name and an error but no analysis, so TryGetAnalysis returns
		// false.
		return new InstanceConstructionMappingAnalysis(instanceId, instanceName, null, errorDescription);
	}

	/// <summary>
	/// Факт некорректного анализа привязки объекта к конструкции.
	/// </summary>
	/// <param name="instanceId">Идентификатор исходного привязанного объекта.</param>
	/// <param name="errorDescription">Описание ошибки анализа привязки.</param>
	/// <returns>Анализ привязки.</returns>
	public static InstanceConstructionMappingAnalysis Unavailable(
		ProductInstanceId instanceId,
		string errorDescription)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(instanceId.IsValid);
		Guard.ThrowIf.Argument.IsNull(errorDescription);

		// Unavailable carries only the error: both the name and the analysis are absent.
		return new InstanceConstructionMappingAnalysis(instanceId, null, null, errorDescription);
	}

	/// <summary>
	/// Попытка получения имени объекта для перепривязки.
	/// </summary>
	/// <param name="instanceName">Имя объекта.</param>
	/// <returns>Если имя объекта доступно, возвращает истину, иначе ложь.</returns>
	public bool TryGetInstanceName([MaybeNullWhen(false)] out string instanceName)
	{
		// Success depends only on whether the field was set, which the chosen factory decides.
		instanceName = _instanceName;
		return instanceName is not null;
	}

	/// <summary>
	/// Попытка получения анализа привязки объекта.
	/// </summary>
	/// <param name="analysis">Анализ привязки объекта.</param>
	/// <returns>Если анализ привязки доступен, возвращает истину, иначе ложь.</returns>
	public bool TryGetAnalysis([MaybeNullWhen(false)] out ConstructionMappingAnalysis analysis)
	{
		// Only Analyzed sets this field.
		analysis = _analysis;
		return analysis is not null;
	}

	/// <summary>
	/// Попытка получения описания ошибки анализа.
	/// </summary>
	/// <param name="errorDescription">Описание ошибки анализа.</param>
	/// <returns>Если описание ошибки доступно, возвращает истину, иначе ложь.</returns>
	public bool TryGetErrorDescription([MaybeNullWhen(false)] out string errorDescription)
	{
		// Both NotMappable and Unavailable set an error; Analyzed never does.
		errorDescription = _errorDescription;
		return errorDescription is not null;
	}
}
