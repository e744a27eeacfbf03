using UnityEngine;
using System.Collections;
using System;
using Cyvanix.AppSteroid.Models;
using System.Collections.Generic;
using Cyvanix.AppSteroid.Services;
using Cyvanix.AppSteroid.Util;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Thread = System.Threading.Thread;

namespace Cyvanix.AppSteroid {

    /// <summary>
    /// FASGroup.
    /// </summary>
    public class FASGroup
    {

        #region Delegate

        /// <summary>
        /// Ons the deleted pair group added.
        /// </summary>
        public static event Action<string> OnDeletedPairGroupAdded {
            // Synchronized on a static accessor locks on the type, so adding and removing handlers
            // from different threads is serialized.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _OnDeletedPairGroupAdded += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _OnDeletedPairGroupAdded -= value;
            }
        }

        #endregion

        #region Group API

        /// <summary>
        /// Create a new Group
        /// </summary>
        /// <returns>
        /// Group The newly created Group.
        /// </returns>
        public static void CreateGroup(Action<Group, Error> callback)
        {
            FAS.Instance.Client.GroupService.CreateGroup(callback);
        }

        /// <summary>
        /// Create a new Group with a specified group name.
        /// </summary>		
        /// <returns>
        /// Group The newly created Group.
        /// </returns>
        /// <param name="name">New group name</param>
        public static void CreateGroup(string name, Action<Group, Error> callback)
        {
            FAS.Instance.Client.GroupService.CreateGroup(name, callback);
        }

        /// <summary>
        /// Create a new Group with specified members.
        /// </summary>
        /// <returns>
        /// Group The newly created Group.
        /// </returns>
        /// <param name="userIds">New group members.</param>
        public static void CreateGroup(string[] userIds, Action<Group, Error> callback)
        {
            FAS.Instance.Client.GroupService.CreateGroup(userIds, callback);
        }

        /// <summary>
        /// Create a new Group with a specified group name and members.
        /// </summary>
        /// <returns>
        /// Group The newly created Group.
        /// </returns>
        /// <param name="name">New Group name.</param>
        /// <param name="userIds">New Group members.</param>
        public static void CreateGroup(string name, string[] userIds, Action<Group, Error> callback)
        {
            FAS.Instance.Client.GroupService.CreateGroup(name, userIds, callback);
        }

        /// <summary>
        /// Get Groups user attended.
        /// </summary>
        /// <returns>
        /// Group list.
        /// </returns>
        public static void GetGroupList(Action<IList<Group>, Error> callback)
        {
            // This overload drops the paging metadata and always asks for
            // GroupService.DefaultPageNumber. Use the ListMeta overload to page further.
            FAS.Instance.Client.GroupService.GetGroupList(GroupService.DefaultPageNumber, (groups, meta, error) => {
                callback(groups, error);
            });
        }

        /// <summary>
        /// Get Groups user attended.
        /// </summary>
        /// <returns>
        /// Group list with paging information.
        /// </returns>
        public static void GetGroupList(Action<IList<Group>, ListMeta, Error> callback)
        {
            FAS.Instance.Client.GroupService.GetGroupList(GroupService.DefaultPageNumber, callback);
        }

        /// <summary>
        /// Get a list of Groups the user is a member of by specifying a page number.
        /// </summary>
        /// <returns>
        /// Group list.
        /// </returns>
        /// <param name="page">Page number.</param>
        public static void GetGroupList(uint page, Action<IList<Group>, Error> callback)
        {
            // Same as above for a caller-chosen page. The ListMeta is discarded.
            FAS.Instance.Client.GroupService.GetGroupList(page, (groups, meta, error) => {
                callback(groups, error);
            });
        }

        /// <summary>
        /// Get a list of Groups the user is a member of by specifying a page number.
        /// </summary>
        /// <returns>
        ///Group list with paging information.
        /// </returns>
        /// <param name="page">Page number.</param>
        public static void GetGroupList(uint page, Action<IList<Group>, ListMeta, Error> callback)
        {
            FAS.Instance.Client.GroupService.GetGroupList(page, callback);
        }

        /// <summary>
        /// Gets a list of ChatGroups with latest chat information.
        /// </summary>
        /// <returns>
        /// ChatGroup list.
        /// </returns>
        public static void GetGroupMessageGroupList(Action<IList<Group>, Error> callback)
        {
            // The query is passed as string.Empty. Only the overload that takes a query forwards a
            // caller-supplied one.
            FAS.Instance.Client.GroupService.GetGroupMessageGroupList(
                GroupService.DefaultPageNumber,
                string.Empty,
                (groups, meta, error) => {
                    callback(groups, error);
                });
        }

