/*
 * Instance family handler that holds specific handlers keyed by Type; its constructor rejects a
 * default dictionary struct that was never built.
 */
using System;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    internal sealed class SpecificInstanceFamilyBuildingHandler : IInstanceFamilyBuildingHandler
    {
        private readonly ConstantDictionary<Type, ISpecificInstanceFamilyBuildingHandler> _handlers;

        public SpecificInstanceFamilyBuildingHandler(ConstantDictionary<Type, ISpecificInstanceFamilyBuildingHandler> handlers)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(handlers.IsValid, nameof(handlers));
            _handlers = handlers;
        }
    }
}
