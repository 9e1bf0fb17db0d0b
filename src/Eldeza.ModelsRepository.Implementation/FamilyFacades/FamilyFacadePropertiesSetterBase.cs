/*
 * Provides a chainable base for assigning values to facade properties, where each public method
 * checks its arguments, turns lambdas into field identifiers or a format string, hands the result
 * to one of four abstract hooks that subclasses implement, and returns This. Plain values go
 * straight to SetValueInternal or TrySetValueInternal. Dependency setters turn the source
 * property's attribute into an InstanceFieldId. Formula setters parse a string.Format lambda into
 * its format string and an ordered list of field ids, one per format argument. The numbered
 * SetFormulaValue overloads differ only in how many facade instances they bind.
 */
using System.Linq.Expressions;
using System.Text;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using ProductDescriptionDeclarations = Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal abstract partial class FamilyFacadePropertiesSetterBase<TFacade, TThis> : IFamilyFacadePropertiesSetterBase<TFacade, TThis>
   where TFacade : IPredefinedFamilyFacade
   where TThis: IFamilyFacadePropertiesSetterBase<TFacade, TThis>
{
   /// <summary>
   /// Every public setter returns this value, so chained calls keep the concrete TThis type instead
   /// of the base type.
   /// </summary>
   protected abstract TThis This { get; }

   protected abstract void SetValueInternal<TProperty>(
      Expression<Func<TFacade, TProperty>> accessor, TProperty newValue);

   /// <summary>
   /// The hook fills propertySet with whether the assignment happened, and TrySetProperty passes it
   /// to the caller unchanged.
   /// </summary>
   protected abstract void TrySetValueInternal<TProperty>(
      Expression<Func<TFacade, TProperty>> accessor, TProperty newValue, out bool propertySet);

   /// <summary>
   /// The position of each entry in variables matches a placeholder index in expression, because
   /// ParseFormulaExpression adds ids in the order of the format arguments.
   /// </summary>
   protected abstract void SetValueFormulaInternal<TProperty>(
      Expression<Func<TFacade, TProperty>> accessor, ConstantList<InstanceFieldId> variables, string expression);

   protected abstract void SetValueDependentInternal<TProperty>(
      Expression<Func<TFacade, TProperty>> accessor, InstanceFieldId dependentFieldId);

   public TThis SetProperty<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TProperty property)
   {
      Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
      Guard.ThrowIf.Argument.IsNull(property, nameof(property));
      SetValueInternal(accessor, property);
      return This;
   }

   public TThis TrySetProperty<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TProperty property, out bool propertySet)
   {
      Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
      Guard.ThrowIf.Argument.IsNull(property, nameof(property));
      TrySetValueInternal(accessor, property, out propertySet);
      return This;
   }

   /// <summary>
   /// The same accessor both selects the target property and picks the source field, so the target
   /// is linked to the property of the same name on dependentFamilyFacade's family.
   /// </summary>
   public TThis SetValueDependent<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TFacade dependentFamilyFacade)
   {
      Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
      Guard.ThrowIf.Argument.IsNull(dependentFamilyFacade, nameof(dependentFamilyFacade));

      var dependentFieldId = GetDependentFieldId(dependentFamilyFacade, accessor);
      SetValueDependentInternal(accessor, dependentFieldId);
      return This;
   }

   /// <summary>
   /// The source property can belong to a different facade type, but its accessor must produce the
   /// same TProperty as the target.
   /// </summary>
   public TThis SetValueDependent<TProperty, TFacade1>
      (Expression<Func<TFacade, TProperty>> accessor, TFacade1 dependentFamilyFacade, Expression<Func<TFacade1, TProperty>> dependentPropertyAccessor)
      where TFacade1: IPredefinedFamilyFacade
   {
      Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
      Guard.ThrowIf.Argument.IsNull(dependentFamilyFacade, nameof(dependentFamilyFacade));
      Guard.ThrowIf.Argument.IsNull(dependentPropertyAccessor, nameof(dependentPropertyAccessor));

      var dependentFieldId = GetDependentFieldId(dependentFamilyFacade, dependentPropertyAccessor);
      SetValueDependentInternal(accessor, dependentFieldId);
      return This;
   }

   /// <summary>
   /// No facades are bound, so an empty variable list is passed and the formula string is stored
   /// without any field bindings.
   /// </summary>
   public TThis SetFormulaValue<TProperty>(Expression<Func<TFacade, TProperty>> accessor, string formulaExpression)
   {
      Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
      Guard.ThrowIf.Argument.IsNull(formulaExpression, nameof(formulaExpression));

      SetValueFormulaInternal(accessor, ConstantList<InstanceFieldId>.Empty, formulaExpression);
      return This;
   }

   /// <summary>
   /// Only a lambda whose body is a string.Format call is accepted. For example, (a, b) =&gt;
   /// string.Format("{0}*{1}", a.Width, b.Height) with facadeIds [F1, F2] returns "{0}*{1}" and
   /// sets parameters to [(F1, Width's PropertyId), (F2, Height's PropertyId)]. Any other shape
   /// throws ArgumentException.
   /// </summary>
   private static string ParseFormulaExpression(
      LambdaExpression formula, IReadOnlyList<FamilyId> facadeIds, out ConstantList<InstanceFieldId> parameters)
   {
      if(formula.Body is not MethodCallExpression call)
      {
         throw new ArgumentException($"Expected argument of type {typeof(MethodCallExpression)}, got {formula.Body.GetType()}");
      }

      // Any overload named Format on string passes this check, and its first argument is then read
      // as the format string.
      if(call.Method.DeclaringType != typeof(string) || call.Method.Name != "Format")
      {
         throw new ArgumentException("Expected call of Format");
      }

      string expression;
      if(call.Arguments[0] is ConstantExpression formatString)
      {
         expression = formatString.Value?.ToString();
      }
      else if(call.Arguments[0] is MemberExpression member)
      {
         // A non-constant format string, such as a captured variable or a field, is evaluated by
         // compiling a parameterless lambda around the member and invoking it.
         expression = (string)Expression.Lambda(member).Compile().DynamicInvoke(Array.Empty<object>());
      }
      else
      {
         throw new ArgumentException("Expected format string to be constant expression");
      }

      // A constant null format string gets past the type checks, so it is rejected here.
      Guard.ThrowIf.Variable.IsNull(expression, nameof(expression));

      // ReSharper disable once PossibleNullReferenceException
      var args = call.Arguments;
      var values = ConstantList.CreateBuilder<InstanceFieldId>(0);
      int start = 1;
      // When a call has more format arguments than the fixed overloads take, the compiler packs
      // them into a single object array. In that case the elements of the array are walked from
      // index 0. Otherwise the arguments follow the format string, starting at index 1.
      if(args.Count == 2 && args[1] is NewArrayExpression array)
      {
         args = array.Expressions;
         start = 0;
      }
      for (int i = start; i < args.Count; i++)
      {
         System.Linq.Expressions.Expression arg = args[i];
         Guard.ThrowIf.Variable.IsNull(arg, nameof(arg));

         // Value-type arguments arrive boxed, as Convert(a.Count, Object), so the conversion is
         // stripped before the member access is checked.
         if(Unconvert(arg) is not MemberExpression memberAccess)
         {
            throw new ArgumentException("Formula expression arguments should be member access expression");
         }

         // The member must sit directly on a lambda parameter, so a nested access such as a.X.Y is
         // rejected because its inner expression is another member access.
         if(memberAccess.Expression is not ParameterExpression parameter)
         {
            throw new ArgumentException("Formula expression arguments should access members of arguments");
         }

         var attribute = FamilyPropertyAttributes.Get(memberAccess.Member);
         // The parameter's position picks the family id, because callers build facadeIds in the
         // same order as the lambda's parameters. IndexOf gives -1 for a parameter that is not one
         // of this formula's own.
         int facadeIndex = formula.Parameters.IndexOf(parameter);
         Guard.ThrowIf.Variable.Negative(facadeIndex, nameof(facadeIndex));

         // A property used twice in the format arguments produces two entries, and the duplicates
         // are not merged.
         values.Add(new InstanceFieldId(facadeIds[facadeIndex], new DataValueFieldId(attribute.PropertyId)));
      }

      parameters = values.MoveToConstant();
      return expression;
   }

   /// <summary>
   /// The field of the dependent facade's family that the accessor's property reads.
   /// </summary>
   private static InstanceFieldId GetDependentFieldId<TDependentFacade, TProperty>(
      TDependentFacade dependentFamilyFacade, Expression<Func<TDependentFacade, TProperty>> dependentPropertyAccessor)
      where TDependentFacade : IPredefinedFamilyFacade
   {
      // Unconvert lets a body wrapped in a conversion, for example an int property read through a
      // long accessor, still count as a property access.
      if(Unconvert(dependentPropertyAccessor.Body) is not MemberExpression memberAccess)
      {
         throw new ArgumentException("Expected property access expression");
      }

      // Only the family id is taken from the facade instance; the property id comes from the
      // attribute on the accessed member.
      var attribute = FamilyPropertyAttributes.Get(memberAccess.Member);
      return new InstanceFieldId(dependentFamilyFacade.FamilyId, new DataValueFieldId(attribute.PropertyId));
   }

   /// <summary>
   /// Strips at most one Convert node. ConvertChecked and any nested conversions are returned
   /// unchanged.
   /// </summary>
   private static Expression Unconvert(Expression ex)
   {
      if(ex.NodeType == ExpressionType.Convert)
      {
         if(ex is UnaryExpression unary)
         {
            ex = unary.Operand;
         }
      }

      return ex;
   }

   /// <summary>
   /// The order of the ids array has to match the order of the lambda's parameters, because
   /// ParseFormulaExpression maps each parameter to a family by its position.
   /// </summary>
   public TThis SetFormulaValue<TProperty, TFacade1>(Expression<Func<TFacade, TProperty>> accessor,
      ProductDescriptionDeclarations.Presence<TFacade1> familyInstance1, Expression<Func<TFacade1, string>> formulaExpression)
      where TFacade1: IPredefinedFamilyFacade
   {
      Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
      Guard.ThrowIf.Argument.IsNull(familyInstance1, nameof(familyInstance1));
      Guard.ThrowIf.Argument.IsNull(formulaExpression, nameof(formulaExpression));

      string expression = ParseFormulaExpression(formulaExpression, new[] { familyInstance1.Id }, out ConstantList<InstanceFieldId> variables);
      SetValueFormulaInternal(accessor, variables, expression);
      return This;
   }

   public TThis SetFormulaValue<TProperty, TFacade1, TFacade2>(Expression<Func<TFacade, TProperty>> accessor,
      ProductDescriptionDeclarations.Presence<TFacade1> familyInstance1, ProductDescriptionDeclarations.Presence<TFacade2> familyInstance2,
      Expression<Func<TFacade1, TFacade2, string>> formulaExpression)
      where TFacade1: IPredefinedFamilyFacade
      where TFacade2: IPredefinedFamilyFacade
   {
      Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
      Guard.ThrowIf.Argument.IsNull(familyInstance1, nameof(familyInstance1));
      Guard.ThrowIf.Argument.IsNull(familyInstance2, nameof(familyInstance2));
      Guard.ThrowIf.Argument.IsNull(formulaExpression, nameof(formulaExpression));

      string expression = ParseFormulaExpression(formulaExpression, new[] { familyInstance1.Id, familyInstance2.Id },
         out ConstantList<InstanceFieldId> variables);
      SetValueFormulaInternal(accessor, variables, expression);
      return This;
   }

   public TThis SetFormulaValue<TProperty, TFacade1, TFacade2, TFacade3>(Expression<Func<TFacade, TProperty>> accessor,
      ProductDescriptionDeclarations.Presence<TFacade1> familyInstance1, ProductDescriptionDeclarations.Presence<TFacade2> familyInstance2,
      ProductDescriptionDeclarations.Presence<TFacade3> familyInstance3,
      Expression<Func<TFacade1, TFacade2, TFacade3, string>> formulaExpression)
      where TFacade1: IPredefinedFamilyFacade
      where TFacade2: IPredefinedFamilyFacade
      where TFacade3: IPredefinedFamilyFacade
   {
      Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
      Guard.ThrowIf.Argument.IsNull(familyInstance1, nameof(familyInstance1));
      Guard.ThrowIf.Argument.IsNull(familyInstance2, nameof(familyInstance2));
      Guard.ThrowIf.Argument.IsNull(familyInstance3, nameof(familyInstance3));
      Guard.ThrowIf.Argument.IsNull(formulaExpression, nameof(formulaExpression));

      string expression = ParseFormulaExpression(formulaExpression, new[] { familyInstance1.Id, familyInstance2.Id, familyInstance3.Id },
         out ConstantList<InstanceFieldId> variables);
      SetValueFormulaInternal(accessor, variables, expression);
      return This;
   }

   public TThis SetFormulaValue<TProperty, TFacade1, TFacade2, TFacade3, TFacade4>(Expression<Func<TFacade, TProperty>> accessor,
      ProductDescriptionDeclarations.Presence<TFacade1> familyInstance1, ProductDescriptionDeclarations.Presence<TFacade2> familyInstance2,
      ProductDescriptionDeclarations.Presence<TFacade3> familyInstance3, ProductDescriptionDeclarations.Presence<TFacade4> familyInstance4,
      Expression<Func<TFacade1, TFacade2, TFacade3, TFacade4, string>> formulaExpression)
      where TFacade1: IPredefinedFamilyFacade
      where TFacade2: IPredefinedFamilyFacade
      where TFacade3: IPredefinedFamilyFacade
      where TFacade4: IPredefinedFamilyFacade
   {
      Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
      Guard.ThrowIf.Argument.IsNull(familyInstance1, nameof(familyInstance1));
      Guard.ThrowIf.Argument.IsNull(familyInstance2, nameof(familyInstance2));
      Guard.ThrowIf.Argument.IsNull(familyInstance3, nameof(familyInstance3));
      Guard.ThrowIf.Argument.IsNull(familyInstance4, nameof(familyInstance4));
      Guard.ThrowIf.Argument.IsNull(formulaExpression, nameof(formulaExpression));

      string expression = ParseFormulaExpression(formulaExpression,
         new[] { familyInstance1.Id, familyInstance2.Id, familyInstance3.Id, familyInstance4.Id }, out ConstantList<InstanceFieldId> variables);
      SetValueFormulaInternal(accessor, variables, expression);
      return This;
   }

   public TThis SetFormulaValue<TProperty, TFacade1, TFacade2, TFacade3, TFacade4, TFacade5>(Expression<Func<TFacade, TProperty>> accessor,
      ProductDescriptionDeclarations.Presence<TFacade1> familyInstance1, ProductDescriptionDeclarations.Presence<TFacade2> familyInstance2,
      ProductDescriptionDeclarations.Presence<TFacade3> familyInstance3, ProductDescriptionDeclarations.Presence<TFacade4> familyInstance4,
      ProductDescriptionDeclarations.Presence<TFacade5> familyInstance5,
      Expression<Func<TFacade1, TFacade2, TFacade3, TFacade4, TFacade5, string>> formulaExpression)
      where TFacade1: IPredefinedFamilyFacade
      where TFacade2: IPredefinedFamilyFacade
      where TFacade3: IPredefinedFamilyFacade
      where TFacade4: IPredefinedFamilyFacade
      where TFacade5: IPredefinedFamilyFacade
   {
      Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
      Guard.ThrowIf.Argument.IsNull(familyInstance1, nameof(familyInstance1));
      Guard.ThrowIf.Argument.IsNull(familyInstance2, nameof(familyInstance2));
      Guard.ThrowIf.Argument.IsNull(familyInstance3, nameof(familyInstance3));
      Guard.ThrowIf.Argument.IsNull(familyInstance4, nameof(familyInstance4));
      Guard.ThrowIf.Argument.IsNull(familyInstance5, nameof(familyInstance5));
      Guard.ThrowIf.Argument.IsNull(formulaExpression, nameof(formulaExpression));

      string expression = ParseFormulaExpression(formulaExpression,
         new[] { familyInstance1.Id, familyInstance2.Id, familyInstance3.Id, familyInstance4.Id, familyInstance5.Id },
         out ConstantList<InstanceFieldId> variables);
      SetValueFormulaInternal(accessor, variables, expression);
      return This;
   }

   #pragma warning disable S107
   /// <summary>
   /// This six-facade overload is the largest one, so a formula over more families needs another
   /// overload built the same way.
   /// </summary>
   public TThis SetFormulaValue<TProperty, TFacade1, TFacade2, TFacade3, TFacade4, TFacade5, TFacade6>(Expression<Func<TFacade, TProperty>> accessor,
      ProductDescriptionDeclarations.Presence<TFacade1> familyInstance1, ProductDescriptionDeclarations.Presence<TFacade2> familyInstance2,
      ProductDescriptionDeclarations.Presence<TFacade3> familyInstance3, ProductDescriptionDeclarations.Presence<TFacade4> familyInstance4,
      ProductDescriptionDeclarations.Presence<TFacade5> familyInstance5, ProductDescriptionDeclarations.Presence<TFacade6> familyInstance6,
      Expression<Func<TFacade1, TFacade2, TFacade3, TFacade4, TFacade5, TFacade6, string>> formulaExpression)
      where TFacade1: IPredefinedFamilyFacade
      where TFacade2: IPredefinedFamilyFacade
      where TFacade3: IPredefinedFamilyFacade
      where TFacade4: IPredefinedFamilyFacade
      where TFacade5: IPredefinedFamilyFacade
      where TFacade6: IPredefinedFamilyFacade
   {
      Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
      Guard.ThrowIf.Argument.IsNull(familyInstance1, nameof(familyInstance1));
      Guard.ThrowIf.Argument.IsNull(familyInstance2, nameof(familyInstance2));
      Guard.ThrowIf.Argument.IsNull(familyInstance3, nameof(familyInstance3));
      Guard.ThrowIf.Argument.IsNull(familyInstance4, nameof(familyInstance4));
      Guard.ThrowIf.Argument.IsNull(familyInstance5, nameof(familyInstance5));
      Guard.ThrowIf.Argument.IsNull(familyInstance6, nameof(familyInstance6));
      Guard.ThrowIf.Argument.IsNull(formulaExpression, nameof(formulaExpression));

      string expression = ParseFormulaExpression(formulaExpression,
         new[] { familyInstance1.Id, familyInstance2.Id, familyInstance3.Id, familyInstance4.Id, familyInstance5.Id, familyInstance6.Id },
         out ConstantList<InstanceFieldId> variables);
      SetValueFormulaInternal(accessor, variables, expression);
      return This;
   }
   #pragma warning restore S107
}
