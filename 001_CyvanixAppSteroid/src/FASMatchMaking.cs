/*
 * Keeps the public matchmaking API compiling while every operation is disabled. Each method is
 * marked Obsolete and first writes an error to the Unity console. No method that takes a callback
 * ever calls it, so a caller waiting on one gets neither a result nor an Error. The two getters
 * return values after logging instead. The enums, default player counts and static match fields
 * stay so that code referring to them still builds.
 */
#pragma warning disable 0618
using System;
using System.Collections.Generic;
using Cyvanix.AppSteroid.Models;
using UnityEngine;

namespace Cyvanix.AppSteroid
{
	public class FASMatchMaking
	{
		/// <summary>
		/// The explicit values fix each option's integer so that it does not depend on declaration
		/// order.
		/// </summary>
		public enum IncomingMatchMakingInvitationBehavior
		{
			Ask = 0,
			AutoAccept = 1,
			DoNothing = 2
		};

		/// <summary>
		/// Everyone is 0, so a default-initialized Recipient means Everyone.
		/// </summary>
		public enum Recipient
		{
			Everyone = 0,
			FriendOnly = 1
		};

		/// <summary>
		/// Both defaults are 2, but nothing in this class reads them.
		/// </summary>
		public static readonly uint DefaultMinNumberOfPlayers = 2;
		public static readonly uint DefaultMaxNumberOfPlayers = 2;

		/// <summary>
		/// Nothing in this class assigns this field or latestGameContext, so each keeps its null
		/// default unless other code writes it.
		/// </summary>
		public static Match currentMatch = null;
		public static GameContext latestGameContext = null;

		/// <summary>
		/// Always returns DoNothing, because the setter below stores nothing it could read back.
		/// </summary>
		[Obsolete ("Matchmaking feature was deleted")]
		public static IncomingMatchMakingInvitationBehavior GetIncomingMatchMakingInvitationBehavior ()
		{
			Debug.LogError ("Matchmaking feature was deleted");
			return IncomingMatchMakingInvitationBehavior.DoNothing;
		}

		/// <summary>
		/// The argument is discarded, so a later get still returns DoNothing.
		/// </summary>
		[Obsolete ("Matchmaking feature was deleted")]
		public static void SetIncomingMatchMakingInvitationBehavior (IncomingMatchMakingInvitationBehavior incomingMatchMakingInvitationBehavior)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		/// <summary>
		/// The scene name is not stored, so the getter below returns string.Empty whatever was
		/// passed here.
		/// </summary>
		[Obsolete ("Matchmaking feature was deleted")]
		public static void SetReturnSceneNameAfterIncomingMatchMakingAccepted (string sceneName)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static string GetReturnSceneNameAfterIncomingMatchMakingAccepted ()
		{
			Debug.LogError ("Matchmaking feature was deleted");
			return string.Empty;
		}

		/// <summary>
		/// All ten CreateMatchMakingRequest overloads, from this one to the seven-parameter form,
		/// only log. They ignore every argument and never invoke the callback.
		/// </summary>
		[Obsolete ("Matchmaking feature was deleted")]
		public static void CreateMatchMakingRequest (Action<MatchMakingRequest, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void CreateMatchMakingRequest (uint? minNumberOfPlaysers, Action<MatchMakingRequest, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void CreateMatchMakingRequest (string[] inviteUsers, Action<MatchMakingRequest, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void CreateMatchMakingRequest (string invitationMessage, Action<MatchMakingRequest, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void CreateMatchMakingRequest (string invitationMessage, string segment, Action<MatchMakingRequest, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void CreateMatchMakingRequest (string[] inviteUsers, string invitationMessage, Action<MatchMakingRequest, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void CreateMatchMakingRequest (string[] inviteUsers, string invitationMessage, string segment, Action<MatchMakingRequest, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void CreateMatchMakingRequest (uint? minNumberOfPlaysers, string[] inviteUsers, string invitationMessage, string segment, Action<MatchMakingRequest, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void CreateMatchMakingRequest (uint? minNumberOfPlaysers, uint? maxNumberOfPlaysers, string[] inviteUsers, string invitationMessage, string segment, Action<MatchMakingRequest, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void CreateMatchMakingRequest (uint? minNumberOfPlaysers, uint? maxNumberOfPlaysers, string[] inviteUsers, string invitationMessage, string segment, Recipient recipent, Action<MatchMakingRequest, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		/// <summary>
		/// The request and invitation methods from here through CancelMatchMakingInvitation ignore
		/// requestId and never call back, so no Error reaches the caller either.
		/// </summary>
		[Obsolete ("Matchmaking feature was deleted")]
		public static void CancelMatchMakingRequest (string requestId, Action<Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void GetMatchMakingRequest (Action<MatchMakingRequest, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void AcceptMatchMakingInvitation (string requestId, Action<MatchMakingRequest, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void DeclineMatchMakingInvitation (string requestId, Action<Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void CancelMatchMakingInvitation (string requestId, Action<Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		/// <summary>
		/// GetMatch and both GetMatchList overloads deliver no Match or list. The page argument is
		/// ignored, and currentMatch is not touched.
		/// </summary>
		[Obsolete ("Matchmaking feature was deleted")]
		public static void GetMatch (string matchId, Action<Match, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void GetMatchList (Action<IList<Match>, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void GetMatchList (uint page, Action<IList<Match>, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		/// <summary>
		/// No MatchMakingRequest is produced for the matchId, and the callback is not invoked.
		/// </summary>
		[Obsolete ("Matchmaking feature was deleted")]
		public static void JoinMatch (string matchId, Action<MatchMakingRequest, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void GetGameContext (string matchId, Action<GameContext, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		/// <summary>
		/// All four UpdateGameContext overloads ignore matchId, json, nextPlayerId and updatedCount
		/// alike, and latestGameContext is not updated.
		/// </summary>
		[Obsolete ("Matchmaking feature was deleted")]
		public static void UpdateGameContext (string matchId, string json, uint updatedCount, Action<GameContext, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void UpdateGameContext (string matchId, string json, string nextPlayerId, Action<GameContext, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void UpdateGameContext (string matchId, string json, Action<GameContext, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void UpdateGameContext (string matchId, string json, string nextPlayerId, uint? updatedCount, Action<GameContext, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		/// <summary>
		/// Neither DisposeMatch nor ForceCompleteMatch changes any state or reports back.
		/// </summary>
		[Obsolete ("Matchmaking feature was deleted")]
		public static void DisposeMatch (string matchId, Action<Match, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static void ForceCompleteMatch (string matchId, Action<Match, Error> callback)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		/// <summary>
		/// The timeout is not passed to the matchmaking service that GetMatchMakingTimeOutSeconds
		/// reads, so calling this does not change what that getter returns.
		/// </summary>
		[Obsolete ("Matchmaking feature was deleted")]
		public static void SetMatchMakingTimeOutSeconds (float timeoutSeconds)
		{
			Debug.LogError ("Matchmaking feature was deleted");
		}

		[Obsolete ("Matchmaking feature was deleted")]
		public static float GetMatchMakingTimeOutSeconds ()
		{
			Debug.LogError ("Matchmaking feature was deleted");
			// Unlike the other stubs, this one still queries the matchmaking service after
			// logging, so its result depends on that service's state.
			return Services.MatchMakingService.GetTimeoutSeconds ();
		}
	}
}
