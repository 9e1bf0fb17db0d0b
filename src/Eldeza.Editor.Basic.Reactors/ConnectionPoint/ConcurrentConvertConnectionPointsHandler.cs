/*
 * Converts every connection point (an ISpaceConnection family) on the repository's products into
 * an instance of a chosen connection product, all inside one repository transaction. TryHandle
 * imports that product and then walks all other products through a queue. For each point, it
 * creates a new instance, copies the point's size and profile onto the instance's connection
 * point, copies its transformation onto the instance's graphic model, and then removes the point
 * family. A transformation given as a delegate or formula that reads another point can be
 * rewritten only after that point is converted. So TrySetTransformation and its helpers report
 * failure, and the product is queued again. The shared map from old point transformation fields to
 * new instance transformation fields lets later points redirect their references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events;
using Eldeza.Editor.Basic.Events.ConnectionPoint;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.ProgramRepository;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Reactors.ConnectionPoint;

/// <summary>
/// One instance per project lifetime scope, so the field ids resolved in the constructor serve
/// every command handled in that scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentConvertConnectionPointsHandler
    : IConcurrentRepositoryCommandHandler<EmptyOutput, ConvertConnectionPointsCommand>
{
    private readonly IConcurrentRepository _repository;
    /// <summary>
    /// Field id of ISpaceGraphicModel's Transformation, used to locate the transformation field on
    /// each new instance.
    /// </summary>
    private readonly DataValueFieldId _transformationFieldId;
    /// <summary>
    /// Field id of ISpaceConnection's Transformation, used by GetValue to read a point's own
    /// transformation.
    /// </summary>
    private readonly DataValueFieldId _pointTransformationFieldId;
    private readonly IConcurrentProgramRepositoriesImportHelper _programRepositoriesImportHelper;

    public ConcurrentConvertConnectionPointsHandler(IConcurrentRepository repository,
        IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
        IConcurrentProgramRepositoriesImportHelper programRepositoriesImportHelper)
    {
        Guard.ThrowIf.Argument.IsNull(programRepositoriesImportHelper);
        Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);
        Guard.ThrowIf.Argument.IsNull(repository);
        _repository = repository;
        _programRepositoriesImportHelper = programRepositoriesImportHelper;
        _transformationFieldId =
            familyFacadeFieldIdProvider
                .FromPredefinedFacade<ISpaceGraphicModel, TransformationMatrix>(g => g.Transformation);
        _pointTransformationFieldId =
            familyFacadeFieldIdProvider
                .FromPredefinedFacade<ISpaceConnection, TransformationMatrix>(c => c.Transformation);
    }

    public bool TryHandle(ConvertConnectionPointsCommand input, out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        output = new EmptyOutput();
        // Output is always an empty value; the result is whatever TryExecuteTransaction reports
        // for the lambda below.
        return _repository.TryExecuteTransaction(access =>
            {
                // If the connection product can't be got or imported, the lambda returns without
                // touching any product.
                if (!_programRepositoriesImportHelper
                        .TryGetOrImportProgramProduct(input.ConnectionProductId, access.GetCloningRepositoryAccess(),
                            out IProduct connection))
                {
                    return;
                }

                // Both families are needed: each new instance takes size and profile on its
                // connection point and the transformation on its graphic model.
                if (!connection.ContainsPredefinedFamilies<ISpaceConnectionPoint>() ||
                    !connection.ContainsPredefinedFamilies<ISpaceGraphicModel>())
                {
                    return;
                }

                // Maps each converted point's transformation field to the graphic-model
                // transformation field of its replacing instance. Delegate and formula sources are
                // rewritten through it, and its count measures progress per round.
                var translatedTransformationInstanceFieldIds = new Dictionary<InstanceFieldId, InstanceFieldId>();
                var products = new Queue<IProduct>(access.GetProducts());
                // A round is the queue as it stands when the round begins, which holds every product
                // with points left. A round that converts no point leaves points that depend on each
                // other or on points never converted, so retrying them would never end.
                int productsLeftInRound = products.Count;
                int convertedCountAtRoundStart = 0;
                while (products.Any())
                {
                    // Example: queue [P1, P2], where P1's point delegates to a point on P2. Round
                    // one defers P1 because its source is unconverted, and converts P2. The count
                    // rises, so round two starts with [P1], and the source is now in the map.
                    if (productsLeftInRound == 0)
                    {
                        if (translatedTransformationInstanceFieldIds.Count == convertedCountAtRoundStart)
                        {
                            throw new ArgumentException(@"Connection point transformations depend on points that cannot be converted");
                        }

                        productsLeftInRound = products.Count;
                        convertedCountAtRoundStart = translatedTransformationInstanceFieldIds.Count;
                    }

                    productsLeftInRound--;
                    IProduct product = products.Dequeue();
                    // The connection product is dropped from the queue and gets no instance of
                    // itself.
                    if (product.ProductId == input.ConnectionProductId)
                    {
                        continue;
                    }

                    foreach (var point in product.GetPredefinedFamilies<ISpaceConnection>())
                    {
                        // The instance is created before it is known whether the transformation
                        // can be rewritten.
                        IProductInstance instance = product.NewProductInstance(connection);
                        if (!instance.TryGetPredefinedFamily(out ProductInstancePredefinedFamily<ISpaceGraphicModel>
                                              graphicModel) ||
                            !instance.TryGetPredefinedFamily(
                                out ProductInstancePredefinedFamily<ISpaceConnectionPoint> connectionPoint))
                        {
                            throw new ArgumentException(@"Instance does not contain necessary families");
                        }

                        // Size, slot count and profile are copied before the transformation step;
                        // if that step fails, the whole instance is removed.
                        connectionPoint.EditableFacade()
                            .SetProperty(p => p.Width, point.Facade().Width)
                            .SetProperty(p => p.Height, point.Facade().Height)
                            .SetProperty(p => p.AlignmentSlotCount, point.Facade().AlignmentSlotCount)
                            .SetProperty(p => p.Profile, point.Facade().Profile);

                        // pointFieldId is the point's own transformation field, the key that other
                        // points' delegates and formulas refer to.
                        GetValue(point, out IEvaluableValue value, out InstanceFieldId pointFieldId);
                        InstanceFieldId transformationInstanceFieldId =
                            graphicModel.AsRepositoryObject().GetProperty<TransformationMatrix>(_transformationFieldId).FieldId;
                        if (TrySetTransformation(access, value, point, graphicModel, translatedTransformationInstanceFieldIds, instance, transformationInstanceFieldId))
                        {
                            // With the mapping recorded, later points, in this round or a later
                            // one, can reference the new instance instead of deferring.
                            translatedTransformationInstanceFieldIds.Add(pointFieldId,
                                transformationInstanceFieldId);
                            product.TryRemoveFamily(point);
                        }
                        else
                        {
                            // Deferred: the product goes back to the end of the queue for a later
                            // round, and the partly built instance is discarded.
                            products.Enqueue(product);
                            product.RemoveProductInstance(instance);
                        }
                    }
                }
            }, TransactionDescription.ConvertConnectionPoints);
    }

    /// <summary>
    /// Writes the point's transformation onto the new instance's graphic model according to the
    /// kind of evaluable value. A constant is copied through the facade, while delegates and
    /// formulas are rewritten to reference converted fields. Returns false only when a reference
    /// targets a point not yet converted. Any other value type throws ArgumentOutOfRangeException.
    /// </summary>
    private bool TrySetTransformation(RepositoryWriteAccess access, IEvaluableValue value, ProductPredefinedFamily<ISpaceConnection> point,  ProductInstancePredefinedFamily<ISpaceGraphicModel> graphicModel, IReadOnlyDictionary<InstanceFieldId, InstanceFieldId> translatedTransformationInstanceFieldIds,  IProductInstance instance, InstanceFieldId instanceTransformationFieldId)
    {
        switch (value)
        {
            case ConstantValue<TransformationMatrix>:
                // The matrix is read again from the point's facade rather than from value.
                graphicModel.EditableFacade()
                    .SetProperty(m => m.Transformation, point.Facade().Transformation);
                break;
            case DelegateValue<TransformationMatrix> delegateValue:
                if (!TrySetDelegateValue(delegateValue, translatedTransformationInstanceFieldIds, access,
                        instanceTransformationFieldId, instance))
                {
                    return false;
                }

                break;
            case FormulaValue<TransformationMatrix> formulaValue:
                if (!TrySetFormulaValue(formulaValue, translatedTransformationInstanceFieldIds, access,
                        instanceTransformationFieldId, instance))
                {
                    return false;
                }

                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }

        return true;
    }

    /// <summary>
    /// If the source point was converted, the delegate's source becomes the replacing instance's
    /// transformation field. A source in an ISpaceConnection family that is missing from the map is
    /// a point still waiting, so false defers this one. A source in any other family, or in a
    /// family TryGetFamily can't find, is kept as is.
    /// </summary>
    private bool TrySetDelegateValue(DelegateValue<TransformationMatrix> delegateValue,
        IReadOnlyDictionary<InstanceFieldId, InstanceFieldId> translatedTransformationInstanceFieldIds,
        RepositoryWriteAccess access, InstanceFieldId instanceTransformationFieldId, IProductInstance instance)
    {
        InstanceFieldId valueSource;
        if (translatedTransformationInstanceFieldIds.TryGetValue(delegateValue.ValueSource, out InstanceFieldId translatedTransformationInstanceFieldId))
        {
            valueSource = translatedTransformationInstanceFieldId;
        }
        else
        {
            if (access.TryGetFamily(delegateValue.ValueSource.FamilyId, out IFamily? family) && family.FamilyDescription.FamilyType == typeof(ISpaceConnection))
            {
                return false;
            }
            valueSource = delegateValue.ValueSource;
        }
        // The rewritten delegate is stored as an instance value on the instance's graphic-model
        // transformation field.
        instance
            .GetObjectReflection()
            .SetInstanceValue<DelegateValue<TransformationMatrix>>(instanceTransformationFieldId,
                new DelegateValue<TransformationMatrix>(valueSource));
        return true;
    }
    
    /// <summary>
    /// Applies the same translation as TrySetDelegateValue to each formula dependency, keeping
    /// their order, and leaves the expression text unchanged. The first dependency on an
    /// unconverted point returns false and drops the partial builder, so nothing is written.
    /// </summary>
    private bool TrySetFormulaValue(FormulaValue<TransformationMatrix> formulaValue,
        IReadOnlyDictionary<InstanceFieldId, InstanceFieldId> translatedTransformationInstanceFieldIds,
        RepositoryWriteAccess access, InstanceFieldId instanceTransformationFieldId, IProductInstance instance)
    {
        ConstantList<InstanceFieldId>.Builder dependenciesBuilder =
            ConstantList.CreateBuilder<InstanceFieldId>(formulaValue.Dependencies.Count);
        foreach (InstanceFieldId oldFieldId in formulaValue.Dependencies)
        {
            if (translatedTransformationInstanceFieldIds.TryGetValue(oldFieldId, out var translatedFieldId))
            {
                dependenciesBuilder.Add(translatedFieldId);
            }
            else
            {
                if (access.TryGetFamily(oldFieldId.FamilyId, out IFamily? family) && family.FamilyDescription.FamilyType == typeof(ISpaceConnection))
                {
                    return false;
                }
                dependenciesBuilder.Add(oldFieldId);
            }
        }
        instance
            .GetObjectReflection()
            .SetInstanceValue<FormulaValue<TransformationMatrix>>(instanceTransformationFieldId,
                new FormulaValue<TransformationMatrix>(dependenciesBuilder.MoveToConstant(),
                    formulaValue.Expression));
        return true;
    }

    /// <summary>
    /// Returns the point's transformation as an evaluable value together with its field id. When
    /// the current context holds no value for that field, an identity constant stands in. Otherwise
    /// the stored value is cast to IEvaluableValue, and the cast throws if it is not one.
    /// </summary>
    private void GetValue(ProductPredefinedFamily<ISpaceConnection> point,
        out IEvaluableValue value,
        out InstanceFieldId pointFieldId)
    {
        IPropertyInstance<TransformationMatrix> pointTransformation = point.GetProperty<TransformationMatrix>(_pointTransformationFieldId);
        ReadOnlyDictionary<InstanceFieldId, IDataField> values =
            point.AsRepositoryObject().GetObjectReflection().GetCurrentContextInstanceValues();
        if (!values.TryGetValue(pointTransformation.FieldId, out IDataField? valuesDataField))
        {
            IEvaluableValue constantValue = new ConstantValue<TransformationMatrix>(TransformationMatrix.Identity);
            value = constantValue;
        }
        else
        {
            value = (IEvaluableValue)valuesDataField.GetValue();
        }

        pointFieldId = pointTransformation.FieldId;
    }
}
