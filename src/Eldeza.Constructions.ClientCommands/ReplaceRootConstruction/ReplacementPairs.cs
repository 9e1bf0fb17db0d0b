using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.DataProvider;
using NewPlace = Eldeza.Constructions.Commands.NewRootConstructionAnalysis.NewPlace;
using OldConstruction = Eldeza.Constructions.Commands.RootConstructionReplacementAnalysis.OldConstruction;

namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction
{
    /// <summary>
    /// Индексы мест нового дерева для подбора пар: по месту, по продукту, по виду с именем
    /// и по продукту с именем. Неоднозначный ключ хранит <see langword="null"/>.
    /// </summary>
    internal sealed class ReplacementPairs
    {
        private readonly ConstantDictionary<NewTreePlace, NewPlace> _newPlaceByPlace;

        // Места, которые анализ нового дерева сам сопоставил прежним конструкциям.
        private readonly ConstantDictionary<ProductInstanceId, NewTreePlace> _samePlaceByOldConstruction;

        private readonly ConstantDictionary<ProductId, NewPlace> _singlePlaceByProduct;

        // По виду конструкции и имени в продукте-хозяине.
        private readonly ConstantDictionary<(ConstructionKind Kind, string Name), NewPlace> _singlePlaceByKindAndName;

        // По продукту и имени в продукте-хозяине.
        private readonly ConstantDictionary<(ProductId Product, string Name), NewPlace> _singlePlaceByProductAndName;

        /// <param name="newTree">Анализ нового дерева: его места и сопоставленные пары.</param>
        internal ReplacementPairs(NewRootConstructionAnalysis newTree)
        {
            Guard.ThrowIf.Argument.IsNull(newTree, nameof(newTree));

            int capacity = newTree.NewPlaces.Count;
            ConstantDictionary<NewTreePlace, NewPlace>.Builder newPlaceByPlace = ConstantDictionary.CreateBuilder<NewTreePlace, NewPlace>(capacity);
            ConstantDictionary<ProductId, NewPlace>.Builder singlePlaceByProduct = ConstantDictionary.CreateBuilder<ProductId, NewPlace>(capacity);
            ConstantDictionary<(ConstructionKind, string), NewPlace>.Builder singlePlaceByKindAndName = ConstantDictionary.CreateBuilder<(ConstructionKind, string), NewPlace>(capacity);
            ConstantDictionary<(ProductId, string), NewPlace>.Builder singlePlaceByProductAndName = ConstantDictionary.CreateBuilder<(ProductId, string), NewPlace>(capacity);

            foreach (NewPlace value in newTree.NewPlaces)
            {
                // Each place must occur only once, because Add is used here and not the duplicate
                // handling of AddPlace.
                newPlaceByPlace.Add(value.Place, value);
                AddPlace(singlePlaceByProduct, value.ProductId, value);
                AddPlace(singlePlaceByKindAndName, (value.Kind, value.NameInOwnerProduct), value);
                AddPlace(singlePlaceByProductAndName, (value.ProductId, value.NameInOwnerProduct), value);
            }

            _newPlaceByPlace = newPlaceByPlace.MoveToConstant();
            _singlePlaceByProduct = singlePlaceByProduct.MoveToConstant();
            _singlePlaceByKindAndName = singlePlaceByKindAndName.MoveToConstant();
            _singlePlaceByProductAndName = singlePlaceByProductAndName.MoveToConstant();

            // Places that the new-tree analysis already matched to old constructions are used as
            // given, not rebuilt from these indexes.
            newTree.TryGetSamePlacePairs(out _samePlaceByOldConstruction);
        }

        /// <summary>
        /// Может ли прежняя конструкция занять это место: без сопоставленных имён экземпляров —
        /// любое место, иначе — только место того же продукта.
        /// </summary>
        internal static bool IsAllowed(OldConstruction oldConstruction, NewPlace place)
        {
            Guard.ThrowIf.Argument.IsNull(oldConstruction, nameof(oldConstruction));
            Guard.ThrowIf.Argument.IsNull(place, nameof(place));

            // An old construction with no mapped instance names carries nothing tied to its
            // product, so it can take any place.
            if (oldConstruction.MappedInstanceNames.Count == 0)
            {
                return true;
            }

            return place.ProductId == oldConstruction.ProductId;
        }

        /// <summary>
        /// The first place seen under a key is stored. A second place under the same key turns the
        /// entry into null, and later ones leave it null.
        /// </summary>
        private static void AddPlace<TKey>(
            ConstantDictionary<TKey, NewPlace>.Builder singlePlaces,
            TKey key,
            NewPlace place)
            where TKey : notnull
        {
            if (singlePlaces.ContainsKey(key))
            {
                // Повторившийся ключ неоднозначен.
                singlePlaces[key] = null;
                return;
            }

            singlePlaces.Add(key, place);
        }
    }
}
