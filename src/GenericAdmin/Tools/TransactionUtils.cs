/*
 * Creates a TransactionScope with read-committed isolation and the given timeout.
 */
using System;
using System.Transactions;

namespace Bellabex.Modules.GenericAdmin.Tools
{
    public class TransactionUtils
    {
        public static TransactionScope CreateTransactionScope(TimeSpan timeSpan)
        {
            var transationOptions = new TransactionOptions()
            {
                IsolationLevel = IsolationLevel.ReadCommitted,
                Timeout = timeSpan,
            };

            // Required joins an ambient transaction if one exists, else starts one; the caller
            // must Complete and Dispose the scope.
            return new TransactionScope(TransactionScopeOption.Required, transationOptions);
        }
    }

}
