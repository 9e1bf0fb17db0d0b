namespace Eldeza.CadTableView;

using Eldeza.TableView.Render;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Страница ЧТЗ фрагмента: структура фрагмента, её высота и точка вставки его анонимной меры.
/// </summary>
/// <param name="Structure">Структура фрагмента данной страницы.</param>
/// <param name="Height">Высота фрагмента.</param>
/// <param name="Origin">Точка вставки анонимной меры фрагмента на странице.</param>
internal sealed record TablePage(
    TableRenderStructure Structure,
    Distance Height,
    Position2D Origin);
