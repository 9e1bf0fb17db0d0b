/*
 * Lets operations be undone only in reverse order of registration. Each registration hands out a
 * token with a new sequence number and pushes it on a stack. Deregistration succeeds only for the
 * token on top and pops it.
 */
using System;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.Collaboration.Core.Result
{
    [InstancePerRequest(typeof(IDataProviderLifetimeTag))]
    internal sealed class OperationRevertRegistry : IOperationRevertRegistry
    {
        private readonly Stack<RevertToken> _registeredTokens = new();
        private int _lastCreatedToken;

        public RevertToken RegisterNextOperation()
        {
            // The first token is 1. Using checked makes the counter throw OverflowException past
            // int.MaxValue instead of wrapping to negative numbers.
            var token = new RevertToken(checked(++_lastCreatedToken));
            _registeredTokens.Push(token);
            return token;
        }

        public void DeregisterLastOperation(RevertToken token)
        {
            if(_registeredTokens.Count == 0)
                throw new InvalidOperationException($"Token {token} can't be deregistered since there are no registered tokens");

            // With tokens 1 and 2 registered, deregistering 1 throws because 2 is on top.
            // Deregistering 2 first and then 1 succeeds.
            if(!_registeredTokens.Peek().Equals(token))
                throw new InvalidOperationException($"Token {token} differs from token on top of the stack {_registeredTokens.Peek()}");
            
            _registeredTokens.Pop();
        }
    }
}
