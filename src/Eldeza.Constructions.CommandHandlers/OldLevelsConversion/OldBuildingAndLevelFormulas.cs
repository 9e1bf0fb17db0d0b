/*
 * Rewrites the dependencies of delegate, formula and indirect-formula values held by a product's
 * families, its view families and its top-level nested instances, so that values reading old level
 * and building fields read the matching fields of the replacing constructions.
 * RewriteAndPassInstanceValues walks these owners and passes each value through
 * FindRewrittenValue. That method rebuilds the value around the dependencies DependencyRewriter
 * can redirect, using identifiers resolved once in FamilyIds. Values reading a user custom option
 * of an old instance are queued in shared state and written only when
 * RewriteValuesReferringToOldOptions runs afterwards. Whatever cannot be redirected stays
 * unchanged and is reported to the conversion summary.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.Constructions.OldLevelsConversion;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

using Building = Eldeza.ModelsRepository.BasicData.Building;
using CBle = Eldeza.ModelsRepository.BasicData.Levels;
using Cons = Eldeza.ModelsRepository.BasicData.Constructions;
using Length = Prisarix.Common.ValueObjects.Common.Length;

using Conn = Eldeza.ModelsRepository.Connection;
using Ds = Eldeza.ModelsRepository.DataProvider;
using DsFields = Eldeza.ModelsRepository.DataProvider.Fields;
using DsEvFields = Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Fam = Eldeza.ModelsRepository.Families;
using Objs = Eldeza.ModelsRepository.Objects;
using ObjsProps = Eldeza.ModelsRepository.ObjectsProperties;
using Pf = Eldeza.ModelsRepository.PredefinedFamilies;
using Pr = Eldeza.ModelsRepository.Products;
using Sr = Eldeza.ModelsRepository.Services;

using Vi = Eldeza.ModelsRepository.Views;

namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion {

    /// <summary>
    /// Rewrites the field dependencies stored inside property values of converted
    /// products, so formulas keep addressing the corresponding fields of the
    /// replacing constructions after the conversion.
    /// </summary>
    internal sealed partial class OldBuildingAndLevelFormulas {

        /// <summary>
        /// Used to reach the writable family behind a family that is read through its read-only
        /// reflection. It is also handed to the dependency rewriter.
        /// </summary>
        private readonly Conn::RepositoryWriteAccess _writeAccess;
        /// <summary>
        /// Classifies nested instance products. The kind decides which top-level instances are
        /// rewritten and which nested instances count as old buildings or levels.
        /// </summary>
        private readonly OldOrNewConstructionKindCache _productKinds;
        /// <summary>
        /// Knows which old nested instances were replaced and by what. It is used to skip and
        /// report the values of replaced nested instances.
        /// </summary>
        private readonly ConvertedConstructions _constructions;
        private readonly ConversionSummary _summary;
        /// <summary>
        /// Built in the constructor with the same write access, kinds, constructions and summary,
        /// so its reports land in the same conversion summary as the reports made by this class.
        /// </summary>
        private readonly DependencyRewriter _dependencies;
        /// <summary>
        /// Deferred values, filled while family and instance values are rewritten and drained by
        /// RewriteValuesReferringToOldOptions. The list persists across calls of
        /// RewriteAndPassInstanceValues until that method clears it, so values from several calls
        /// are written together.
        /// </summary>
        private readonly List<ValueReferringToOldOption> _valuesReferringToOldOptions
            = new List<ValueReferringToOldOption>();

        /// <summary>
        /// The schema and field id provider are used only here, to resolve the facade, family and
        /// field identifiers once into FamilyIds. The rewriter then compares each dependency
        /// against those stored values.
        /// </summary>
        internal OldBuildingAndLevelFormulas(
            Conn::RepositoryWriteAccess writeAccess,
            OldBuildingAndLevelFieldReplacements fieldReplacements,
            OldOrNewConstructionKindCache productKinds,
            Pf::IConcurrentFamilyFacadeSchema schema,
            Sr::IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider,
            OldFamilyFieldNames fieldNames,
            ConvertedConstructions constructions,
            ConversionSummary summary) {
            Guard.ThrowIf.Argument.IsNull(fieldReplacements);
            Guard.ThrowIf.Argument.IsNull(productKinds);
            Guard.ThrowIf.Argument.IsNull(schema);
            Guard.ThrowIf.Argument.IsNull(fieldIdProvider);
            Guard.ThrowIf.Argument.IsNull(fieldNames);
            Guard.ThrowIf.Argument.IsNull(constructions);
            Guard.ThrowIf.Argument.IsNull(summary);
            _writeAccess = writeAccess;
            _productKinds = productKinds;
            _constructions = constructions;
            _summary = summary;
            var familyIds = new FamilyIds(schema, fieldIdProvider);
            _dependencies = new DependencyRewriter(
                familyIds, writeAccess, fieldReplacements, fieldNames, productKinds, constructions, summary);
        }

        /// <summary>
        /// Rewrites the values of one product. The product's own families and its view families
        /// come first. Each top-level nested instance is then handled according to the kind of its
        /// product, which also decides whether the instance feeds the bindings. Values referring to
        /// options of old instances are only queued here.
        /// </summary>
        internal void RewriteAndPassInstanceValues(
            Pr::IProduct product,
            ConstantDictionary<Ds::RepositoryObjectId, ReplacedFamily> replacedFamilies,
            OldBuildingAndLevelBindings bindings,
            ExistingLevelFieldsWithInsertionValues existingLevelFieldsWithInsertionValues) {
            Guard.ThrowIf.Argument.IsNull(product);
            // A default ConstantDictionary is not valid, so an uninitialized map of replaced
            // families is rejected before any value is read.
            Guard.ThrowIf.Argument.IsStructNotInitialized(replacedFamilies.IsValid, nameof(replacedFamilies));
            Guard.ThrowIf.Argument.IsNull(bindings);
            Guard.ThrowIf.Argument.IsNull(existingLevelFieldsWithInsertionValues);
            // Values are read through the read-only product; writes go through writable
            // reflections obtained separately.
            Pr::IReadOnlyProduct readOnlyProduct = product.AsReadOnly();

            foreach ((Fam::IReadOnlyFamily family, Vi::IReadOnlyProductView? view) in SelectFamilyValueOwners(readOnlyProduct)) {
                RewriteFamilyValues(readOnlyProduct, family, view, replacedFamilies);
            }
            // Only top-level instances are visited here. Fields of deeper instances are handled
            // through the context carried by the fields each top-level instance holds.
            foreach (Pr::IProductInstance topInstance in product.NestedInstances) {
                // The kind comes from the product of the instance, not from the instance itself.
                OldOrNewConstructionKind kind = _productKinds.GetKind(topInstance.AsReadOnly().Product);
                OldBuildingAndLevelBindings? instanceBindings;
                switch (kind) {
                    // Proper constructions and old levels are passed over, so their values are
                    // neither rewritten nor collected into the bindings.
                    case OldOrNewConstructionKind.ProperConstruction: continue;
                    case OldOrNewConstructionKind.OldLevel: continue;
                    // A null binding set makes RewriteAndPassTopInstanceValues skip collecting.
                    // Its values are still rewritten and registered for insertion values.
                    case OldOrNewConstructionKind.OldOrPartialConstruction: instanceBindings = null; break;
                    // Only exhibition constructions feed the product's bindings.
                    case OldOrNewConstructionKind.ExhibitionConstruction: instanceBindings = bindings; break;
                    // Any kind outside the four handled cases is rejected.
                    default: throw new InvalidEnumArgumentException(nameof(kind), (int)kind, typeof(OldOrNewConstructionKind));
                }
                RewriteAndPassTopInstanceValues(
                    product, topInstance, replacedFamilies, instanceBindings, existingLevelFieldsWithInsertionValues);
            }
        }

        /// <summary>
        /// Rewrites the values referring to options of a replaced old instance once the
        /// bindings of the whole product are known.
        /// </summary>
        internal void RewriteValuesReferringToOldOptions() {
            // Each deferred value goes through the same dispatch as the immediate ones, and its
            // option dependencies are handled by the last branch of DependencyRewriter.TryRewrite.
            // Values for which nothing is rewritten are dropped. Each write happens at once
            // through the reflection captured when the value was deferred.
            foreach (ValueReferringToOldOption entry in _valuesReferringToOldOptions) {
                if (FindRewrittenValue(entry.Value) is RewrittenValue rewritten) {
                    rewritten.Writer.Write(entry.Reflection, rewritten.FieldId, rewritten.Value);
                }
            }
            // Clearing prevents the same values from being written again by a later call.
            _valuesReferringToOldOptions.Clear();
        }

        /// <summary>
        /// Answers whether any value depends on the given family. The values checked are those of
        /// the product's families, its view families and its nested instances that are not old
        /// buildings or levels. Direct dependencies match by family object id; indirect parameters
        /// match by facade id.
        /// </summary>
        internal bool RefersToFamily(Pr::IReadOnlyProduct product, Fam::ReadOnlyProductFamily family) {
            Guard.ThrowIf.Argument.IsNull(product);
            // Families and view families are checked first, each through its own reflection.
            foreach ((Fam::IReadOnlyFamily f, _) in SelectFamilyValueOwners(product)) {
                if (RefersToFamily(f.GetObjectReflection(), family)) {
                    return true;
                }
            }
            // Values held by old buildings and levels are ignored, so a reference from inside them
            // does not count.
            foreach (Pr::IReadOnlyProductInstance nested in product.NestedInstances) {
                if (!_productKinds.IsOldBuildingOrLevel(nested.Product)
                        && RefersToFamily(nested.GetObjectReflection(), family)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans the current context values of one object. A dependency matches when its family
        /// object equals the given family's object, whatever instance context it carries. An
        /// indirect formula matches when any facade in any parameter chain equals the family's
        /// facade. Example: a formula depending on the family in two nested contexts matches on the
        /// first one found.
        /// </summary>
        private static bool RefersToFamily(
            Objs::IReadOnlyRepositoryObjectReflection reflection, Fam::ReadOnlyProductFamily family) {
            foreach ((Ds::InstanceFieldId id, DsFields::IDataField field) in reflection.GetCurrentContextInstanceValues()) {
                switch (field.GetValue()) {
                    // Constants depend on nothing.
                    case DsEvFields::IConstantValue:
                        break;
                    case DsEvFields::IValueWithDependencies withDependencies:
                        foreach (Ds::InstanceFieldId dependency in withDependencies.Dependencies) {
                            if (dependency.FamilyId.DataObjectId.Equals(family.Id.DataObjectId)) {
                                return true;
                            }
                        }
                        break;
                    case DsEvFields::IIndirectFormulaValue indirectFormula:
                        foreach (Ds::IndirectInstanceFieldId parameter in indirectFormula.Parameters) {
                            foreach (Ds::FamilyFieldIdInHierarchy fieldId
                                    in parameter.FamilyFieldIdChain.IdentifiersHierarchy) {
                                if (fieldId.FacadeId.Equals(family.FamilyDescription.FacadeId)) {
                                    return true;
                                }
                            }
                        }
                        break;
                    // Value kinds outside the handled ones are rejected rather than treated as
                    // independent.
                    default:
                        throw new InvalidOperationException(
                            "A field value is a constant, a formula, a delegate or an indirect formula");
                }
            }
            return false;
        }

        /// <summary>
        /// Enumerates the families of a product and of its model views, each with the
        /// view holding it.
        /// </summary>
        private static IEnumerable<(Fam::IReadOnlyFamily Family, Vi::IReadOnlyProductView? View)> SelectFamilyValueOwners(
                Pr::IReadOnlyProduct product) {
            // Lazily yields each product family with a null view, then each view's families with
            // their view. The view is carried only to name the owner in reports.
            foreach (Fam::ReadOnlyProductFamily family in product.Families) {
                yield return (family.AsRepositoryObject(), null);
            }
            foreach (Vi::IReadOnlyProductView view in product.ModelViewsRead) {
                foreach (Fam::ReadOnlyViewFamily family in view.Families) {
                    yield return (family.AsRepositoryObject(), view);
                }
            }
        }

        /// <summary>
        /// Rewrites the values of a family in place. Values referring to an option of an
        /// old instance are kept aside until the bindings of the product are known.
        /// </summary>
        private void RewriteFamilyValues(
                Pr::IReadOnlyProduct product, Fam::IReadOnlyFamily family, Vi::IReadOnlyProductView? view,
                ConstantDictionary<Ds::RepositoryObjectId, ReplacedFamily> replacedFamilies) {
            // Both the writable reflection and the list are created lazily, so a family with
            // nothing to write or defer is never looked up for writing.
            Objs::IRepositoryObjectReflection? writableReflection = null;
            List<RewrittenValue>? rewrittenValues = null;
            foreach ((Ds::InstanceFieldId id, DsFields::IDataField field) in family.GetObjectReflection().GetCurrentContextInstanceValues()) {
                // Each value is wrapped with its owner, so the rewriter can find the product,
                // family and view for lookups and reports.
                var value = ValueBeingRewritten.OfFamily(product, family, view, id, field.GetValue(), replacedFamilies);
                // A value with any option dependency on an old instance is deferred as a whole, so
                // its other dependencies are not rewritten now either.
                if (_dependencies.RefersToOptionOfOldInstance(value.Value)) {
                    writableReflection ??= GetWritableReflection(family);
                    _valuesReferringToOldOptions.Add(new ValueReferringToOldOption(writableReflection, value));
                } else {
                    AddRewrittenValue(value, ref rewrittenValues);
                }
            }
            // All rewritten values of the family are written in one pass after the enumeration
            // ends. If none changed, the family is left untouched.
            if (rewrittenValues is not null) {
                writableReflection ??= GetWritableReflection(family);
                Write(writableReflection, rewrittenValues);
            }
        }

        /// <summary>
        /// Collects the bindings and insertion values of a top-level instance, reports the
        /// values of nested instances that a construction replaced, and rewrites the
        /// other values of the instance.
        /// </summary>
        private void RewriteAndPassTopInstanceValues(
                Pr::IProduct product, Pr::IProductInstance topInstance,
                ConstantDictionary<Ds::RepositoryObjectId, ReplacedFamily> replacedFamilies,
                OldBuildingAndLevelBindings? instanceBindings,
                ExistingLevelFieldsWithInsertionValues existingLevelFieldsWithInsertionValues) {
            Pr::IReadOnlyProduct readOnlyProduct = product.AsReadOnly();
            // The values are read once through the read-only reflection. Writes later go through
            // the read-write reflection of the same instance.
            ReadOnlyDictionary<Ds::InstanceFieldId, DsFields::IDataField> values
                = topInstance.AsReadOnly().GetObjectReflection().GetCurrentContextInstanceValues();
            List<RewrittenValue>? rewrittenValues = null;
            // Records old instances already reported, so each replaced nested instance is reported
            // once however many of its fields the top-level instance holds.
            HashSet<Ds::ProductInstanceId>? reportedNestedInstances = null;
            foreach ((Ds::InstanceFieldId id, DsFields::IDataField field) in values) {
                // Bindings and insertion values are collected for every field before any skip, so
                // fields of replaced nested instances still take part.
                instanceBindings?.Collect(product, topInstance, id);
                existingLevelFieldsWithInsertionValues.RegisterValue(id);
                // A field whose context ends at a replaced nested instance is not rewritten.
                // Example: three fields of the same replaced instance produce a single report,
                // because HashSet.Add returns false for the second and third.
                if (TryGetReplacedNestedInstance(id, out Ds::ProductInstanceId oldInstanceId)) {
                    if ((reportedNestedInstances ??= new HashSet<Ds::ProductInstanceId>()).Add(oldInstanceId)) {
                        ReportNestedOldInstanceValuesLost(readOnlyProduct, oldInstanceId);
                    }
                    continue;
                }
                var value = ValueBeingRewritten.OfInstance(readOnlyProduct, topInstance, id, field.GetValue(), replacedFamilies);
                if (_dependencies.RefersToOptionOfOldInstance(value.Value)) {
                    // The top-level instance is cast to its read-write form to obtain a writable
                    // reflection. The deferred entry keeps that reflection for the later write.
                    Objs::IRepositoryObjectReflection reflection = ((Objs::IReadWriteRepositoryObject)topInstance).GetObjectReflection();
                    _valuesReferringToOldOptions.Add(new ValueReferringToOldOption(reflection, value));
                } else {
                    AddRewrittenValue(value, ref rewrittenValues);
                }
            }
            if (rewrittenValues is not null) {
                // Written once after the loop, and only when at least one value changed.
                Write(((Objs::IReadWriteRepositoryObject)topInstance).GetObjectReflection(), rewrittenValues);
            }
        }

        /// <summary>
        /// Builds a family id from the data object id alone, without context. The write access is
        /// required, as an invariant, to provide that family.
        /// </summary>
        private Objs::IRepositoryObjectReflection GetWritableReflection(Objs::IReadOnlyRepositoryObject family) {
            Guard.ThrowIf.Invariant.Failed(_writeAccess.TryGetFamily(
                new Ds::FamilyId(family.Id.DataObjectId), out Fam::IFamily? writableFamily),
                "The family whose values are read is available for writing");
            return ((Objs::IReadWriteRepositoryObject)writableFamily).GetObjectReflection();
        }

        /// <summary>
        /// Each value is written with the writer chosen for its original value type, so a rewritten
        /// value keeps the type of the value it replaces.
        /// </summary>
        private static void Write(
                Objs::IRepositoryObjectReflection reflection, ReadOnlyList<RewrittenValue> rewrittenValues) {
            foreach (RewrittenValue rewritten in rewrittenValues) {
                rewritten.Writer.Write(reflection, rewritten.FieldId, rewritten.Value);
            }
        }

        /// <summary>
        /// A null result means nothing changed, so nothing is added. The list is created on the
        /// first change, so a null list tells the caller there is nothing to write.
        /// </summary>
        private void AddRewrittenValue(
                in ValueBeingRewritten value, ref List<RewrittenValue>? rewrittenValues) {
            if (FindRewrittenValue(value) is not RewrittenValue rewritten) {
                return;
            }
            rewrittenValues ??= new List<RewrittenValue>();
            rewrittenValues.Add(rewritten);
        }

        /// <summary>
        /// Dispatches on the value kind. Constants never yield a rewritten value, and unknown kinds
        /// throw.
        /// </summary>
        private RewrittenValue? FindRewrittenValue(in ValueBeingRewritten value) {
            return value.Value switch {
                DsEvFields::IDelegateValue d => RewriteDelegate(value, d),
                DsEvFields::IFormulaValue f => RewriteFormula(value, f),
                DsEvFields::IIndirectFormulaValue i => RewriteIndirectFormula(value, i),
                DsEvFields::IConstantValue => null,
                _ => throw new InvalidOperationException(
                    "A field value is a constant, a formula, a delegate or an indirect formula"),
            };
        }

        /// <summary>
        /// A delegate forwards a single source field. When ReadsLevelAxisSize flags that source,
        /// the delegate becomes a constant holding the field's present value. Otherwise the source
        /// is redirected when possible and a new delegate is built around it.
        /// </summary>
        private RewrittenValue? RewriteDelegate(
                in ValueBeingRewritten value, DsEvFields::IDelegateValue delegateValue) {
            Objs::EvaluableValueWriter writer = Objs::EvaluableValueWriter.ForValueType(delegateValue.ValueType);
            if (_dependencies.ReadsLevelAxisSize(value.Product, delegateValue.ValueSource)) {
                return _dependencies.ReplaceWithValue(value, delegateValue.ValueSource, writer);
            }
            return _dependencies.TryRewrite(value, delegateValue.ValueSource, out Ds::InstanceFieldId rewritten)
                ? new RewrittenValue(value.FieldId, writer.CreateDelegate(rewritten), writer)
                : null;
        }

        /// <summary>
        /// Rebuilds a formula around redirected dependencies while keeping the same expression.
        /// When any dependency is flagged as a level axis size, the whole formula is instead frozen
        /// to its present value, and the first such dependency names the report.
        /// </summary>
        private RewrittenValue? RewriteFormula(
                in ValueBeingRewritten value, DsEvFields::IFormulaValue formulaValue) {
            Objs::EvaluableValueWriter writer = Objs::EvaluableValueWriter.ForValueType(formulaValue.ValueType);
            ConstantList<Ds::InstanceFieldId> dependencies = formulaValue.Dependencies;
            foreach (Ds::InstanceFieldId dependency in dependencies) {
                if (_dependencies.ReadsLevelAxisSize(value.Product, dependency)) {
                    return _dependencies.ReplaceWithValue(value, dependency, writer);
                }
            }
            // Finds the first dependency that can be redirected. Each dependency is passed to
            // TryRewrite exactly once: those before index i here, and those after it in the inner
            // loop. This matters because a failed TryRewrite may add a report to the summary.
            for (int i = 0; i < dependencies.Count; i++) {
                if (!_dependencies.TryRewrite(value, dependencies[i], out Ds::InstanceFieldId rewritten)) {
                    continue;
                }
                // Starts from the dependencies before i, which are known to be unchanged, and
                // keeps the order so each position still holds the counterpart of the original
                // dependency. Example: with dependencies [a, b, c] and only b redirectable, i is 1
                // and the copy holds [a]. Then b' is added, c fails and is kept, giving [a, b',
                // c].
                ConstantList<Ds::InstanceFieldId>.Builder rewrittenDependencies
                    = ListCopies.CopyFirst(dependencies, i);
                rewrittenDependencies.Add(rewritten);
                for (int j = i + 1; j < dependencies.Count; j++) {
                    Ds::InstanceFieldId dependency = dependencies[j];
                    rewrittenDependencies.Add(
                        _dependencies.TryRewrite(value, dependency, out Ds::InstanceFieldId rw) ? rw : dependency);
                }
                DsEvFields::IEvaluableValue rewrittenFormula
                    = writer.CreateFormula(rewrittenDependencies.MoveToConstant(), formulaValue.Expression);
                return new RewrittenValue(value.FieldId, rewrittenFormula, writer);
            }
            // The formula is left as it was when nothing to rewrite.
            return null;
        }

        /// <summary>
        /// Applies the same scan as for formulas to indirect parameters. There is no level axis
        /// size check, so indirect formulas are never frozen to a constant. The writer is created
        /// only once a parameter is actually rewritten.
        /// </summary>
        private RewrittenValue? RewriteIndirectFormula(
                in ValueBeingRewritten value, DsEvFields::IIndirectFormulaValue indirectFormulaValue) {
            ConstantList<Ds::IndirectInstanceFieldId> parameters = indirectFormulaValue.Parameters;
            // Each parameter is passed to TryRewrite exactly once, as with formula dependencies.
            for (int i = 0; i < parameters.Count; i++) {
                if (!_dependencies.TryRewrite(value, parameters[i], out Ds::IndirectInstanceFieldId rewritten)) {
                    continue;
                }
                ConstantList<Ds::IndirectInstanceFieldId>.Builder rewrittenParameters
                    = ListCopies.CopyFirst(parameters, i);
                rewrittenParameters.Add(rewritten);
                for (int j = i + 1; j < parameters.Count; j++) {
                    Ds::IndirectInstanceFieldId parameter = parameters[j];
                    rewrittenParameters.Add(
                        _dependencies.TryRewrite(value, parameter, out Ds::IndirectInstanceFieldId rw) ? rw : parameter);
                }
                Objs::EvaluableValueWriter writer
                    = Objs::EvaluableValueWriter.ForValueType(indirectFormulaValue.ValueType);
                DsEvFields::IEvaluableValue rewrittenFormula
                    = writer.CreateIndirectFormula(rewrittenParameters.MoveToConstant(), indirectFormulaValue.Expression);
                return new RewrittenValue(value.FieldId, rewrittenFormula, writer);
            }
            // The formula is left as it was when nothing to rewrite.
            return null;
        }

        /// <summary>
        /// Determines whether a field belongs to a nested instance that a construction
        /// replaced.
        /// </summary>
        private bool TryGetReplacedNestedInstance(
                Ds::InstanceFieldId fieldId, out Ds::ProductInstanceId oldInstanceId) {
            // The out value is empty on every false result.
            oldInstanceId = Ds::ProductInstanceId.Empty;
            // A field without context belongs to the top-level instance's own families.
            if (fieldId.FamilyId.IsContextEmpty) {
                return false;
            }
            // The bottom instance of the context is the deepest nested instance holding the field.
            // An empty result again means the top-level instance itself.
            Ds::ProductInstanceId bottom = fieldId.FamilyId.GetBottomInstanceId();
            if (bottom.IsContextEmpty) {
                return false;
            }
            // Only the data object id is kept, dropping any context, and replaced instances are
            // looked up by that bare id.
            oldInstanceId = new Ds::ProductInstanceId(bottom.DataObjectId);
            return _constructions.IsReplaced(oldInstanceId);
        }

        /// <summary>
        /// Names the old instance through its replacement record and reports that its values were
        /// not transferred.
        /// </summary>
        private void ReportNestedOldInstanceValuesLost(
                Pr::IReadOnlyProduct product, Ds::ProductInstanceId oldInstanceId) {
            Pr::IReadOnlyProductInstance oldInstance = _constructions.GetReplacement(oldInstanceId).OldInstance.AsReadOnly();
            _summary.Add(Strings.NestedOldInstanceValuesNotTransferred,
                product, oldInstance.GetProductInstanceName());
        }

        /// <summary>
        /// Rewrites single dependencies and indirect parameters of values onto the
        /// replacing constructions, and reports what cannot be rewritten.
        /// </summary>
        private sealed partial class DependencyRewriter {

            private readonly Conn::RepositoryWriteAccess _writeAccess;
            private readonly OldBuildingAndLevelFieldReplacements _fieldReplacements;
            private readonly OldOrNewConstructionKindCache _productKinds;
            private readonly OldFamilyFieldNames _fieldNames;
            private readonly ConvertedConstructions _constructions;
            private readonly ConversionSummary _summary;
            /// <summary>
            /// Identifiers resolved once by the outer constructor and compared against every
            /// dependency.
            /// </summary>
            private readonly FamilyIds _familyIds;
            private readonly Dictionary<Ds::RepositoryObjectId, Fam::IFamilyDescription> _familyByFamilyObject
                = new Dictionary<Ds::RepositoryObjectId, Fam::IFamilyDescription>();
            private readonly Dictionary<Ds::RepositoryObjectId, bool> _isOldInstanceByInstanceObject
                = new Dictionary<Ds::RepositoryObjectId, bool>();

            internal DependencyRewriter(
                    FamilyIds familyIds,
                    Conn::RepositoryWriteAccess writeAccess,
                    OldBuildingAndLevelFieldReplacements fieldReplacements,
                    OldFamilyFieldNames fieldNames,
                    OldOrNewConstructionKindCache productKinds,
                    ConvertedConstructions constructions,
                    ConversionSummary summary) {
                Guard.ThrowIf.Argument.IsNull(familyIds);
                Guard.ThrowIf.Argument.IsNull(fieldReplacements);
                Guard.ThrowIf.Argument.IsNull(fieldNames);
                Guard.ThrowIf.Argument.IsNull(productKinds);
                Guard.ThrowIf.Argument.IsNull(constructions);
                Guard.ThrowIf.Argument.IsNull(summary);
                _familyIds = familyIds;
                _writeAccess = writeAccess;
                _fieldReplacements = fieldReplacements;
                _productKinds = productKinds;
                _fieldNames = fieldNames;
                _constructions = constructions;
                _summary = summary;
            }

            /// <summary>
            /// Redirects one direct dependency, trying four kinds in order. First comes the
            /// caller's map of replaced option families, then old transient families that have a
            /// replacing transient family. Next are old families replaced by a construction, and
            /// last are user options of an old instance. The first kind matching the dependency's
            /// family object decides the result, and later kinds are not consulted even when that
            /// branch fails.
            /// </summary>
            internal bool TryRewrite(
                    in ValueBeingRewritten value, Ds::InstanceFieldId dependency,
                    out Ds::InstanceFieldId rewrittenDependency) {
                Ds::RepositoryObjectId familyObjectId = dependency.FamilyId.DataObjectId;
                if (value.ReplacedFamilies.TryGetValue(familyObjectId, out ReplacedFamily replacedOption)) {
                    return TryRewriteToReplacingLeaderTemplateOption(
                        value, dependency, replacedOption, out rewrittenDependency);
                }
                // The current level and height-from-level-mark transient families have direct
                // replacing families.
                if (_familyIds.ReplacingTransientFamilyByOldTransientFamily.TryGetValue(familyObjectId, out ReplacedFamily replacedFamily)) {
                    return TryRewriteToReplacingTransientFamily(value, dependency, replacedFamily, out rewrittenDependency);
                }
                // Remaining old families, transient or described, move onto the replacing
                // construction.
                if (TryGetOldFamily(familyObjectId, out Ds::FamilyFacadeId oldFacadeId)) {
                    return TryRewriteToConstruction(value, dependency, oldFacadeId, out rewrittenDependency);
                }
                return TryRewriteToConstructionOption(value, dependency, out rewrittenDependency);
            }

            /// <summary>
            /// Redirects one indirect parameter in two parts. If the addressed instance is an old
            /// building or level, it is switched to its replacing construction. The family field
            /// chain is then rewritten by OldBuildingAndLevelNestedFieldIdRewriter. On every false
            /// result the out parameter equals the input.
            /// </summary>
            internal bool TryRewrite(
                    in ValueBeingRewritten value, Ds::IndirectInstanceFieldId parameter,
                    out Ds::IndirectInstanceFieldId rewrittenParameter) {
                rewrittenParameter = parameter;
                Pr::IReadOnlyProductInstance? directTopInstance = null;
                // Only parameters addressing a nested instance whose product is an old building or
                // level enter this branch.
                if (TryGetOldInstanceFamilyId(value.Product, parameter.ProductInstanceId, out Ds::InstanceId oldInstanceFamilyId)) {
                    // The search is made relative to the object holding the value, which is null
                    // for family values.
                    var dependent = value.FindValueObject();
                    if (_constructions.TryFindReplacingConstructionOfValue(
                            value.Product, oldInstanceFamilyId, dependent,
                            out Pr::IReadOnlyProductInstance? replacingConstruction,
                            out ConstructionSearchResult searchResult)) {
                        // Only the instance id changes here; the chain is handled below.
                        rewrittenParameter = rewrittenParameter with {
                            ProductInstanceId = new Eldeza.Functional.Optional<Ds::ProductInstanceId>(replacingConstruction.Id),
                        };
                        directTopInstance = replacingConstruction;
                    } else {
                        switch (searchResult) {
                            // When the old instance is missing from the product, the parameter is
                            // reported and kept.
                            case ConstructionSearchResult.OldInstanceNotFound:
                                ReportValue(Strings.FormulasReferToOldLevelFields,
                                    value, Strings.Reads(DescribeOldInstance(value.Product, oldInstanceFamilyId)));
                                return false;
                            // An old instance that is not replaced keeps its parameter without a
                            // report.
                            case ConstructionSearchResult.OldInstanceNotReplaced:
                                return false;
                            // An ambiguous or missing placement in the construction tree is
                            // reported with the old instance's name.
                            case ConstructionSearchResult.RepeatedInConstructionTree:
                            case ConstructionSearchResult.NotInConstructionTree:
                                ReportConstructionNotResolved(value, searchResult, oldInstanceFamilyId);
                                return false;
                            default:
                                throw new InvalidEnumArgumentException(nameof(searchResult), (int)searchResult, typeof(ConstructionSearchResult));
                        }
                    }
                } else if (IsParameterKeptSilently(value, parameter)) {
                    return false;
                }
                // True only when the parameter was redirected and the replacing construction's
                // product contains new-level predefined families. The chain rewriter receives it
                // as a flag.
                bool isDirectExhibitionConstruction = directTopInstance is not null
                    && ((Pr::IReadOnlyProductInstanceComposition)directTopInstance.Product).ContainsPredefinedFamilies<Cons::INewLevel>();
                if (OldBuildingAndLevelNestedFieldIdRewriter.TryRewrite(_fieldReplacements, parameter.FamilyFieldIdChain,
                        isDirectExhibitionConstruction, out Ds::NestedFamilyFieldIdInHierarchy rewrittenChain, out Ds::FamilyFieldIdInHierarchy? unrewritten)) {
                    rewrittenParameter = rewrittenParameter with { FamilyFieldIdChain = rewrittenChain };
                    return true;
                }
                // A chain holding a field that cannot be rewritten is reported. The parameter is
                // then returned unchanged even if its instance was already redirected, so a
                // half-rewritten parameter is never written.
                if (unrewritten is not null) {
                    ReportNotRewritten(value, unrewritten.FacadeId, unrewritten.FieldId);
                    rewrittenParameter = parameter;
                    return false;
                }
                // Only the addressed instance may have changed.
                return directTopInstance is not null;
            }

            /// <summary>
            /// True when the dependency is one of the four axis size fields of an old level family
            /// and its search result is not kept silently. The conditions run left to right, so the
            /// construction search happens only for axis size fields of old levels. Example: an
            /// axis size of an old level that is not replaced is kept silently, so this gives false
            /// and the caller falls back to TryRewrite.
            /// </summary>
            internal bool ReadsLevelAxisSize(Pr::IReadOnlyProduct product, Ds::InstanceFieldId dependency) {
                Guard.ThrowIf.Argument.IsNull(product);
                if (_familyIds.LevelAxisSizes.Contains(dependency.DataFieldId)
                        && TryGetOldFamily(dependency.FamilyId.DataObjectId, out Ds::FamilyFacadeId facadeId)
                        && facadeId.Equals(_familyIds.OldLevelFacadeId)
                        && !IsKeptSilently(_constructions.FindReplacingConstruction(product, dependency.FamilyId.AsUntyped(), out _), dependency)) {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Freezes the value to its present result by evaluating the property of the field
            /// being rewritten, not the axis size, in its own family. A missing family, a null
            /// result or an error state reports the axis size field and leaves the value unchanged.
            /// Otherwise a constant of the same value type is returned, and the replacement is
            /// reported with the described value.
            /// </summary>
            internal RewrittenValue? ReplaceWithValue(
                    in ValueBeingRewritten value, Ds::InstanceFieldId axisSize, Objs::EvaluableValueWriter writer) {
                Guard.ThrowIf.Argument.IsNull(writer);
                Ds::InstanceFieldId fieldId = value.FieldId;
                ObjsProps::IPropertyInstanceValue? measured = value.FindValueFamily()
                    ?.GetProperty(fieldId.DataFieldId).Evaluate();
                if (measured?.Value is not object measuredValue || PropertyEvaluationStates.IsError(measured.EvaluationState)) {
                    ReportNotRewritten(value, _familyIds.OldLevelFacadeId, axisSize.DataFieldId);
                    return null;
                }
                ReportValue(Strings.LevelAxisSizesReplacedWithValues,
                    value, Strings.ReplacedWithValue(PropertyValueTexts.Describe(measuredValue)));
                return new RewrittenValue(fieldId, writer.CreateConstant(measuredValue), writer);
            }

            /// <summary>
            /// Decides which values are deferred. Delegates are checked on their single source and
            /// formulas on each dependency. Indirect formulas and constants are never deferred, and
            /// any other value throws.
            /// </summary>
            internal bool RefersToOptionOfOldInstance(object value) {
                Guard.ThrowIf.Argument.IsNull(value);
                switch (value) {
                    case DsEvFields::IDelegateValue delegateValue:
                        return TryGetOptionOfOldInstance(delegateValue.ValueSource, out _);
                    case DsEvFields::IFormulaValue formulaValue:
                        foreach (Ds::InstanceFieldId dependency in formulaValue.Dependencies) {
                            if (TryGetOptionOfOldInstance(dependency, out _)) {
                                return true;
                            }
                        }
                        return false;
                    case DsEvFields::IIndirectFormulaValue or DsEvFields::IConstantValue:
                        return false;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(value));
                }
            }

            /// <summary>
            /// Yields the family id of the nested old instance: its level family when it has a
            /// level facade, else its building family. It is false when no instance is given, when
            /// the product lacks that instance, or when the instance's product is not an old
            /// building or level.
            /// </summary>
            private bool TryGetOldInstanceFamilyId(
                    Pr::IReadOnlyProduct product, Eldeza.Functional.Optional<Ds::ProductInstanceId> instanceId, out Ds::InstanceId oldInstanceFamilyId) {
                if (!instanceId.HasValue || !product.TryGetNestedInstance(instanceId.Value, out Pr::IReadOnlyProductInstance? nestedInstance)
                        || !_productKinds.IsOldBuildingOrLevel(nestedInstance.Product)) {
                    oldInstanceFamilyId = default;
                    return false;
                }
                // An old instance that is not a level is a building.
                oldInstanceFamilyId = nestedInstance.TryGetPredefinedFacade(out CBle::ILevel? level)
                    ? level.FamilyId.AsUntyped()
                    : nestedInstance.GetPredefinedFacadeOrThrow<Building::IBuilding>().FamilyId.AsUntyped();
                return true;
            }

            /// <summary>
            /// Determines whether an indirect parameter is kept without a report: it
            /// addresses nothing the product holds, or it reads the current level or
            /// building of an instance whose level or building is not replaced.
            /// </summary>
            private bool IsParameterKeptSilently(
                    in ValueBeingRewritten value, Ds::IndirectInstanceFieldId parameter) {
                // When the addressed object is not found, the parameter is kept silently. A null
                // object means the parameter addresses the product itself, which is never kept
                // silently here.
                if (!TryFindObject(value.Product, parameter.ProductInstanceId, out Pr::IReadOnlyProductInstance? objectInstance)) {
                    return true;
                }
                if (objectInstance is null) {
                    return false;
                }
                ConstantList<Ds::FamilyFieldIdInHierarchy> identifiers = parameter.FamilyFieldIdChain.IdentifiersHierarchy;
                // Only chains starting at the top family location are checked further, so an empty
                // chain is not kept silently.
                if (identifiers.Count == 0 || identifiers[0].FamilyLocation.Location != Ds::FamilyLocation.Top) {
                    return false;
                }
                Ds::FamilyFieldIdInHierarchy first = identifiers[0];
                // A chain starting at the current level or height-from-level-mark facade is kept
                // when the object's current level is an old level that is not replaced.
                if (_familyIds.ReplacedTransientFacades.Contains(first.FacadeId)) {
                    return IsOnNotReplacedLevel(value.Product, objectInstance);
                }
                // A current building reference is kept when the object has a building set and that
                // building is not replaced. A chain starting at any other facade is not kept
                // silently.
                return _fieldReplacements.IsCurrentBuildingReference(first.FacadeId, first.FieldId)
                    && HasNotReplacedBuilding(value.Product, objectInstance);
            }

            /// <summary>
            /// The referred object is the bottom instance of the dependency's context, or the
            /// product itself when the dependency has no context.
            /// </summary>
            private static bool TryFindReferredObject(
                    in ValueBeingRewritten value, Ds::InstanceFieldId dependency,
                    out Pr::IReadOnlyProductInstance? referredObject) {
                Eldeza.Functional.Optional<Ds::ProductInstanceId> objectId = dependency.FamilyId.IsContextEmpty
                    ? Eldeza.Functional.Optional<Ds::ProductInstanceId>.None
                    : new Eldeza.Functional.Optional<Ds::ProductInstanceId>(dependency.FamilyId.GetBottomInstanceId());
                return TryFindObject(value.Product, objectId, out referredObject);
            }

            /// <summary>
            /// A true result with a null object stands for the product itself. False comes only
            /// when a given instance id is not a nested instance of the product.
            /// </summary>
            private static bool TryFindObject(
                    Pr::IReadOnlyProduct product, Eldeza.Functional.Optional<Ds::ProductInstanceId> objectId,
                    out Pr::IReadOnlyProductInstance? foundObject) {
                if (!objectId.HasValue) {
                    // The values of the product itself.
                    foundObject = null;
                    return true;
                }
                return product.TryGetNestedInstance(objectId.Value, out foundObject);
            }

            /// <summary>
            /// Determines whether the current level of an instance is an old level that
            /// is not replaced.
            /// </summary>
            private bool IsOnNotReplacedLevel(Pr::IReadOnlyProduct product, Pr::IReadOnlyProductInstance objectInstance) {
                // An empty current level gives false, as does a level whose search result is
                // anything other than not replaced.
                Ds::InstanceId levelId = objectInstance
                    .GetTransientFamilyEvenIfNotAttached<CBle::IProductCurrentLevel>().Facade().LevelId;
                return !levelId.IsEmpty() && IsOldInstanceNotReplaced(product, levelId);
            }

            /// <summary>
            /// Determines whether the current building of the context names a building
            /// that has not been replaced.
            /// </summary>
            private bool HasNotReplacedBuilding(Pr::IReadOnlyProduct product, Pr::IReadOnlyProductInstance objectInstance) {
                // An empty building id gives false, and so does a building that IsBuildingReplaced
                // counts as replaced.
                Ds::InstanceId buildingId = objectInstance
                    .GetTransientFamilyEvenIfNotAttached<Building::ICurrentBuildingSelection>().Facade().BuildingId;
                return !buildingId.IsEmpty() && !IsBuildingReplaced(product, buildingId);
            }

            /// <summary>
            /// The replacing field is looked up first as a reference and then as a value field; the
            /// second lookup runs only when the first failed. The dependency keeps its context and
            /// changes its family object. Example: field X of an old option family in context C
            /// becomes the replacing field of X, in the replacing family object, still in context
            /// C.
            /// </summary>
            private bool TryRewriteToReplacingLeaderTemplateOption(
                    in ValueBeingRewritten value, Ds::InstanceFieldId dependency, ReplacedFamily replacedOption,
                    out Ds::InstanceFieldId rewrittenDependency) {
                Ds::FamilyFacadeId oldFacadeId = replacedOption.OldFacadeId;
                if (!_fieldReplacements.TryGetReplacingReference(oldFacadeId, dependency.DataFieldId, out Ds::DataValueFieldId replacingFieldId)
                        && !_fieldReplacements.TryGetReplacingValueField(oldFacadeId, dependency.DataFieldId, out replacingFieldId)) {
                    ReportNotRewritten(value, oldFacadeId, dependency.DataFieldId);
                    rewrittenDependency = default;
                    return false;
                }
                Ds::FamilyId familyId = new Ds::FamilyId(replacedOption.ReplacingFamilyObjectId, dependency.FamilyId.ContextId);
                rewrittenDependency = new Ds::InstanceFieldId(familyId, replacingFieldId);
                return true;
            }

            /// <summary>
            /// Returns false silently when the referred object is missing, or when it sits on an
            /// old level that is not replaced. Reference fields become a reference into the binding
            /// or mapping family, and value fields move to the replacing transient family in the
            /// same context. Other fields are reported.
            /// </summary>
            private bool TryRewriteToReplacingTransientFamily(
                    in ValueBeingRewritten value, Ds::InstanceFieldId dependency, ReplacedFamily replacedFamily,
                    out Ds::InstanceFieldId rewrittenDependency) {
                rewrittenDependency = default;
                if (!TryFindReferredObject(value, dependency, out Pr::IReadOnlyProductInstance? referredObject)) {
                    return false;
                }
                if (referredObject is not null && IsOnNotReplacedLevel(value.Product, referredObject)) {
                    return false;
                }
                if (_fieldReplacements.TryGetReplacingReference(replacedFamily.OldFacadeId, dependency.DataFieldId, out Ds::DataValueFieldId constructionField)) {
                    rewrittenDependency = CreateConstructionReference(value, referredObject, dependency);
                    return true;
                }
                if (!_fieldReplacements.TryGetReplacingValueField(replacedFamily.OldFacadeId, dependency.DataFieldId, out Ds::DataValueFieldId replacingFieldId)) {
                    ReportNotRewritten(value, replacedFamily.OldFacadeId, dependency.DataFieldId);
                    return false;
                }
                Ds::FamilyId oldFamilyId = new Ds::FamilyId(replacedFamily.ReplacingFamilyObjectId, dependency.FamilyId.ContextId);
                rewrittenDependency = new Ds::InstanceFieldId(oldFamilyId, replacingFieldId);
                return true;
            }

            /// <summary>
            /// Only the not replaced result counts. A found construction, a missing old instance
            /// and both tree problems all give false.
            /// </summary>
            private bool IsOldInstanceNotReplaced(
                    Pr::IReadOnlyProduct product, Ds::InstanceId oldInstanceFamilyId) {
                ConstructionSearchResult searchResult = _constructions.FindReplacingConstruction(
                    product, oldInstanceFamilyId, out _);
                switch (searchResult) {
                    case ConstructionSearchResult.OldInstanceNotReplaced:
                        return true;
                    case ConstructionSearchResult.Found:
                    case ConstructionSearchResult.OldInstanceNotFound:
                    case ConstructionSearchResult.NotInConstructionTree:
                    case ConstructionSearchResult.RepeatedInConstructionTree:
                        return false;
                    default:
                        throw new InvalidEnumArgumentException(nameof(searchResult), (int)searchResult, typeof(ConstructionSearchResult));
                }
            }

            /// <summary>
            /// References the replacing construction by the construction binding when the
            /// product can be bound, and by the construction mapping otherwise.
            /// </summary>
            private Ds::InstanceFieldId CreateConstructionReference(
                    in ValueBeingRewritten value, Pr::IReadOnlyProductInstance? referredObject, Ds::InstanceFieldId dependency) {
                // The construction is the referred object's product, or the value's product when
                // the dependency is on the product itself.
                Pr::IReadOnlyProduct construction = referredObject?.Product ?? value.Product;
                return ConstructionNavigation.IsBindableProduct(construction)
                    ? CreateObjectReference(_familyIds.BindingFamilyObjectId, _familyIds.BindingReference, dependency)
                    : CreateObjectReference(_familyIds.MappingFamilyObjectId, _familyIds.MappingReference, dependency);
            }

            /// <summary>
            /// The new reference keeps the dependency's context, so it is read on the same object
            /// as the old field was.
            /// </summary>
            private static Ds::InstanceFieldId CreateObjectReference(
                    Ds::RepositoryObjectId familyObjectId, Ds::DataValueFieldId referenceField, Ds::InstanceFieldId dependency) {
                var referenceFamilyId = new Ds::FamilyId(familyObjectId, dependency.FamilyId.ContextId);
                return new Ds::InstanceFieldId(referenceFamilyId, referenceField);
            }

            /// <summary>
            /// Redirects a field of an old family to the family of the replacing construction found
            /// for the holding object. A current building reference outside an old instance's
            /// context is handled as a building reference instead. Silent search results return
            /// first, and a missing replacing field is reported before the search result is
            /// examined further.
            /// </summary>
            private bool TryRewriteToConstruction(
                    in ValueBeingRewritten value, Ds::InstanceFieldId dependency, Ds::FamilyFacadeId oldFacadeId,
                    out Ds::InstanceFieldId rewrittenDependency) {
                rewrittenDependency = default;
                if (_fieldReplacements.IsCurrentBuildingReference(oldFacadeId, dependency.DataFieldId) && !IsInOldInstanceContext(dependency)) {
                    return TryRewriteBuildingReference(value, dependency, out rewrittenDependency);
                }
                Ds::InstanceId oldInstanceFamilyId = dependency.FamilyId.AsUntyped();
                var dependent = value.FindValueObject();
                bool replaced = _constructions.TryFindReplacingConstructionOfValue(
                    value.Product, oldInstanceFamilyId, dependent,
                    out Pr::IReadOnlyProductInstance? construction, out ConstructionSearchResult searchResult);
                // The silent check comes before the field replacement check, so a not replaced old
                // instance is never reported, even for a field without a replacement.
                if (IsKeptSilently(searchResult, dependency)) {
                    return false;
                }
                if (!_fieldReplacements.TryGetReplacingValueField(oldFacadeId, dependency.DataFieldId, out Ds::DataValueFieldId replacingFieldId)) {
                    ReportNotRewritten(value, oldFacadeId, dependency.DataFieldId);
                    return false;
                }
                // A replaced instance whose construction has no matching family falls through to
                // the reports below.
                if (replaced && TryGetConstructionFamily(construction!, oldFacadeId, out Ds::FamilyId familyId)) {
                    rewrittenDependency = new Ds::InstanceFieldId(familyId, replacingFieldId);
                    return true;
                }
                switch (searchResult) {
                    case ConstructionSearchResult.RepeatedInConstructionTree:
                    case ConstructionSearchResult.NotInConstructionTree:
                        ReportConstructionNotResolved(value, searchResult, oldInstanceFamilyId);
                        return false;
                    // Found reaches this case when no construction family for the old facade was
                    // obtained above.
                    case ConstructionSearchResult.Found:
                    case ConstructionSearchResult.OldInstanceNotFound:
                    case ConstructionSearchResult.OldInstanceNotReplaced:
                        ReportNotRewritten(value, oldFacadeId, dependency.DataFieldId);
                        return false;
                    default:
                        throw new InvalidEnumArgumentException(nameof(searchResult), (int)searchResult, typeof(ConstructionSearchResult));
                }
            }

            /// <summary>
            /// Rewrites a reference to the current building into a reference to the
            /// replacing construction when the value reads it as text, and reports the
            /// reference otherwise.
            /// </summary>
            private bool TryRewriteBuildingReference(
                    in ValueBeingRewritten value, Ds::InstanceFieldId dependency, out Ds::InstanceFieldId rewrittenDependency) {
                // Redirects a current building reference only when the value is a text formula;
                // other values are reported when their object's building is replaced. It returns
                // false silently when the referred object is missing, when its building is set but
                // not replaced, or when no building is set and the value is not text. For the
                // product itself, the building check is skipped.
                rewrittenDependency = default;
                // Delegates never count here, because only formulas yielding a string qualify.
                bool readsAsText = value.ReadsReferenceAsText;
                if (!TryFindReferredObject(value, dependency, out Pr::IReadOnlyProductInstance? referredObject)) {
                    return false;
                }
                if (referredObject is not null) {
                    Ds::InstanceId buildingId = referredObject.GetTransientFamilyEvenIfNotAttached<Building::ICurrentBuildingSelection>().Facade().BuildingId;
                    if (buildingId.IsEmpty()) {
                        if (!readsAsText) {
                            return false;
                        }
                    } else if (!IsBuildingReplaced(value.Product, buildingId)) {
                        return false;
                    }
                }
                if (readsAsText) {
                    rewrittenDependency = CreateConstructionReference(value, referredObject, dependency);
                    return true;
                }
                ReportValue(Strings.ValuesReferToOldBuilding,
                    value, Strings.RefersTo(DescribeOldField(_familyIds.CurrentBuildingFacadeId, dependency.DataFieldId)));
                return false;
            }

            /// <summary>
            /// Any result showing a construction for the building counts as replaced, even one that
            /// cannot be resolved in the tree. Not replaced and not found do not count. In
            /// IsOldInstanceNotReplaced, by contrast, not found does not count as not replaced
            /// either.
            /// </summary>
            private bool IsBuildingReplaced(Pr::IReadOnlyProduct product, Ds::InstanceId buildingId) {
                ConstructionSearchResult searchResult = _constructions.FindReplacingConstruction(
                    product, buildingId, out _);
                switch (searchResult) {
                    case ConstructionSearchResult.Found:
                    case ConstructionSearchResult.NotInConstructionTree:
                    case ConstructionSearchResult.RepeatedInConstructionTree:
                        return true;
                    case ConstructionSearchResult.OldInstanceNotReplaced:
                    case ConstructionSearchResult.OldInstanceNotFound:
                        return false;
                    default:
                        throw new InvalidEnumArgumentException(nameof(searchResult), (int)searchResult, typeof(ConstructionSearchResult));
                }
            }

            /// <summary>
            /// Determines whether a construction search result is kept without a report.
            /// </summary>
            private static bool IsKeptSilently(ConstructionSearchResult searchResult, Ds::InstanceFieldId dependency) {
                // A missing old instance is kept silently only when the dependency carries a
                // context. Example: a not found result for a dependency with an empty context
                // gives false, so it is reported.
                return searchResult switch {
                    ConstructionSearchResult.OldInstanceNotReplaced => true,
                    ConstructionSearchResult.OldInstanceNotFound => !dependency.FamilyId.IsContextEmpty,
                    _ => false,
                };
            }

            /// <summary>
            /// Names an old instance of the product, quoted, for reports.
            /// </summary>
            private static string DescribeOldInstance(
                    Pr::IReadOnlyProduct product, Ds::InstanceId oldInstanceFamilyId) {
                // The bottom instance of the old instance id is required, as an invariant, to be a
                // nested instance of the product.
                var instanceId = new Ds::ProductInstanceId(oldInstanceFamilyId.GetBottomInstanceId());
                Guard.ThrowIf.Invariant.Failed(product.TryGetNestedInstance(instanceId, out Pr::IReadOnlyProductInstance? instance),
                    "The replaced old instance is found in the product");
                return Strings.QuotedName(instance.GetProductInstanceName());
            }

            /// <summary>
            /// Finds the family of a replacing construction that takes the values of an
            /// old family: the additional new-level parameters for the old level
            /// parameters, and the construction family for an old level or building.
            /// </summary>
            private bool TryGetConstructionFamily(
                    Pr::IReadOnlyProductInstance construction, Ds::FamilyFacadeId oldFacadeId, out Ds::FamilyId familyId) {
                // The old level parameters facade maps to the additional new-level parameters
                // family, but only when the construction's product contains new-level families.
                // Old level and building facades map to the construction family. Any other old
                // facade, such as the current building selection, gives false.
                if (oldFacadeId.Equals(_familyIds.OldLevelParametersFacadeId)) {
                    if (!construction.Product.ContainsPredefinedFamilies<Cons::INewLevel>()) {
                        familyId = Ds::FamilyId.Empty;
                        return false;
                    }
                    familyId = construction.GetTransientFamilyEvenIfNotAttached<Cons::IAdditionalNewLevelParameters>().Id;
                    return true;
                }
                if (!_familyIds.OldFamiliesReplacedByConstruction.Contains(oldFacadeId)) {
                    familyId = Ds::FamilyId.Empty;
                    return false;
                }
                familyId = ConstructionInsertionFamilies.GetConstructionFamily(construction).Id;
                return true;
            }

            /// <summary>
            /// Redirects a field of a user option on an old instance to the option family with the
            /// same facade on the replacing construction, keeping the field id. A replacing
            /// construction without that option family leaves the value silently unchanged.
            /// </summary>
            private bool TryRewriteToConstructionOption(
                    in ValueBeingRewritten value, Ds::InstanceFieldId dependency,
                    out Ds::InstanceFieldId rewrittenDependency) {
                rewrittenDependency = default;
                if (!TryGetOptionOfOldInstance(dependency, out Fam::IFamilyDescription? option)) {
                    return false;
                }
                Ds::InstanceId oldInstanceFamilyId = dependency.FamilyId.AsUntyped();
                var dependent = value.FindValueObject();
                bool replaced = _constructions.TryFindReplacingConstructionOfValue(
                    value.Product, oldInstanceFamilyId, dependent,
                    out Pr::IReadOnlyProductInstance? construction, out ConstructionSearchResult searchResult);
                if (replaced) {
                    if (construction!.FirstOrDefaultFamily(option.FacadeId) is not Fam::ReadOnlyProductInstanceFamily optionFamily) {
                        return false;
                    }
                    rewrittenDependency = new Ds::InstanceFieldId(optionFamily.Id, dependency.DataFieldId);
                    return true;
                }
                if (IsKeptSilently(searchResult, dependency)) {
                    return false;
                }
                switch (searchResult) {
                    case ConstructionSearchResult.OldInstanceNotFound:
                    case ConstructionSearchResult.OldInstanceNotReplaced:
                        // The report names the field when the option describes it, else it names
                        // the option itself.
                        string propertyName = option.TryGetPropertyDescription(dependency.DataFieldId, out ObjsProps::IPropertyDescription? field)
                            ? field.Name
                            : option.Name;
                        ReportValue(Strings.FormulasReferToOldLevelFields,
                            value, Strings.RefersTo(Strings.QuotedName(propertyName)));
                        return false;
                    case ConstructionSearchResult.RepeatedInConstructionTree:
                    case ConstructionSearchResult.NotInConstructionTree:
                        ReportConstructionNotResolved(value, searchResult, oldInstanceFamilyId);
                        return false;
                    default:
                        throw new InvalidEnumArgumentException(nameof(searchResult), (int)searchResult, typeof(ConstructionSearchResult));
                }
            }

            /// <summary>
            /// Determines whether a dependency refers to a user custom option family in
            /// the context of an old instance.
            /// </summary>
            private bool TryGetOptionOfOldInstance(
                    Ds::InstanceFieldId dependency, [NotNullWhen(true)] out Fam::IFamilyDescription? option) {
                // A dependency without context cannot belong to an option of an old instance. The
                // option may be set even when false is returned, since NotNullWhen covers only the
                // true result.
                Ds::FamilyId familyId = dependency.FamilyId;
                if (familyId.IsContextEmpty) {
                    option = null;
                    return false;
                }
                option = FindCustomOption(familyId.DataObjectId);
                return option is not null && IsInOldInstanceContext(dependency);
            }

            private bool IsInOldInstanceContext(Ds::InstanceFieldId dependency) {
                Ds::FamilyId familyId = dependency.FamilyId;
                // The bottom instance of the context decides whether the context is an old
                // instance.
                return !familyId.IsContextEmpty && IsOldInstance(familyId.GetBottomInstanceId().DataObjectId);
            }

            private Fam::IFamilyDescription? FindCustomOption(Ds::RepositoryObjectId familyObjectId) {
                Fam::IFamilyDescription? family = FindFamilyDescription(familyObjectId);
                // Null when the family object is unknown or is not a user custom option.
                return family is not null && UserCustomOptions.IsUserCustomOption(family)
                    ? family
                    : null;
            }

            private bool TryGetOldFamily(
                    Ds::RepositoryObjectId familyObjectId, out Ds::FamilyFacadeId oldFacadeId) {
                // Old transient families are matched by family object first. Any other family is
                // old when the field replacements list its facade.
                if (_familyIds.OldTransientFamilyByFamilyObject.TryGetValue(familyObjectId, out Ds::FamilyFacadeId transientFacadeId)) {
                    oldFacadeId = transientFacadeId;
                    return true;
                }
                Fam::IFamilyDescription? family = FindFamilyDescription(familyObjectId);
                if (family is null || !_fieldReplacements.IsOldFamily(family.FacadeId)) {
                    oldFacadeId = null;
                    return false;
                }
                oldFacadeId = family.FacadeId;
                return true;
            }

            private void ReportConstructionNotResolved(
                    in ValueBeingRewritten value, ConstructionSearchResult searchResult, Ds::InstanceId oldInstanceFamilyId) {
                // A repeated placement has its own reason; a construction missing from the tree
                // uses the general reason for old level fields.
                string reason = searchResult == ConstructionSearchResult.RepeatedInConstructionTree
                    ? Strings.FormulasReadRepeatedConstruction
                    : Strings.FormulasReferToOldLevelFields;
                ReportValue(reason, value,
                    Strings.Reads(DescribeOldInstance(value.Product, oldInstanceFamilyId)));
            }

            private void ReportNotRewritten(
                    in ValueBeingRewritten value, Ds::FamilyFacadeId oldFacadeId, Ds::DataValueFieldId oldFieldId) {
                ReportValue(Strings.FormulasReferToOldLevelFields, value,
                    Strings.RefersTo(DescribeOldField(oldFacadeId, oldFieldId)));
            }

            /// <summary>
            /// Names the old field, quoted, through the old family field names.
            /// </summary>
            private string DescribeOldField(Ds::FamilyFacadeId oldFacadeId, Ds::DataValueFieldId oldFieldId) {
                OldFamilyField field = new OldFamilyField(oldFacadeId, oldFieldId);
                return Strings.QuotedName(_fieldNames.Describe(field).Name);
            }

            /// <summary>
            /// The subject names the property when its name is known and adds the description. The
            /// owner is the value's instance or view name, which may be null.
            /// </summary>
            private void ReportValue(
                    string reason, in ValueBeingRewritten value, string description) {
                string? propertyName = DescribeProperty(value);
                string subject = propertyName is null
                    ? description
                    : Strings.PropertyDetail(Strings.QuotedName(propertyName), description);
                _summary.Add(reason, value.Product, value.DescribeObject(), subject);
            }

            /// <summary>
            /// Names a field being rewritten by the name its field has in its family.
            /// </summary>
            private string? DescribeProperty(in ValueBeingRewritten value) {
                // The family comes from the value, or else from the write access by the field's
                // family object without context. The result is null when either the family or the
                // field description is missing.
                Ds::InstanceFieldId fieldId = value.FieldId;
                Fam::IFamilyDescription? description = value.FindValueFamily()?.FamilyDescription
                    ?? (_writeAccess.TryGetFamily(new Ds::FamilyId(fieldId.FamilyId.DataObjectId), out Fam::IFamily? family)
                        ? family.FamilyDescription
                        : null);
                return description is not null && description.TryGetPropertyDescription(fieldId.DataFieldId, out ObjsProps::IPropertyDescription? field)
                    ? field.Name
                    : null;
            }
        }

        /// <summary>
        /// Holds the identifiers of the old and replacing facades, families and fields
        /// that the rewriting looks for.
        /// </summary>
        private sealed class FamilyIds {

            /// <summary>
            /// Resolves every identifier once from the schema and field id provider. All sets and
            /// maps are frozen into constant collections before use.
            /// </summary>
            internal FamilyIds(Pf::IConcurrentFamilyFacadeSchema schema, Sr::IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider) {
                Guard.ThrowIf.Argument.IsNull(schema);
                Guard.ThrowIf.Argument.IsNull(fieldIdProvider);
                var replacingTransientFamilies = ConstantDictionary.CreateBuilder<Ds::RepositoryObjectId, ReplacedFamily>(0);
                var replacedTransientFacades = ConstantSet.CreateBuilder<Ds::FamilyFacadeId>(0);
                // Current level maps to the construction binding display, and height from level
                // mark maps to the construction level height display. Both old facades are also
                // collected as replaced transient facades.
                AddTransientFamilyReplacement<CBle::IProductCurrentLevel, Cons::IConstructionBindingDisplay>(
                    schema, replacingTransientFamilies, replacedTransientFacades);
                AddTransientFamilyReplacement<CBle::IHeightFromLevelMark, Cons::IConstructionLevelHeightDisplay>(
                    schema, replacingTransientFamilies, replacedTransientFacades);
                ReplacingTransientFamilyByOldTransientFamily = replacingTransientFamilies.MoveToConstant();
                ReplacedTransientFacades = replacedTransientFacades.MoveToConstant();
                var oldTransientFamilies = ConstantDictionary.CreateBuilder<Ds::RepositoryObjectId, Ds::FamilyFacadeId>(0);
                // Current building selection and additional level parameters are old transient
                // families without a direct replacement. TryGetOldFamily checks them first.
                AddOldTransientFamily<Building::ICurrentBuildingSelection>(schema, oldTransientFamilies);
                AddOldTransientFamily<CBle::IAdditionalLevelParameters>(schema, oldTransientFamilies);
                OldTransientFamilyByFamilyObject = oldTransientFamilies.MoveToConstant();
                OldLevelParametersFacadeId = schema.GetPredefinedFamilyDescriptionId<CBle::IAdditionalLevelParameters>();
                OldLevelFacadeId = schema.GetPredefinedFamilyDescriptionId<CBle::ILevel>();
                CurrentBuildingFacadeId = schema.GetPredefinedFamilyDescriptionId<Building::ICurrentBuildingSelection>();
                // The facades whose fields move onto the construction family itself.
                OldFamiliesReplacedByConstruction = ConstantSet.Create(
                    OldLevelFacadeId,
                    schema.GetPredefinedFamilyDescriptionId<Building::IBuilding>());
                // The four axis size fields of the old level; values reading them are frozen to
                // constants.
                LevelAxisSizes = ConstantSet.Create(
                    fieldIdProvider.FromPredefinedFacade<CBle::ILevel, Length>(family => family.BackX),
                    fieldIdProvider.FromPredefinedFacade<CBle::ILevel, Length>(family => family.AheadX),
                    fieldIdProvider.FromPredefinedFacade<CBle::ILevel, Length>(family => family.BackY),
                    fieldIdProvider.FromPredefinedFacade<CBle::ILevel, Length>(family => family.AheadY));
                // The binding reference is the construction id of the construction binding
                // transient family. The mapping reference is the host construction id of the
                // construction mapping.
                BindingFamilyObjectId = schema.GetPredefinedTransientFamilyId<Cons::IConstructionBinding>();
                BindingReference = fieldIdProvider.FromPredefinedFacade<Cons::IConstructionBinding, Ds::ProductInstanceId>(
                    family => family.ConstructionId);
                MappingFamilyObjectId = schema.GetPredefinedTransientFamilyId<Cons::IConstructionMapping>();
                MappingReference = fieldIdProvider.FromPredefinedFacade<Cons::IConstructionMapping, Ds::ProductInstanceId>(
                    family => family.HostConstructionId);
            }

            internal Ds::FamilyFacadeId OldLevelParametersFacadeId {
                get;
            }

            internal Ds::FamilyFacadeId OldLevelFacadeId {
                get;
            }

            internal Ds::FamilyFacadeId CurrentBuildingFacadeId {
                get;
            }

            /// <summary>
            /// Consulted by TryGetConstructionFamily to map old level and building fields to the
            /// construction family.
            /// </summary>
            internal ConstantSet<Ds::FamilyFacadeId> OldFamiliesReplacedByConstruction {
                get;
            }

            /// <summary>
            /// Consulted by ReadsLevelAxisSize before any family lookup.
            /// </summary>
            internal ConstantSet<Ds::DataValueFieldId> LevelAxisSizes {
                get;
            }

            /// <summary>
            /// The construction binding transient family object and its construction
            /// identifier, which points to the replacing construction.
            /// </summary>
            internal Ds::RepositoryObjectId BindingFamilyObjectId {
                get;
            }

            internal Ds::DataValueFieldId BindingReference {
                get;
            }

            /// <summary>
            /// The construction mapping transient family object and the field containing
            /// the replacing construction object identifier.
            /// </summary>
            internal Ds::RepositoryObjectId MappingFamilyObjectId {
                get;
            }

            internal Ds::DataValueFieldId MappingReference {
                get;
            }

            /// <summary>
            /// Keyed by the old transient family object, and consulted second in TryRewrite.
            /// </summary>
            internal ConstantDictionary<Ds::RepositoryObjectId, ReplacedFamily> ReplacingTransientFamilyByOldTransientFamily {
                get;
            }

            /// <summary>
            /// Checked against the first facade of indirect chains in IsParameterKeptSilently.
            /// </summary>
            internal ConstantSet<Ds::FamilyFacadeId> ReplacedTransientFacades {
                get;
            }

            /// <summary>
            /// Keyed by family object, and consulted before family descriptions in TryGetOldFamily.
            /// </summary>
            internal ConstantDictionary<Ds::RepositoryObjectId, Ds::FamilyFacadeId> OldTransientFamilyByFamilyObject {
                get;
            }

            /// <summary>
            /// Registers one old transient family. Its family object maps to the old facade and the
            /// replacing family object, and its facade joins the replaced facade set.
            /// </summary>
            private static void AddTransientFamilyReplacement<TOldFacade, TReplacingFacade>(
                    Pf::IConcurrentFamilyFacadeSchema schema,
                    ConstantDictionary<Ds::RepositoryObjectId, ReplacedFamily>.Builder replacingTransientFamilies,
                    ConstantSet<Ds::FamilyFacadeId>.Builder replacedTransientFacades)
                    where TOldFacade : class, Pf::IPredefinedFamilyFacade, Pf::ISingleFamilyFacade
                    where TReplacingFacade : class, Pf::IPredefinedFamilyFacade, Pf::ISingleFamilyFacade {
                Ds::FamilyFacadeId oldFacadeId = schema.GetPredefinedFamilyDescriptionId<TOldFacade>();
                replacingTransientFamilies.Add(
                    schema.GetPredefinedTransientFamilyId<TOldFacade>(),
                    new ReplacedFamily(oldFacadeId, schema.GetPredefinedTransientFamilyId<TReplacingFacade>()));
                replacedTransientFacades.Add(oldFacadeId);
            }

            /// <summary>
            /// Maps the transient family object of an old facade to that facade's id.
            /// </summary>
            private static void AddOldTransientFamily<TOldFacade>(
                    Pf::IConcurrentFamilyFacadeSchema schema,
                    ConstantDictionary<Ds::RepositoryObjectId, Ds::FamilyFacadeId>.Builder oldTransientFamilies)
                    where TOldFacade : class, Pf::IPredefinedFamilyFacade, Pf::ISingleFamilyFacade {
                oldTransientFamilies.Add(
                    schema.GetPredefinedTransientFamilyId<TOldFacade>(), schema.GetPredefinedFamilyDescriptionId<TOldFacade>());
            }
        }

        /// <summary>
        /// A rewritten field value, with the writer for the value type of the original.
        /// </summary>
        private readonly record struct RewrittenValue(
            Ds::InstanceFieldId FieldId, DsEvFields::IEvaluableValue Value, Objs::EvaluableValueWriter Writer);

        /// <summary>
        /// A field value being rewritten, with the product and the family or top-level
        /// instance holding it.
        /// </summary>
        private readonly struct ValueBeingRewritten {

            /// <summary>
            /// The factories set only one of _family and _topInstance: OfFamily sets the family and
            /// OfInstance sets the top-level instance. _view is set only for view families.
            /// </summary>
            private readonly Fam::IReadOnlyFamily? _family;
            private readonly Vi::IReadOnlyProductView? _view;
            private readonly Pr::IProductInstance? _topInstance;

            private ValueBeingRewritten(
                    Pr::IReadOnlyProduct product, Fam::IReadOnlyFamily? family, Vi::IReadOnlyProductView? view,
                    Pr::IProductInstance? topInstance, Ds::InstanceFieldId fieldId, object value,
                    ConstantDictionary<Ds::RepositoryObjectId, ReplacedFamily> replacedFamilies) {
                Product = product;
                _family = family;
                _view = view;
                _topInstance = topInstance;
                FieldId = fieldId;
                Value = value;
                ReplacedFamilies = replacedFamilies;
            }

            internal Pr::IReadOnlyProduct Product {
                get;
            }

            /// <summary>
            /// The field holding the value, with its family and context. For instance values, the
            /// context leads to the nested instance that holds the field.
            /// </summary>
            internal Ds::InstanceFieldId FieldId {
                get;
            }

            /// <summary>
            /// The value as read from the field, of any evaluable kind.
            /// </summary>
            internal object Value {
                get;
            }

            /// <summary>
            /// The caller's replaced option families, consulted first by TryRewrite.
            /// </summary>
            internal ConstantDictionary<Ds::RepositoryObjectId, ReplacedFamily> ReplacedFamilies {
                get;
            }

            /// <summary>
            /// Determines whether the value is a formula yielding text.
            /// </summary>
            internal bool ReadsReferenceAsText {
                // Delegates yielding text do not qualify; only formulas whose value type is string
                // do.
                get => Value is DsEvFields::IFormulaValue { ValueType: Type type } && type == typeof(string);
            }

            internal static ValueBeingRewritten OfFamily(
                    Pr::IReadOnlyProduct product, Fam::IReadOnlyFamily family, Vi::IReadOnlyProductView? view,
                    Ds::InstanceFieldId fieldId, object value,
                    ConstantDictionary<Ds::RepositoryObjectId, ReplacedFamily> replacedFamilies) {
                Guard.ThrowIf.Argument.IsNull(product);
                Guard.ThrowIf.Argument.IsNull(family);
                Guard.ThrowIf.Argument.IsNull(value);
                Guard.ThrowIf.Argument.IsStructNotInitialized(replacedFamilies.IsValid, nameof(replacedFamilies));
                return new ValueBeingRewritten(product, family, view, null, fieldId, value, replacedFamilies);
            }

            internal static ValueBeingRewritten OfInstance(
                    Pr::IReadOnlyProduct product, Pr::IProductInstance topInstance, Ds::InstanceFieldId fieldId,
                    object value, ConstantDictionary<Ds::RepositoryObjectId, ReplacedFamily> replacedFamilies) {
                Guard.ThrowIf.Argument.IsNull(product);
                Guard.ThrowIf.Argument.IsNull(topInstance);
                Guard.ThrowIf.Argument.IsNull(value);
                Guard.ThrowIf.Argument.IsStructNotInitialized(replacedFamilies.IsValid, nameof(replacedFamilies));
                return new ValueBeingRewritten(product, null, null, topInstance, fieldId, value, replacedFamilies);
            }

            /// <summary>
            /// Identifies the object holding the value: the top-level instance, or the
            /// nested instance at the bottom of the field's context.
            /// </summary>
            internal Pr::IProductInstance? FindValueObject() {
                // Family values have no holding instance.
                if (_topInstance is null) {
                    return null;
                }
                if (FieldId.FamilyId.IsContextEmpty) {
                    return _topInstance;
                }
                // A nested instance that is not found under the top-level instance gives null.
                Ds::ProductInstanceId objectId = FieldId.FamilyId.GetBottomInstanceId();
                if (objectId.IsContextEmpty) {
                    // The instance is the top one in the containment chain.
                    return _topInstance;
                }
                return _topInstance.TryGetNestedInstance(objectId, out Pr::IProductInstance? instance)
                    ? instance
                    : null;
            }

            /// <summary>
            /// Names the object holding the value: the instance holding it, or the view
            /// holding the family.
            /// </summary>
            internal string? DescribeObject() {
                Pr::IProductInstance? instance = FindValueObject();
                // Null when the value has neither an instance nor a view, as for the product's own
                // families.
                return instance is not null ? instance.GetProductInstanceName() : _view?.GetViewName();
            }

            /// <summary>
            /// Returns the family containing the value field itself, found by its family
            /// identifier.
            /// </summary>
            internal Fam::IReadOnlyFamily? FindValueFamily() {
                // For instance values, the family is found by exact family id, context included,
                // among the holding object's families. The result is null when the object or the
                // family is missing.
                if (_family is not null) {
                    return _family;
                }
                Pr::IProductInstance? valueObject = FindValueObject();
                if (valueObject is not null) {
                    foreach (Fam::ReadOnlyProductInstanceFamily valueFamily in valueObject.AsReadOnly().Families) {
                        Fam::IReadOnlyFamily family = valueFamily.AsRepositoryObject();
                        if (family.Id == FieldId.FamilyId) {
                            return family;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Identifies a field value referring to an option of an old instance, to be
        /// rewritten once the bindings of the whole product are known.
        /// </summary>
        private readonly record struct ValueReferringToOldOption(
            Objs::IRepositoryObjectReflection Reflection, ValueBeingRewritten Value);

        /// <summary>
        /// Links an old facade to the family object replacing it.
        /// </summary>
        internal readonly record struct ReplacedFamily(
            Ds::FamilyFacadeId OldFacadeId, Ds::RepositoryObjectId ReplacingFamilyObjectId);
    }
}
