/*
 * Exposes one IServiceAdministrator, the entry point for connecting and finding service facades.
 */
namespace ServiceClientCommon
{
    public interface IServiceAdministratorProvider
    {
        IServiceAdministrator ServiceAdministrator { get; }
    }

}
