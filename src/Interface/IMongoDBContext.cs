/*
 * Same shape as IGLMongoDBContext: a disposable holder of one MongoDB client and one database.
 */
using MongoDB.Driver;
using MongoDB.Driver.Core.Events;
using System;

namespace Core.Interface
{
    public interface IMongoDBContext : IDisposable
    {
        IMongoDatabase Database { get; }
        IMongoClient Client { get; }
    }
}