        /// <summary>
        /// Gets a list of ChatGroups with latest chat information.
        /// </summary>
        /// <returns>
        /// ChatGroup list.
        /// </returns>
        public static void GetGroupMessageGroupList(uint page, Action<IList<Group>, Error> callback)
        {
            // The page is forwarded with an empty query, and the ListMeta is dropped before the
            // callback.
            FAS.Instance.Client.GroupService.GetGroupMessageGroupList(
                page,
                string.Empty,
                (groups, meta, error) => {
                    callback(groups, error);
                });
        }

        /// <summary>
        /// Gets a list of ChatGroups with latest chat information.
        /// </summary>
        /// <returns>
        /// ChatGroup list with paging information.
        /// </returns>
        public static void GetGroupMessageGroupList(Action<IList<Group>, ListMeta, Error> callback)
        {
            FAS.Instance.Client.GroupService.GetGroupMessageGroupList(GroupService.DefaultPageNumber, string.Empty, callback);
        }

        /// <summary>
        /// Gets a list of ChatGroups with latest chat information by specifying a page number.
        /// </summary>
        /// <returns>
        /// ChatGroup list with paging information.
        /// </returns>
        public static void GetGroupMessageGroupList(uint page, Action<IList<Group>, ListMeta, Error> callback)
        {
            FAS.Instance.Client.GroupService.GetGroupMessageGroupList(page, string.Empty, callback);
        }

        /// <summary>
        /// Gets a list of ChatGroups with latest chat information by specifying a page number.
        /// </summary>
        /// <returns>
        /// ChatGroup list with paging information.
        /// </returns>
        public static void GetGroupMessageGroupList(uint page, string query, Action<IList<Group>, ListMeta, Error> callback)
        {
            FAS.Instance.Client.GroupService.GetGroupMessageGroupList(page, query, callback);
        }

        /// <summary>
        /// Gets a list of ChatGroups with latest chat information from cache. Results are picked from local and no access the API.
        /// </summary>
        /// <returns>
        /// ChatGroup list with paging information.
        /// </returns>
        public static void GetGroupMessageGroupListFromCache(Action<IList<Group>, ListMeta, Error> callback)
        {
            // Results come from local storage only, with no request to the API.
            FAS.Instance.Client.GroupService.GetGroupMessageGroupListFromCache(callback);
        }

        /// <summary>
        /// Get the Group information of the specified Group ID.
        /// </summary>
        /// <returns>
        /// Group Group information.
        /// </returns>
        public static void GetGroup(string groupId, Action<Group, Error> callback)
        {
            FAS.Instance.Client.GroupService.GetGroup(groupId, callback);
        }

        /// <summary>
        /// Edit the Group's name and return the edited Group.
        /// </summary>
        /// <returns>
        /// Group The edited Group.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        /// <param name="name">New Group name.</param>
        public static void EditGroup(string groupId, string name, Action<Group, Error> callback)
        {
            FAS.Instance.Client.GroupService.EditGroup(groupId, name, callback);
        }

        /// <summary>
        /// Delete the specified Group.
        /// </summary>
        /// <param name="groupId">Group ID.</param>
        public static void DeleteGroup(string groupId, Action<Error> callback)
        {
            FAS.Instance.Client.GroupService.DeleteGroup(groupId, callback);
        }

        /// <summary>
        /// Subscribe Groups.
        /// </summary>
        /// <param name="groupId">Group ID.</param>
        public static void Subscribe(string groupId, Action<Group, Error> callback)
        {
            FAS.Instance.Client.GroupService.Subscribe(groupId, callback);
        }

        /// <summary>
        /// Unsubscribe Groups.
        /// </summary>
        /// <param name="groupId">Group ID.</param>
        public static void Unsubscribe(string groupId, Action<Group, Error> callback)
        {
            FAS.Instance.Client.GroupService.Unsubscribe(groupId, callback);
        }




        /// <summary>
        /// Get the specified page of Group's member list.
        /// </summary>
        /// <returns>
        /// The group member list.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        public static void GetGroupMemberList(string groupId, Action<IList<Member>, Error> callback)
        {
            // The first page is requested with DefaultPageNumber, and the paging metadata is not
            // passed on.
            FAS.Instance.Client.GroupService.GetGroupMemberList(groupId, GroupService.DefaultPageNumber,
                (members, meta, error) => {
                    callback(members, error);
                });
        }

