using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Результат анализа возможности смены корневой конструкции.
/// </summary>
public sealed class NewRootConstructionAnalysis
{
	/// <summary>
	/// Пары мест текущего и нового дерева, если анализ их нашёл.
	/// </summary>
	private readonly Optional<ConstantDictionary<ProductInstanceId, NewTreePlace>> _samePlacePairs;

	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="newPlaces">Места в составе новой корневой конструкции.</param>
	/// <param name="samePlacePairs">Пары из мест текущего дерева и мест нового дерева, содержащие
	/// совпадающие с текущим деревом вложенные объекты.</param>
	public NewRootConstructionAnalysis(
		ConstantList<NewPlace> newPlaces,
		Optional<ConstantDictionary<ProductInstanceId, NewTreePlace>> samePlacePairs)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(newPlaces.IsValid);
		// The pairs are optional; a dictionary is checked only when one is present.
		if (samePlacePairs.HasValue)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(samePlacePairs.Value.IsValid);
		}

		NewPlaces = newPlaces;
		_samePlacePairs = samePlacePairs;
	}


	/// <summary>
	/// Места в составе новой корневой конструкции.
	/// </summary>
	public ConstantList<NewPlace> NewPlaces { get; }

	/// <summary>
	/// Пары из мест текущего дерева и мест нового дерева, содержащие совпадающие с текущим деревом вложенные объекты.
	/// </summary>
	/// <param name="samePlacePairs">Пары, если анализ их нашёл; иначе неинициализированный словарь.</param>
	/// <returns>Анализ нашёл пары; иначе false.</returns>
	public bool TryGetSamePlacePairs(out ConstantDictionary<ProductInstanceId, NewTreePlace> samePlacePairs)
	{
		samePlacePairs = _samePlacePairs.ValueOrDefault(default);
		return _samePlacePairs.HasValue;
	}


	/// <summary>
	/// Место в новой корневой конструкции.
	/// </summary>
	public sealed class NewPlace
	{
		/// <summary>
		/// Field texts are stored but have no accessor here; a key mapped to an absent value is
		/// allowed.
		/// </summary>
		private readonly ConstantDictionary<InstanceFieldId, Optional<string>> _readFieldValueTexts;

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="place">Место в корневой конструкции.</param>
		/// <param name="productId">Идентификатор продукта места.</param>
		/// <param name="nameInOwnerProduct">Отображаемое имя объекта в продукте-владельце в составе корневой конструкции.</param>
		/// <param name="kind">Вид места в корневой конструкции.</param>
		/// <param name="path">Путь к объекту места в корневой конструкции.</param>
		/// <param name="placementInNewRoot">Позиционирование объекта места относительно корневой конструкции.</param>
		/// <param name="readFieldValueTexts">Словарь специфических представлений значений полей.</param>
		public NewPlace(
			NewTreePlace place,
			ProductId productId,
			string nameInOwnerProduct,
			ConstructionKind kind,
			ConstructionPath path,
			TransformationMatrix placementInNewRoot,
			ConstantDictionary<InstanceFieldId, Optional<string>> readFieldValueTexts)
		{
			// Every reference or struct argument is checked; Kind is an enum and is taken
			// unchecked.
			Guard.ThrowIf.Argument.IsStructNotInitialized(place.IsValid);
			Guard.ThrowIf.Argument.IsStructNotInitialized(!productId.IsEmpty());
			Guard.ThrowIf.Argument.IsNull(nameInOwnerProduct);
			Guard.ThrowIf.Argument.IsNull(path);
			Guard.ThrowIf.Argument.IsNull(placementInNewRoot);
			Guard.ThrowIf.Argument.IsStructNotInitialized(readFieldValueTexts.IsValid);

			Place = place;
			ProductId = productId;
			NameInOwnerProduct = nameInOwnerProduct;
			Kind = kind;
			Path = path;
			PlacementInNewRoot = placementInNewRoot;
			_readFieldValueTexts = readFieldValueTexts;
		}


		/// <summary>
		/// Новое место в дереве корневой конструкции.
		/// </summary>
		public NewTreePlace Place { get; }

		/// <summary>
		/// Идентификатор продукта объекта нового дерева конструкций.
		/// </summary>
		public ProductId ProductId { get; }

		/// <summary>
		/// Отображаемое имя объекта в продукте-владельце в составе корневой конструкции.
		/// </summary>
		public string NameInOwnerProduct { get; }

		/// <summary>
		/// Вид места в корневой конструкции.
		/// </summary>
		public ConstructionKind Kind { get; }

		/// <summary>
		/// Путь к месту в корневой конструкции.
		/// </summary>
		public ConstructionPath Path { get; }

		/// <summary>
		/// Позиционирование объекта места относительно корневой конструкции.
		/// </summary>
		public TransformationMatrix PlacementInNewRoot { get; }
	}
}
