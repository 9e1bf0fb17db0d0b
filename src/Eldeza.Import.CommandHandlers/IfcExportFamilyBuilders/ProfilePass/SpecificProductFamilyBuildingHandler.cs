/*
 * Product family handler that holds specific handlers keyed by Type; its constructor rejects a
 * default dictionary struct that was never built.
 */
using System;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    internal sealed class SpecificProductFamilyBuildingHandler : IProductFamilyBuildingHandler
    {
        private readonly ConstantDictionary<Type, ISpecificProductFamilyBuildingHandler> _handlers;

        public SpecificProductFamilyBuildingHandler(ConstantDictionary<Type, ISpecificProductFamilyBuildingHandler> handlers)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(handlers.IsValid, nameof(handlers));
            _handlers = handlers;
        }
    }
}