        /// <summary>
        /// Get the specified page of Group's member list with paging information.
        /// </summary>
        /// <returns>
        /// The group member list with meta info.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        public static void GetGroupMemberList(string groupId, Action<IList<Member>, ListMeta, Error> callback)
        {
            FAS.Instance.Client.GroupService.GetGroupMemberList(groupId, GroupService.DefaultPageNumber, callback);
        }

        /// <summary>
        /// Get the specified page of Group's member list.
        /// </summary>
        /// <returns>
        /// The group member list.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        /// <param name="page">Page number.</param>
        public static void GetGroupMemberList(string groupId, uint page, Action<IList<Member>, Error> callback)
        {
            // The caller's page is forwarded. The ListMeta is dropped, so the caller cannot tell
            // from this callback whether more pages exist.
            FAS.Instance.Client.GroupService.GetGroupMemberList(groupId, page,
                (members, meta, error) => {
                    callback(members, error);
                });
        }

        /// <summary>
        /// Get the specified page of Group's member list with paging information.
        /// </summary>
        /// <returns>
        /// The group member list with meta info.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        /// <param name="page">Page number.</param>
        public static void GetGroupMemberList(string groupId, uint page, Action<IList<Member>, ListMeta, Error> callback)
        {
            FAS.Instance.Client.GroupService.GetGroupMemberList(groupId, page, callback);
        }

        /// <summary>
        /// Add a new member to the specified Group.
        /// </summary>
        /// <param name="groupId">Group ID.</param>
        /// <param name="userId">User ID.</param>
        public static void AddMember(string groupId, string userId, Action<Member, Error> callback)
        {
            FAS.Instance.Client.GroupService.AddMember(groupId, userId, callback);
        }

        /// <summary>
        /// Delete the specified member from the Group.
        /// </summary>
        /// <param name="groupId">Group ID.</param>
        /// <param name="userId">User ID.</param>
        public static void DeleteMember(string groupId, string userId, Action<Error> callback)
        {
            FAS.Instance.Client.GroupService.DeleteMember(groupId, userId, callback);
        }

        /// <summary>
        /// Create a new pair group with the specified users.
        /// </summary>
        /// <param name="userId">User ID.</param>
        public static void CreatePair(string userId, Action<Group, Error> callback)
        {
            FAS.Instance.Client.GroupService.CreatePair(userId, callback);
        }

        /// <summary>
        /// Send a message to the specified Group.
        /// </summary>
        /// <returns>
        /// The new ChatMessage.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        /// <param name="text">Message content.</param>
        public static void SendGroupMessage(string groupId, string text, Action<GroupMessage, Error> callback)
        {
            FAS.Instance.Client.GroupService.SendGroupMessage(groupId, text, callback);
        }

        /// <summary>
        /// Send a message with image to the specified Group.
        /// </summary>
        /// <returns>
        /// The new ChatMessage.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        /// <param name="clipImage">ChatMessage clip image.</param>
        public static void SendGroupMessage(string groupId, Texture2D clipImage, Action<GroupMessage, Error> callback)
        {
            FAS.Instance.Client.GroupService.SendGroupMessage(groupId, clipImage, callback);
        }

        /// <summary>
        /// Send a message with video to the specified Group.
        /// </summary>
        /// <returns>
        /// The new ChatMessage.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        /// <param name="video">Video object.</param>
        public static void SendGroupMessage(string groupId, Video video, Action<GroupMessage, Error> callback)
        {
            // Only the video's Id is sent. A null video throws here before any request is made.
            FAS.Instance.Client.GroupService.SendGroupMessageVideo(groupId, video.Id, callback);
        }

