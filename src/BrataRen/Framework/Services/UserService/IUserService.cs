/*
 * Provides a user ID and an IDFA string, with its data store supplied through RegisterProvider.
 */
using BrataRen.Framework.Services.Database;

namespace BrataRen.Framework.Services.UserService
{
    public interface IUserService : IProvider, IHasOPDependency<IDataStore>
    {
        string GetUserID();

	    string GetIDFA();
    }
}
