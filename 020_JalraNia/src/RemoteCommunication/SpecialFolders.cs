/*
 * Names four folder kinds. Root has value 0, so default(SpecialFolders) is Root.
 */
namespace JalraNia.RemoteCommunication
{
   public enum SpecialFolders
   {
      Root,
      Home,
      Sync,
      AppData
   }
}