        /// <summary>
        /// Sends the ChatMessage with video.
        /// </summary>
        /// <param name="groupId">Group identifier.</param>
        /// <param name="videoFilePath">Video file path.</param>
        /// <param name="videoThumbnail">Video thumbnail.</param>
        /// <param name="uploadProgressCallback">Upload progress callback.</param>
        public static void SendGroupMessage(string groupId, string videoFilePath, Texture2D videoThumbnail, Action<GroupMessage, Error> callback, Action<float> uploadProgressCallback)
        {
            // The video is uploaded first, and a message is sent only once the upload has produced
            // a Video. The progress callback is passed straight through to the upload.
            FAS.Instance.Client.VideoService.UploadVideo(videoFilePath, videoThumbnail, string.Empty,
                (video, videoUploadError) => {
                    if (videoUploadError != null) {
                        // On an upload failure the callback gets a null message and the upload
                        // error, and no message request is made.
                        callback (null, videoUploadError);
                        return;
                    }

                    // The callback given to this method is reused here, so the caller gets either
                    // the upload error or the send result, never both.
                    FAS.Instance.Client.GroupService.SendGroupMessageVideo(groupId, video.Id, callback);
                }, uploadProgressCallback
            );
        }

        /// <summary>
        /// Send a message to the specified Group with the specified Video object ID.
        /// </summary>
        /// <returns>
        /// The new ChatMessage.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        /// <param name="videoId">Video ID.</param>
        public static void SendGroupMessageVideo(string groupId, string videoId, Action<GroupMessage, Error> callback)
        {
            FAS.Instance.Client.GroupService.SendGroupMessageVideo(groupId, videoId, callback);
        }

        /// <summary>
        /// Send a stamp to the specified Group.
        /// </summary>
        /// <returns>
        /// The new ChatMessage.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        /// <param name="stickerId">Sticker ID.</param>
        public static void SendGroupMessageSticker(string groupId, string stickerId, Action<GroupMessage, Error> callback)
        {
            FAS.Instance.Client.GroupService.SendGroupMessageSticker(groupId, stickerId, callback);
        }

        /// <summary>
        /// Gets the ChatMessages from the specified Group.
        /// </summary>
        /// <returns>
        /// ChatMessage list.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        public static void GetGroupMessageList(string groupId, Action<IList<GroupMessage>, Error> callback)
        {
            // The first page is requested with DefaultPageNumber, and the paging metadata is not
            // passed on.
            FAS.Instance.Client.GroupService.GetGroupMessageList(groupId, GroupService.DefaultPageNumber,
                (groupMessages, meta, error) => {
                    callback(groupMessages, error);
                });
        }

        /// <summary>
        /// Gets the ChatMessages from the specified Group.
        /// </summary>
        /// <returns>
        /// ChatMessage list.
        /// </returns>
        public static void GetGroupMessageListFromCache(string groupId, Action<IList<GroupMessage>, ListMeta, Error> callback)
        {
            // Messages come from local storage only, with no request to the API.
            FAS.Instance.Client.GroupService.GetGroupMessageListFromCache(groupId, callback);
        }

        /// <summary>
        /// Gets the ChatMessages from the specified Group.
        /// </summary>
        /// <returns>
        /// ChatMessage list with meta.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        public static void GetGroupMessageList(string groupId, Action<IList<GroupMessage>, ListMeta, Error> callback)
        {
            FAS.Instance.Client.GroupService.GetGroupMessageList(groupId, GroupService.DefaultPageNumber, callback);
        }

        /// <summary>
        /// Get the ChatMessages from the specified Group.
        /// </summary>
        /// <returns>
        /// ChatMessage list.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        /// <param name="page">Page number.</param>
        public static void GetGroupMessageList(string groupId, uint page, Action<IList<GroupMessage>, Error> callback)
        {
            // The caller's page is forwarded, and the ListMeta is dropped.
            FAS.Instance.Client.GroupService.GetGroupMessageList(groupId, page,
                (groupMessages, meta, error) => {
                    callback(groupMessages, error);
                });
        }

        /// <summary>
        /// Get the ChatMessages from the specified Group.
        /// </summary>
        /// <returns>
        /// ChatMessage list with meta.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        /// <param name="page">Page number.</param>
        public static void GetGroupMessageList(string groupId, uint page, Action<IList<GroupMessage>, ListMeta, Error> callback)
        {
            FAS.Instance.Client.GroupService.GetGroupMessageList(groupId, page, callback);
        }

        /// <summary>
        /// Send asynchronous messages in the game of the specified Group.
        /// </summary>
        /// <returns>
        /// The new ChatMessage.
        /// </returns>
        /// <param name="groupId">Group ID.</param>
        /// <param name="text">Text message.</param>
        public static void SendGroupMessageInGames(string groupId, string text, Action<GroupMessage, Error> callback)
        {
            FAS.Instance.Client.GroupService.SendGroupMessageInGames(groupId, text, callback);
        }

