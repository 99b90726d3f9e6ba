/*
 * Wraps a remote HTTP API for user and partner profiles, file lists, sharing links, logos, backup
 * notification settings and backup logs. Every call goes through RequestHttp, which adds the local
 * session id and the current server address and renews the session once on a 401. RequestApi adds
 * JSON serialisation on top and turns any failure into a logged null. RequestApiMultipart does the
 * same for uploads but catches no exceptions. Public methods build a route from SpringApiActions,
 * apply a response converter and return null when the call yields nothing, while the two profiles
 * sit in cache items whose factories make the requests.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using JalraNia.Configuration;
using IBardCore.CacheStructures;
using JalraNia.HighLevelLogic;
using JalraNia.RemoteCommunication;
using LorvaRex.EventServer.Responses;
using Newtonsoft.Json;
using Utils;

namespace LorvaRex.EventServer
{
	public class SpringApiClient
	{
		private readonly IServersAddressing _iServersAddressing;
		private readonly IUserSessionMaintainer _localSessionMaintainer;
		/// <summary>
		/// RefreshUserProfile clears only the user profile; nothing in this class clears the
		/// partner profile cache.
		/// </summary>
		private readonly ICachedItem<IUserProfile> _userProfile;
		private readonly ICachedItem<IPartnerProfile> _partnerProfile; 
		private readonly IURLs _iUrls;

		public SpringApiClient(IServersAddressing serverAddressing, IUserSessionMaintainer sessionMaintainer, IURLs urls)
		{
			_localSessionMaintainer = sessionMaintainer;
			_iServersAddressing = serverAddressing;
			// The factory returns null when the profile request fails. The avatar comes from a
			// separate raw HTTP request whose body is a quoted base64 string, and it is attached
			// only when both the avatar reply and the deserialised profile are non-null. Because
			// that request calls RequestHttp directly, its WebExceptions other than 401 and 404
			// are not caught here.
			_userProfile = new BaseCacheItem<IUserProfile>(() =>
			{
				var springApiResponse = RequestApi(Method.Get, SpringApiActions.User);
				if (springApiResponse == null) return null;
				var avatarResponse = RequestHttp(Method.Get, SpringApiActions.UserAvatar, contentType: null, requestBody: null);
				IUserProfile profile = springApiResponse.ParamsAsWithCustomDeserializer<UserProfile, UserProfileConverter>();
				if (avatarResponse != null && profile != null)
					profile.Avatar = ConvertSpringAvatarFormat(avatarResponse.Body);
				return profile;
			});
			_partnerProfile = new BaseCacheItem<IPartnerProfile>(() =>
			{
				var springApiResponse = RequestApi(Method.Get, SpringApiActions.Partner);
				// A null reply yields null; otherwise the partner profile is unwrapped from the
				// response params.
				return springApiResponse != null? springApiResponse.ParamsAs<PartnerProfileResponse>().PartnerProfile:null;
			});
			_iUrls = urls;
		}

		private HTTPResponse RequestHttp(Method method, string uri, string contentType, byte[] requestBody)
		{
			// Allows two attempts in total. Trace: a first 401 renews the session and drops the
			// counter to 0, so the loop retries. A second 401 drops it to -1, the loop exits, and
			// null is returned because no response was stored.
			var maxRetriesOn401 = 1;
			HTTPResponse springApiResponse = null;
			while (maxRetriesOn401 >= 0)
			{
				try
				{
					// The address and route are joined by plain concatenation, so any separator
					// between them must come from one of the two strings; the session id is read
					// on every pass, after any renewal.
					springApiResponse = HTTPConnector.Request(method, _localSessionMaintainer.LocalSessionId, contentType, new Uri(_iServersAddressing.GetCurrentAddress(AddressName.Spring) + uri), requestBody);
					break;
				}
				catch (WebException ex)
				{
					var errorResponse = ex.Response as HttpWebResponse;
					// Failures without an HTTP response, such as connection errors, are rethrown
					// unchanged.
					if (errorResponse == null)
						throw;
					switch (errorResponse.StatusCode)
					{
						case HttpStatusCode.Unauthorized:
							Logger.WriteText("Request failed with HTTP error code 'Not authenticated (401)'. Renewing local session, please wait.");
							_localSessionMaintainer.RenewLocalSession();
							maxRetriesOn401--;
							break;
						// A 404 is treated as no data and returned as null rather than thrown.
						case HttpStatusCode.NotFound:
							return null;
						default:
							throw;
					}
				}
			}
			return springApiResponse;
		}

		private SpringApiResponse RequestApi(Method method, string uri, object requestParams = null)
		{
			byte[] requestBody;
			try
			{
				// A null requestParams sends no body; otherwise the object is serialised to JSON
				// and sent as UTF-8 bytes with no explicit content type.
				var requestBodyString = requestParams != null ? JsonConvert.SerializeObject(requestParams) : null;
				requestBody = requestBodyString != null ? Encoding.UTF8.GetBytes(requestBodyString) : null;
				var httpResponse = RequestHttp(method, uri, contentType: null, requestBody: requestBody);
				// Null here covers a 404 and two consecutive 401s, not only timeouts.
				if (httpResponse == null)
				{
					Logger.WriteText("No response from Spring API within timeout");
					return null;
				}
				return JsonConvert.DeserializeObject<SpringApiResponse>(httpResponse.Body);
			}
			catch (Exception ex)
			{
				// Every exception, including other HTTP errors and JSON parse errors, is logged
				// and collapsed to null, so callers see a failure the same way as an empty result.
				Logger.WriteException(ex);
				return null;
			}
		}

		private SpringApiResponse RequestApiMultipart(string uri, Dictionary<string, object> dict)
		{
			// The boundary is unique per request. The header carries it bare, while the body lines
			// prefix it with two dashes, as multipart framing requires.
			var boundary = string.Format("------------------------{0}", Guid.NewGuid());
			var requestBody = CreatePostDataMultipart(boundary, dict);
			// This path has no try/catch, so WebExceptions and JSON errors reach the caller.
			var httpResponse = RequestHttp(Method.Post, uri, contentType: "multipart/form-data; boundary=" + boundary, requestBody: requestBody);
			if (httpResponse == null)
			{
				Logger.WriteText("No response from Spring API within timeout");
				return null;
			}
			var response = JsonConvert.DeserializeObject<SpringApiResponse>(httpResponse.Body);
			return response;
		}

		private string CreateRedirectorSharingLink(string hash)
		{
			// The single format argument is the URL hash, so SharingLinkFormat uses only the {0}
			// placeholder.
			return string.Format(_iUrls.SharingLinkFormat, hash);
		}

		public ISharingOutside CreateSharingOutside(long fileId, string fileName)
		{
			var sharingOutside = new SharingOutsidePost(fileId, fileName);
			var springApiResponse = RequestApi(Method.Post, SpringApiActions.Sharing, sharingOutside);
			if (springApiResponse == null) return null;

			var response = springApiResponse.ParamsAs<SharingOutsidePostResponse>();
			// The new share starts with no password, no password change, no expiry and no password
			// value; the public link is built from the returned hash.
			return new SharingOutside(fileId, response.SharedId, CreateRedirectorSharingLink(response.UrlHash), false, false, null, null, fileName);
		}

		public ISharingOutside GenerateSharingOutside(long id, string name, ISharedByLink sharedByLink)
		{
			// No link data means the file is not shared by link, so null is returned.
			if (sharedByLink == null)
				return null;
			return new SharingOutside(id, sharedByLink.SharedId, CreateRedirectorSharingLink(sharedByLink.UrlHash), sharedByLink.HasPassword, false, sharedByLink.ExpirationDate, null, name);
		}

		public ISharingOutside GetSharingOutside(long fileId)
		{
			// Looks up by id only, through the sharers route, and takes the file name from the
			// reply.
			var springResponseParams = GetSharedByMeFileData(fileId);
			if (springResponseParams == null) return null;

			return GenerateSharingOutside(fileId, springResponseParams.Name, springResponseParams.SharedByLink);
		}

		public void DeleteSharingOutside(long shareId)
		{
			// The reply is not inspected, so a failed delete is visible only in the log.
			var springApiResponse = RequestApi(Method.Delete, String.Format(SpringApiActions.SharingActions, shareId));
		}

		public ISharingOutside EditSharingOutside(ISharingOutside sharingOutside)
		{
			// A missing expiration date is sent as null; otherwise it is formatted with
			// ExpirationDateFormat.
			var sharingOutsideEdit = new SharingOutsidePut(
				sharingOutside.SharedFileName, sharingOutside.Password, sharingOutside.FileId, sharingOutside.ExpirationDate.HasValue ? sharingOutside.ExpirationDate.Value.ToString(SpringApiActions.ExpirationDateFormat) : null, sharingOutside.HasPasswordChanged);

			var springApiResponse = RequestApi(Method.Put, String.Format(SpringApiActions.SharingActions, sharingOutside.SharingId), sharingOutsideEdit);

			// The result is rebuilt from the argument, not from the server reply, and HasPassword
			// is derived from whether Password is non-null.
			return new SharingOutside(sharingOutside.FileId, sharingOutside.SharingId, sharingOutside.SharingLink, sharingOutside.Password != null, sharingOutside.HasPasswordChanged,
				sharingOutside.ExpirationDate, sharingOutside.Password, sharingOutside.SharedFileName);
		}

		private SpringApiResponse GetSharers(long? fileId, string name)
		{
			// When fileId has a value the name is ignored. Otherwise the name route is used, and a
			// null name formats as an empty segment.
			var response = RequestApi(Method.Get, fileId.HasValue ? string.Format(SpringApiActions.SharersGetById, fileId) : string.Format(SpringApiActions.SharersGetByName, name));
			return response;
		}

		public List<ISharingPrivileges> GetSharingInsideUsers(long? fileId, string name = null)
		{
			var springApiResponse = GetSharers(fileId, name);
			// Sharing-inside users and shared-by-me file data read the same sharers reply and
			// differ only in the converter applied.
			return springApiResponse == null ? null : springApiResponse.ParamsAsWithCustomDeserializer<List<ISharingPrivileges>, SharingPrivilegesConverter>();
		}

		public IRemoteFileData GetSharedByMeFileData(long? fileId, string name = null)
		{
			var springApiResponse = GetSharers(fileId, name);
			return springApiResponse == null? null:springApiResponse.ParamsAsWithCustomDeserializer<IRemoteFileData, RemoteFileDataJsonConverter>();
		}

		public IRemoteFileData GetSharedWithMeFileData(long? fileId, string name = null)
		{
			// Makes the same id-over-name choice as GetSharers, but against the shared-with-me
			// routes.
			var springApiResponse = RequestApi(Method.Get, fileId.HasValue ? string.Format(SpringApiActions.SharedWithMeGetById, fileId) : string.Format(SpringApiActions.SharedWithMeGetByName, name));
			if (springApiResponse == null) return null;
			var share = springApiResponse.ParamsAsWithCustomDeserializer<IRemoteFileData, RemoteFileDataJsonConverter>();
			return share;
		}

		public List<IRemoteFileData> GetSharedByMe()
		{
			var springApiResponse = RequestApi(Method.Get, SpringApiActions.SharedByMe);
			if (springApiResponse == null)
				return null;
			var shares = springApiResponse.ParamsAsWithCustomDeserializer<List<IRemoteFileData>, SharedByMeJsonConverter>();
			return shares;
		}

		public List<IRemoteFileData> GetSharedWithMe()
		{
			var springApiResponse = RequestApi(Method.Get, SpringApiActions.SharedWithMe);
			if (springApiResponse == null) return null;

			// Uses the same list converter as GetSharedByMe.
			var share = springApiResponse.ParamsAsWithCustomDeserializer<List<IRemoteFileData>, SharedByMeJsonConverter>();
			return share;
		}

		public List<IRemoteFileData> GetFiles()
		{
			var springApiResponse = RequestApi(Method.Get, SpringApiActions.Files);
			if (springApiResponse == null) return null;
			var files = springApiResponse.ParamsAsWithCustomDeserializer<List<IRemoteFileData>, RemoteFileDataListConverter>();
			return files;
		}

		public IUserProfile GetUserProfile()
		{
			return _userProfile.Value;
		}

		public IPartnerProfile GetPartnerProfile()
		{
			return _partnerProfile.Value;
		}

		public void RefreshUserProfile()
		{
			// Only the user profile cache is cleared; the partner profile keeps its cached value.
			_userProfile.ClearCache();
		}
		public IAccountDetails GetAccountDetails()
		{
			var springApiResponse = RequestApi(Method.Get, SpringApiActions.Account);
			if (springApiResponse == null) return null;

			var accountDetails = springApiResponse.ParamsAsWithCustomDeserializer<AccountDetails, AccountDetailsConverter>();
			return accountDetails;
		}

		public void DeleteLogo()
		{
			var springApiResponse = RequestApi(Method.Delete, SpringApiActions.UserLogo);
		}

		public void SetLogo(string fileName, byte[] bytes)
		{
			// A null byte array sends nothing. The file name becomes the form field name,
			// exceptions from the upload propagate, and the reply is discarded.
			if (bytes == null) return;
			var dict = new Dictionary<string, object> { { fileName, bytes } };
			RequestApiMultipart(SpringApiActions.UserLogo, dict);
		}

		public byte[] GetLogo()
		{
			// The body is decoded as a quoted base64 string rather than parsed as a response
			// envelope, and a 404 gives null.
			var response = RequestHttp(Method.Get, SpringApiActions.UserLogoGet, contentType: null, requestBody: null);
			if (response == null) return null;
			return ConvertSpringAvatarFormat(response.Body);
		}

		public IList<IBackupNotificationsSetting> GetDatabaseBackupNotifications(long taskId)
		{
			return GetBackupSettings<BackupNotificationsSettingListConverter>(taskId, SpringApiActions.DatabaseBackupNotifications);
		}

		public IList<IBackupNotificationsSetting> GetFileBackupNotifications(long taskId)
		{
			return GetBackupSettings<FileBackupNotificationsDeserializer>(taskId, SpringApiActions.FileBackupNotifications);
		}

		public bool UpdateDatabaseBackupNotifications(long taskId, IEnumerable<IBackupNotificationsSetting> taskSettings)
		{
			return PutBackupSettings(taskId, taskSettings, SpringApiActions.DatabaseBackupNotifications);
		}

		public bool UpdateFileBackupNotifications(long taskId, IEnumerable<IBackupNotificationsSetting> taskSettings)
		{
			return PutBackupSettings(taskId, taskSettings, SpringApiActions.FileBackupNotifications);
		}

		private IList<IBackupNotificationsSetting> GetBackupSettings<T>(long taskId, string actionUri) where T : JsonConverter, new()
		{
			// BackupNotificationsBase receives the action route as {0} and the task id as {1}.
			var response = RequestApi(Method.Get, String.Format(SpringApiActions.BackupNotificationsBase, actionUri, taskId));
			if (response != null)
				return response.ParamsAsWithCustomDeserializer<List<IBackupNotificationsSetting>, T>();
			return null;
		}

		private bool PutBackupSettings(long taskId, IEnumerable<IBackupNotificationsSetting> taskSettings, string actionUri)
		{
			// The settings are copied into a new list wrapped in NotificationTasks. A null
			// taskSettings throws from the List constructor before any request, outside
			// RequestApi's catch.
			var requestParams = new BackupNotificationsSettings{ NotificationTasks = new List<IBackupNotificationsSetting>(taskSettings)};			
			var response = RequestApi(Method.Put, String.Format(SpringApiActions.BackupNotificationsBase, actionUri, taskId), requestParams);
			return IsResponseCodeOk(response);
		}

		public IDailyNotificationsSetting GetDailyNotifications()
		{
			var response = RequestApi(Method.Get, SpringApiActions.DailyNotifications);
			if (response != null)
				return response.ParamsAs<DailyNotificationsSettings>().DailyNotificationsSetting;
			return null;
		}

		public bool UpdateDailyNotifications(IDailyNotificationsSetting notificationsSetting)
		{
			// The setting object itself is serialised as the request body.
			var response = RequestApi(Method.Put, SpringApiActions.DailyNotifications, notificationsSetting);
			return IsResponseCodeOk(response);
		}

		public IList<IBackupLog> GetDatabaseBackupLogs(long taskId)
		{
			var response = RequestApi(Method.Get, String.Format(SpringApiActions.DatabaseBackupLogs, taskId));
			if (response != null)
				return response.ParamsAsWithCustomDeserializer<List<IBackupLog>, BackupLogListConverter>();
			return null;
		}

		public IList<IBackupLog> GetFileBackupsLogs(long taskId)
		{
			var response = RequestApi(Method.Get, String.Format(SpringApiActions.FileBackupLogs, taskId));
			if (response != null)
				return response.ParamsAsWithCustomDeserializer<List<IBackupLog>, FileBackupLogsDeserializer>();
			return null;
		}

		private byte[] CreatePostDataMultipart(string boundary,
			Dictionary<string, object> dict)
		{
			var encoding = Encoding.UTF8;
			// Tracks whether a part was already written, so CRLF separates parts but never
			// precedes the first boundary.
			var needsCLRF = false;
			byte[] request;
			using (var memoryStream = new System.IO.MemoryStream())
			{
				foreach (var keyValue in dict)
				{
					if (needsCLRF)
						memoryStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));
					needsCLRF = true;
					// Every part is labelled image/jpeg whatever its content, and the key becomes
					// the form field name.
					var multipartTemplate = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\nContent-Type: image/jpeg\r\n\r\n", boundary, keyValue.Key);
					memoryStream.Write(encoding.GetBytes(multipartTemplate), 0, encoding.GetByteCount(multipartTemplate));
					// Values must be byte arrays; any other type throws InvalidCastException.
					memoryStream.Write((byte[]) keyValue.Value, 0, ((byte[]) keyValue.Value).Length);
				}
				// The closing boundary ends with two extra dashes. With one entry and boundary B,
				// the body is --B, the headers, a blank line, the bytes, then CRLF, --B-- and
				// CRLF.
				var multipartMarker = "\r\n--" + boundary + "--\r\n";
				memoryStream.Write(encoding.GetBytes(multipartMarker), 0, encoding.GetByteCount(multipartMarker));
				request = memoryStream.ToArray();
			}
			return request;
		}

		private byte[] ConvertSpringAvatarFormat(string rawValue)
		{
			// Strips leading backslashes and double quotes and trailing double quotes before
			// decoding. For the input \"AAEC\" the string becomes AAEC, which decodes to three
			// bytes. Invalid base64 throws FormatException.
			rawValue = rawValue.TrimStart(new[] { '\\', '\"', '\"' });
			rawValue = rawValue.TrimEnd(new[] { '\"' });
			return Convert.FromBase64String(rawValue);
		}
		
		private bool IsResponseCodeOk(SpringApiResponse response)
		{
			// Success requires code 0 and the exact, case-sensitive message Updated; a null
			// response counts as failure.
			if (response != null && response.ResponseCode == 0 && response.Message == "Updated")
				return true;
			return false;
		}
	}
}
