/*
 * A single yes-or-no check of a user name and password pair.
 */
using Core.Interface;
using MongoDB.Bson;
using MongoDB.Driver;

namespace Core.Membership
{
    public interface IUserService
    {
        bool IsValidUser(string user, string password);
    }
}