        /// <summary>
        /// Delete all messages of the specified Group.
        /// </summary>
        /// <param name="groupId">Group ID.</param>
        public static void DeleteMessages(string groupId, Action<Error> callback)
        {
            // The public name DeleteMessages maps to the service method DeleteMessges.
            FAS.Instance.Client.GroupService.DeleteMessges(groupId, callback);
        }

        /// <summary>
        /// Mark as read the specified ChatMessage.
        /// </summary>
        /// <param name="groupMessageId">ChatMessage ID.</param>
        public static void MarkAsReadGroupMessage(string groupId, string groupMessageId, Action<Error> callback)
        {
            // Both the group id and the message id are forwarded, even though only the message id
            // is documented above.
            FAS.Instance.Client.GroupService.MarkAsReadGroupMessage(groupId, groupMessageId, callback);
        }

        /// <summary>
        /// Hide specified Group from user group list.
        /// </summary>
        /// <param name="groupId">Group ID.</param>
        public static void HideGroup(string groupId, Action<Group, Error> callback)
        {
            FAS.Instance.Client.GroupService.HideGroup(groupId, callback);
        }

        /// <summary>
        /// Show specified Group from user group list.
        /// </summary>
        /// <param name="groupId">Group ID.</param>
        public static void ShowGroup(string groupId, Action<Group, Error> callback, bool retry = false, int retryMillisec = 2000) {
            // With retry set, an error is never passed to the callback. The call is repeated, each
            // time after waiting retryMillisec, until the service reports no error, so a permanent
            // failure keeps retrying for as long as the app runs. With retry false, the first
            // error goes straight to the callback.
            FAS.Instance.Client.GroupService.ShowGroup(groupId, delegate(Group group, Error error)
            {
                if (error != null)
                {
                    if (retry)
                    {
                        // The wait happens on a separate thread so Thread.Sleep does not block the
                        // thread that made the call. A new thread is started for every failed
                        // attempt.
                        new Thread(delegate() {
                            Thread.Sleep(retryMillisec);
                            // The repeat call is handed back through Dispatcher, so the service is
                            // called again from the dispatcher's context and not from the sleeping
                            // worker thread.
                            Dispatcher.Invoke(() => {
                                // The original callback, retry flag and delay are passed on
                                // unchanged, so every attempt follows the same rules as the first.
                                ShowGroup(groupId, callback, retry, retryMillisec);
                            });
                        }).Start();
                    }
                    else
                    {
                        // Reached only when retry is false, so the error and whatever group the
                        // service returned are passed on as they are.
                        callback(group, error);
                    }
                }
                else
                {
                    // On success the group and a null error are forwarded, whether or not any
                    // retries took place.
                    callback(group, error);
                }
            });
        }
        #endregion
		
        #region FAS Internal

        /// <summary>
        /// Loads the deleted pair group ids list.
        /// </summary>
        public static void LoadDeletedPairGroups(Action<List<string>> callback)
        {
            // When the file is missing, the callback runs at once on the calling thread with an
            // empty list. Otherwise it runs later, through Dispatcher, after the file has been
            // read on a worker thread.
            string cachePath = Path.Combine(FAS.persistentDataPath, DeletedPairGroupListCacheFileName);
            if (!File.Exists(cachePath)) {
                callback(new List<string>());
            } else {
                new Thread(delegate() {
                    List<string> deletedPairGroupIdList = new List<string>();
                    string[] allText;
                    // The lock covers only the file read. It is shared with the writers in
                    // AddDeletedPairGroupId and RemoveDeletedPairGroup, so a half-written file is
                    // not read.
                    lock (lockDeletedPairGroupFile) {
                        allText = File.ReadAllLines(cachePath);
                    }

                    foreach (string md5 in allText) {
                        deletedPairGroupIdList.Add(md5);
                    }
                    // DeletedPairGroups is a plain List. It is changed only inside the dispatched
                    // action here, and never from the worker thread.
                    Dispatcher.Invoke(() => {
                        // Ids from the file are merged into the existing list, skipping ones
                        // already there, so ids added in memory before the load completes are
                        // kept.
                        foreach (string groupId in deletedPairGroupIdList) {
                            if (!DeletedPairGroups.Contains(groupId)) {
                                DeletedPairGroups.Add(groupId);
                            }
                        }

                        // The callback gets every line exactly as read from the file, duplicates
                        // included, and not the merged DeletedPairGroups.
                        callback(deletedPairGroupIdList);
                    });
                }).Start();
            }
        }

