/*
 * Supplies the shared helper types for concurrent context trees: backward walks over a path,
 * indexed path views, a holder for search results and the node contract for stack-based traversal.
 * An InstanceId is treated as its context root path followed by its data object id. Path.From
 * gives that sequence front to back. Path.Backward yields the data object id first and then the
 * context path's backward order. PathIterator wraps a struct enumerator so foreach runs without
 * boxing.
 */
using Prisarix.Common.Guard;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Eldeza.ModelsRepository.DataProvider
{
    public abstract class ConcurrentContextTreeBase
    {
        protected ConcurrentContextTreeBase()
        {
        }
        /// <summary>
        /// Exposes only GetEnumerator, which is enough for foreach; since the enumerator is a
        /// struct, each call returns a copy, so every loop starts from the state given to the
        /// constructor.
        /// </summary>
        protected readonly struct PathIterator<TNestedEnumerator>
            where TNestedEnumerator:struct,IEnumerator<RepositoryObjectId>
        {
            private readonly TNestedEnumerator _nestedEnumeratorInstance;

            public PathIterator(in TNestedEnumerator nestedEnumeratorInstance)
            {
                _nestedEnumeratorInstance=nestedEnumeratorInstance;
            }

            public TNestedEnumerator GetEnumerator() => _nestedEnumeratorInstance;
        }

        protected struct InstanceIdBackwardEnumerator:IEnumerator<RepositoryObjectId>
        {
            private readonly RepositoryObjectId _dataObjectId;
            /// <summary>
            /// Mutable struct field: if it were readonly, MoveNext and Reset would act on defensive
            /// copies and never advance it.
            /// </summary>
            private ContextPath.BackwardIterator.BackwardEnumerator _contextEnumerator;
            private bool _nextIsDataObjectId;
            private bool _currentIsDataObjectId;
            internal InstanceIdBackwardEnumerator(in InstanceId id)
            {
                _nextIsDataObjectId=true;
                _currentIsDataObjectId=false;
                _dataObjectId=id.DataObjectId;
                _contextEnumerator=id.ContextId.RootPathId.Backward().GetEnumerator();
            }
            /// <summary>
            /// The first call yields the data object id without touching the context enumerator;
            /// each later call advances the context path's backward enumerator, whose result ends
            /// the sequence.
            /// </summary>
            public bool MoveNext() 
            {
                if(_nextIsDataObjectId)
                {
                    _nextIsDataObjectId=false;
                    _currentIsDataObjectId=true;
                    return true;
                }
                if(_currentIsDataObjectId)
                {
                    _currentIsDataObjectId=false;
                }
                return _contextEnumerator.MoveNext();
            }

            public void Reset() 
            {
                _nextIsDataObjectId=true;
                _currentIsDataObjectId=false;
                _contextEnumerator.Reset();
            }

            public readonly RepositoryObjectId Current 
            {
                get
                {
                    // While _nextIsDataObjectId is still set, MoveNext has not run yet, which this
                    // guard checks.
                    Guard.ThrowIf.Precondition.Failed(!_nextIsDataObjectId,"Call MoveNext() before acquiring Current");
                    if(!_currentIsDataObjectId)
                    {
                        return _contextEnumerator.Current;
                    }
                    return _dataObjectId;
                }
            }

            readonly object IEnumerator.Current => Current;

            public readonly void Dispose(){}
        }

        /// <summary>
        /// The indexer passes depth straight to _getAtFunc, so range checks rest with that function
        /// and the underlying path, not with Length.
        /// </summary>
        protected readonly struct Path<TContext>
        {
            private readonly Func<TContext,int,RepositoryObjectId> _getAtFunc;
            private readonly TContext _context;
            public Path(int length,Func<TContext,int,RepositoryObjectId> getAtFunc,TContext context)
            {
                Guard.ThrowIf.Argument.IsNull(getAtFunc);
                Length=length;
                _getAtFunc=getAtFunc;
                _context=context;
            }
            public RepositoryObjectId this[int depth]=>_getAtFunc(_context,depth);
            public int Length{get;}
        }

        protected static class Path
        {
            public static PathIterator<ContextPath.BackwardIterator.BackwardEnumerator> Backward(InstanceContextId contextId) 
            {
                Guard.ThrowIf.Argument.IsNull(contextId);
                var contextPath=contextId.RootPathId;
                var contextIterator=contextPath.Backward();
                var enumerator=contextIterator.GetEnumerator();
                return new PathIterator<ContextPath.BackwardIterator.BackwardEnumerator>(enumerator);
            } 
            public static PathIterator<InstanceIdBackwardEnumerator> Backward(in InstanceId id) 
            {
                var enumerator=new InstanceIdBackwardEnumerator(id);
                return new PathIterator<InstanceIdBackwardEnumerator>(enumerator);
            } 

            public static Path<InstanceContextId> From(InstanceContextId contextId) 
            {
                Guard.ThrowIf.Argument.IsNull(contextId);
                // The lambda receives the context as a parameter instead of capturing it, so Path
                // keeps the function and the context side by side.
                Func<InstanceContextId,int,RepositoryObjectId> FromContextIdFunc=(ctx,position)=>ctx.RootPathId.At(position);

                return new Path<InstanceContextId>(contextId.RootPathId.Length,FromContextIdFunc,contextId);
            }
            public static Path<InstanceId> From(in InstanceId id) 
            {
                Func<InstanceId,int,RepositoryObjectId> FromContextIdFunc=(ctx,position)=>
                {
                    // Example: for a context root path of length 3, Length is 4; positions 0 to 2
                    // come from the path, and position 3 or any larger one returns DataObjectId.
                    if(position >= ctx.ContextId.RootPathId.Length)
                    {
                        return ctx.DataObjectId;
                    }                        
                    return ctx.ContextId.RootPathId.At(position);
                };
                return new Path<InstanceId>(id.ContextId.RootPathId.Length+1,FromContextIdFunc,id);
            }
        }

        protected sealed class FinderContext<TData>
        {
            public bool Found{get;set;}
            public TData FoundData{get;set;}
            public int FoundAtDepth{get;set;}
        }

        /// <summary>
        /// Both methods push onto a caller-owned stack of node and depth pairs, so a traversal loop
        /// can pop and process nodes without recursion.
        /// </summary>
        protected interface IContextTreeNode
        {
            void PushDependentNodesToStack(
                RepositoryObjectId repositoryObjectId,
                Stack<(IContextTreeNode Node,int Depth)> traverseStack,
                int depth
            );

            void PushAllNestedNodesToStack(
                Stack<(IContextTreeNode Node,int Depth)> traverseStack,
                int depth
            );
        }
    }
}
