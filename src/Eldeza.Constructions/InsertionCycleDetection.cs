/*
 * Decides whether inserting one product into another would make a product contain itself. It
 * returns true at once when both are the same product. Otherwise it walks the inserted product's
 * nested instances depth-first with an explicit stack and reports a cycle as soon as the host
 * product appears anywhere below it.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions;

internal static class InsertionCycleDetection
{
    internal static bool WouldCreateCycle(IProduct productToInsert, IProduct hostProduct)
    {
        ThrowIf.Argument.IsNull(productToInsert);
        ThrowIf.Argument.IsNull(hostProduct);

        if (productToInsert.Id.Equals(hostProduct.Id))
            return true;

        // The inserted product is marked visited up front, and each product's nested instances are
        // pushed only on its first visit, so shared sub-products are expanded once and an existing
        // loop cannot spin forever.
        HashSet<ProductId> visited = new() { productToInsert.Id };
        Stack<IProductInstance> instancesToVisit = new();
        PushNestedInstances(instancesToVisit, productToInsert);

        while (instancesToVisit.Count > 0)
        {
            IProductInstance instance = instancesToVisit.Pop();
            ProductId instanceProductId = instance.Product.Id;
            
            // The host check comes before the visited check, so reaching the host through an
            // already-seen product still counts. Example: inserting A into H, where A nests B and
            // B nests H, pops B, pushes H, then finds H and returns true.
            if (instanceProductId.Equals(hostProduct.Id))
                return true;

            bool isFirstVisit = visited.Add(instanceProductId);
            if (isFirstVisit)
                PushNestedInstances(instancesToVisit, instance);
        }
        
        return false;
    }

    private static void PushNestedInstances(Stack<IProductInstance> instancesToVisit, IProductInstanceComposition composition)
    {
        foreach (IProductInstance instance in composition.NestedInstances)
            instancesToVisit.Push(instance);
    }
}
