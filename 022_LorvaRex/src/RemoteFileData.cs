/*
 * Holds two helpers that serve different purposes. DownloadFileAction asks the server for a file
 * by id, then lets the base class receive the contents. SharedByMeJsonConverter reads a
 * shared-by-me response into a list of remote file entries. It resolves each user id against the
 * response's own user table, so sharing details arrive filled in rather than as bare ids.
 */
using System.Collections.Generic;
using JalraNia.RemoteCommunication;
using LorvaRex.Layout.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Utils;

sealed class DownloadFileAction : FileDownloadRemoteAction {
  public DownloadFileAction(ILoggedUserContext userContext, long fileId, string localPath, JalraNia.RemoteCommunication.Actions.DownloadActionFileOpenMode openMode, JalraNia.FunctionalSubsystems.Crypt.EncryptionType encryptionType, JalraNia.FunctionalSubsystems.Crypt.StreamDecoratorProvider decoratorProvider)
    : base(userContext, fileId, localPath, openMode, encryptionType, decoratorProvider) {
  }
  protected override void ProceedRequestInternal(RSyncLib.PackageOrientedStream stream) {
    // The request package has to go out first, because ReceiveFile expects the file data to follow
    // it on the same stream.
    stream.SendPackage(new RSyncLib.DataPackages.InitTaskPackages.DownloadFilePackage(GetFileId()));
    ReceiveFile(stream);
  }
}

sealed class SharedByMeJsonConverter : JsonConverter {
  public override bool CanConvert(System.Type objectType) {
    // The converter applies only when the declared target type is exactly List<IRemoteFileData>.
    return objectType == typeof(List<IRemoteFileData>);
  }
  public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer) {
    var jsonObject = JObject.Load(reader);
    // If the collection token is missing, sharedByMe stays null and the method returns an empty
    // list, not null.
    var sharedByMeToken = jsonObject.SelectToken(Resources.LS_COLLECTION);
    var sharedByMe = sharedByMeToken != null ? sharedByMeToken.ToObject<LorvaRex.EventServer.Responses.SharedByMeData>() : null;
    var result = new List<IRemoteFileData>();
    if (sharedByMe != null) {
      foreach (var file in sharedByMe.Files) {
        var sharingInfos = new List<ISharingInfo>();
        var rawSharedTo = file.RawSharedTo;
        // A file with no user ids still gets an entry, with an empty sharing list and only its raw
        // email list.
        if (ListHelpers.HasItems(rawSharedTo.UserIds)) {
          foreach (var userId in rawSharedTo.UserIds) {
            // The user table is keyed by the id's text form, so each numeric id is turned into a
            // string before the lookup.
            var user = sharedByMe.Users[userId.ToString()];
            sharingInfos.Add(new LorvaRex.EventServer.Responses.SharingInfo(user.UserId, user.SSOUserHash, user.AvatarModificationDate, user.Email));
          }
        }
        // Copies the sharing user's hash, avatar date and email onto the deserialized SharedBy
        // object in place, before the file is wrapped.
        if (file.SharedBy != null) {
          var sharingUser = sharedByMe.Users[file.SharedBy.UserId.ToString()];
          file.SharedBy.SSOUserHash = sharingUser.SSOUserHash;
          file.SharedBy.AvatarModificationDate = sharingUser.AvatarModificationDate;
          file.SharedBy.Email = sharingUser.Email;
        }
        result.Add(new LorvaRex.EventServer.Responses.RemoteFileData(file, new LorvaRex.EventServer.Responses.SharedTo(sharingInfos, file.RawSharedTo.Emails)));
      }
    }
    return result;
  }
  public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
  }
}
