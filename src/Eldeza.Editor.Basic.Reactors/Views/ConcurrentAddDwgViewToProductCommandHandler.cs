/*
 * Handles AddDwgViewToProductCommand in one repository transaction: it looks up the product,
 * creates a DWG view for it and reads the DWG file name from the view's parameters facade. The
 * result leaves the transaction through a captured local. It is returned only when the transaction
 * reports success and the product was found.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.Views
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAddDwgViewToProductCommandHandler : IConcurrentRepositoryCommandHandler<DwgProductViewData, AddDwgViewToProductCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepository                  _concurrentRepository;
        private readonly IConcurrentDwgViewCreator              _viewCreator;


        public ConcurrentAddDwgViewToProductCommandHandler( IConcurrentRepository                   concurrentRepository, 
                                                            IConcurrentDwgViewCreator               viewCreator)
        {
            Guard.ThrowIf.Argument.IsNull(viewCreator, nameof(viewCreator));
            Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));

            _concurrentRepository = concurrentRepository;
            _viewCreator = viewCreator;
        }

        public Boolean TryHandle(AddDwgViewToProductCommand input, [MaybeNullWhen(false)] out DwgProductViewData output)
        {
            Guard.ThrowIf.Argument.IsNull(input, nameof(input));
            // This local is set only inside the transaction callback, and it stays null when no
            // product has the given id.
            DwgProductViewData? viewData = null;
            // An out parameter must be assigned on every path, including the false return below.
            output = default;

            // Both conditions must hold. A failed transaction gives false even if viewData was set
            // inside the callback, and a successful transaction with an unknown product also gives
            // false.
            if (_concurrentRepository.TryExecuteTransaction(connection => 
                {
                    // A missing product is not an error here. The callback returns without
                    // creating a view, and the handler then returns false.
                    if (connection.TryGetProduct(input.ProductId, out var product))
                    {
                        var view = _viewCreator.CreateView(product, input.CreationData);
                        // The Throw in GetPredefinedFamilyOrThrow signals failure by exception, so
                        // a view without IDwgViewParameters does not yield a result.
                        var facade = view.GetPredefinedFamilyOrThrow<ModelsRepository.BasicData.IDwgViewParameters>().Facade();
                        viewData = new DwgProductViewData(view.Id, facade.DwgFileName);
                    }
                }, 
                TransactionDescription.AddingView) 
                    && viewData is not null)
            {
                output = viewData;
                return true;
            }
            return false;

        }
    }
}
