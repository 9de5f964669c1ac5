/*
 * Disposable holder of one MongoDB client and one database handle.
 */
using MongoDB.Driver;
using System;

namespace Core.Interface
{
    public interface IGLMongoDBContext : IDisposable
    {
        IMongoDatabase Database { get; }
        IMongoClient Client { get; }
    }
}
