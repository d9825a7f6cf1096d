/*
 * Contract for running a described batch of queries inside a transaction.
 */
using System;
using System.Threading.Tasks;
using RENRILIO.Exceptions;

namespace RENRILIO.Database;

public interface ISafeAsyncConnection
{
    Task RunQueriesInTransactionSafelyAsync(Action queriesAction, string queriesDescription);
}
