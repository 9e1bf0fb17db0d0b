using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Модель представления списка классов элементов.
/// </summary>
public sealed class BlockingProductListViewModel
{
	/// <summary>
	/// Инициализирует экземпляр объекта класса <see cref="BlockingProductListViewModel"/>.
	/// </summary>
	/// <param name="blockingProducts">Имена классов элементов.</param>
	/// <exception cref="ArgumentNullException">Параметр <paramref name="blockingProducts"/> содержит пустую ссылку.</exception>
	public BlockingProductListViewModel(IReadOnlyList<string> blockingProducts)
	{
		Guard.ThrowIf.Argument.IsNull(blockingProducts);

		// The list is kept as given, without a copy, so later changes by the caller show through.
		BlockingProducts = blockingProducts;
	}

	/// <summary>
	/// Возвращает имена классов блокирующих элементов.
	/// </summary>
	public IReadOnlyList<string> BlockingProducts { get; }
}
