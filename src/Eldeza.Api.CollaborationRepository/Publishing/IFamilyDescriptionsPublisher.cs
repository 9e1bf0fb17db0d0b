/*
 * Declares the step that writes the exchange model's family descriptions through a write access.
 * Publish returns them keyed by FamilyFacadeId. IProductsPublisher takes a dictionary with the
 * same key and value types as its published family descriptions. Problems are reported into the
 * diagnostic log.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model.Output;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Api.Model;

namespace Eldeza.Api.CollaborationRepository.Publishing;

/// <summary>
/// Публикует описания семейств модели обмена в репозиторий.
/// </summary>
internal interface IFamilyDescriptionsPublisher
{
    ConstantDictionary<FamilyFacadeId, IFamilyDescription> Publish(RepositoryWriteAccess access, ExchangeModelStructure modelStructure, OperationDiagnosticLog operationDiagnosticLog);
}
