/*
 * Gives the view models access to account groups, subusers, and file permissions and ownership on
 * the remote file system. Reads go to the user queries facade and changes go to the user actions
 * facade. Both come from the service facade, so the fields stay null until Inject has run.
 */
using System.Collections.Generic;
using IBardClient.WPF_Model;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using JalraNia.RemoteCommunication;
using Unity;
using ServiceClientCommon;

namespace selriFen.MODEL.Standard
{
   public class FileDetailsService : ServiceBase
   {
      private IUserQueriesFacade _userQueriesFacade;
      private IUserActionsFacade _userActionsFacade;

      /// <summary>
      /// Unity calls this after building the service because of the InjectionMethod attribute, so
      /// an IServiceFacade must already be registered in the container.
      /// </summary>
      [InjectionMethod]
      public void Inject(IServiceFacade serviceFacade)
      {
         _userQueriesFacade = serviceFacade.UserQueriesFacade;
         _userActionsFacade = serviceFacade.UserActionsFacade;
      }

      public ICollection<string> GetAccountGroups()
      {
         return _userQueriesFacade.GetAccountGroups();
      }

      public void RefreshAccountGroups()
      {
         _userQueriesFacade.RefreshAccountGroups();
      }

      public ICollection<string> GetAccountSubusers()
      {
         return _userQueriesFacade.GetAccountSubusers();
      }

      public void RefreshAccountSubusers()
      {
         _userQueriesFacade.RefreshAccountSubusers();
      }

      public IFilePermissions GetFilePermissions(IFileSystemHandle handle)
      {
         return _userQueriesFacade.GetFilePermissions(handle);
      }

      public void SetFilePrivileges(IFileSystemHandle handle, IFilePermissions permissions)
      {
         _userActionsFacade.SetFilePrivileges(handle, permissions);
      }

      public void ChangeFileOwner(IFileSystemHandle handle, string owner)
      {
         _userActionsFacade.ChangeFileOwner(handle, owner);
      }
   }
}