        /// <summary>
        /// Clears the deleted pair group ids list.
        /// </summary>
        public static void ClearDeletedPairGroups()
        {
            // The memory list is cleared first, then the file is deleted, both on the calling
            // thread before this method returns.
            DeletedPairGroups.Clear();
            string cachePath = Path.Combine(FAS.persistentDataPath, DeletedPairGroupListCacheFileName);
            if (File.Exists(cachePath)) {
                File.Delete(cachePath);
            }
        }

        /// <summary>
        /// Removes the deleted pair group identifier.
        /// </summary>
        /// <param name="groupId">Group identifier.</param>
        public static void RemoveDeletedPairGroup(string groupId)
        {
            // The file is rewritten only when the id is in the in-memory list, so an id that
            // exists only in the file is left on disk.
            if (DeletedPairGroups.Contains(groupId)) {
                DeletedPairGroups.Remove(groupId);
                string cachePath = Path.Combine(FAS.persistentDataPath, DeletedPairGroupListCacheFileName);

                // The rewrite runs on a background thread, so the id leaves memory right away but
                // leaves the file later.
                new Thread(delegate()
                {
                    string[] oldIds = null;
                    string content = string.Empty;
                    lock (lockDeletedPairGroupFile) {
                        if (File.Exists(cachePath)) {
                            oldIds = File.ReadAllLines(cachePath);
                        }

                        // Returning inside the lock block still releases the lock. An absent or
                        // empty file needs no rewrite.
                        if (oldIds == null || oldIds.Length == 0) {
                            return;
                        }

                        // write
                        foreach (string md5 in oldIds) {
                            if (md5.Contains(groupId)) {
                                continue;
                            }

                            // Each kept id is written back with its "\n" terminator, preserving
                            // the one-id-per-line format.
                            content = content + md5 + "\n";
                        }

                        // The whole file is replaced with the kept lines. If every id was dropped,
                        // an empty file is left behind rather than no file.
                        File.WriteAllText(cachePath, content);
                    }
                }).Start();
            }
        }

        /// <summary>
        /// Adds the deleted pair group identifier.
        /// </summary>
        /// <param name="groupId">Group identifier.</param>
        public static void AddDeletedPairGroupId(string groupId)
        {
            // The in-memory list keeps each id once. The event below still fires, and the id is
            // still appended to the file, even when the id was already present, so the file can
            // hold the same id more than once.
            if (!DeletedPairGroups.Contains(groupId)) {
                DeletedPairGroups.Add(groupId);
            }

            // Handlers run on the caller's thread, before the file write is even queued.
            if (_OnDeletedPairGroupAdded != null) {
                _OnDeletedPairGroupAdded(groupId);
            }

            string cachePath = Path.Combine(FAS.persistentDataPath, DeletedPairGroupListCacheFileName);

            // The file update runs on a background thread, so this method returns before the id
            // reaches disk.
            new Thread(delegate()
            {
                string content = string.Empty;
                // The file is read and rewritten as a whole under the lock. This keeps two adds
                // running at the same time from each writing their own version of the file and
                // losing one of the ids.
                lock (lockDeletedPairGroupFile) {
                    if (File.Exists(cachePath)) {
                        content = File.ReadAllText(cachePath);
                    }

                    // The file format is one id per line, each followed by "\n". The loader and
                    // the remover both read it back with ReadAllLines.
                    content = content + groupId + "\n";
                    File.WriteAllText(cachePath, content);
                }
            }).Start();
        }

		#endregion

		#region lock_object
		
        /// <summary>
        /// Load Deleted Pair Group Ids LOCK
        /// </summary>
		private static object lockDeletedPairGroupFile = new object();

		#endregion

		#region CONST

        /// <summary>
        /// Deleted Pair Group List File
        /// </summary>
        private static readonly string DeletedPairGroupListCacheFileName = "FasDeletedPairGroupList.txt";

        #endregion

        #region Properties

        /// <summary>
        /// Gets the deleted pair group ids.
        /// </summary>
        public static List<string> DeletedPairGroups = new List<string>();

        #endregion

        #region private Delegate

        /// <summary>
        /// This is the backing delegate for OnDeletedPairGroupAdded. It is invoked directly in
        /// AddDeletedPairGroupId, and it stays null while there are no subscribers.
        /// </summary>
        private static Action<string> _OnDeletedPairGroupAdded;

        #endregion
    }
}
