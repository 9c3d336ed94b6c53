/*
 * Handles the multiplayer server's answers and notifications and turns them into calls on appwarp,
 * MultiPlayerController and Contoller. A successful connect goes one of three ways, chosen by the
 * PlayNow and IsPrivateTable PlayerPrefs flags. PlayNow asks for matched rooms and then joins a
 * random one. IsPrivateTable creates a turn-based room and then joins it. With neither flag set,
 * the loading popup closes and the player waits for an invitation. A joined room is always
 * subscribed. appwarp.Instance holds the state shared between callbacks: the room list, the owner,
 * the room id for invites and the joined-user count. Chat text is parsed as JSON, and each key
 * present triggers its own action. Turn notifications go to TurnManager.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.listener;
using com.shephertz.app42.gaming.multiplayer.client.constants;

namespace AssemblyCSharp
{
	/// <summary>
	/// Answers the multiplayer server for appwarp: connection, rooms, the chat that carries the
	/// countdown, columns, spin and amounts, and the turns.
	/// </summary>
	public class Listener : ConnectionRequestListener, ChatRequestListener, LobbyRequestListener, NotifyListener, RoomRequestListener, UpdateRequestListener, ZoneRequestListener
	{
		/// <summary>
		/// A failed connect ends with the log alone. PlayNow is checked first, so it wins when both
		/// flags are 1.
		/// </summary>
		public void onConnectDone (ConnectEvent eventObj)
		{
			Debug.Log ("connect " + eventObj.Result);
			if (eventObj.Result != ResultCode.Success)
				return;
			if (PlayerPrefs.GetInt ("PlayNow") == 1) {
				appwarp.Instance.GetRoomWthProperty ();
			} else if (PlayerPrefs.GetInt ("IsPrivateTable") == 1) {
				appwarp.Instance.CreateTurnBasedRoom ();
			} else {
				// Join Game: the player joins through an invitation.
				MultiPlayerController.Instance.popUpLoading.SetActive (false);
			}
		}

		public void onGetMatchedRoomsDone (MatchedRoomsEvent eventObj)
		{
			// The room list is replaced, not added to, before a random room is joined.
			appwarp.Instance.roomList.Clear ();
			appwarp.Instance.roomList.AddRange (eventObj.RoomIds);
			appwarp.Instance.JoinRandomRoom ();
		}

		public void onCreateRoomDone (RoomEvent eventObj)
		{
			Debug.Log ("room created " + eventObj.Result);
			if (eventObj.Result != ResultCode.Success)
				return;
			appwarp.Instance.roomIdForInvite = eventObj.Data.Id;
			appwarp.Instance.roomOwner = eventObj.Data.Owner;
			appwarp.Instance.JoinRoom (eventObj.Data.Id);
		}

		public void onJoinRoomDone (RoomEvent eventObj)
		{
			Debug.Log ("room joined " + eventObj.Result);
			if (eventObj.Result != ResultCode.Success)
				return;
			appwarp.Instance.SubscribeRoom (eventObj.Data.Id);
			// Joined a room of someone else (JoinRandomRoom or an accepted invitation): seat the
			// players already there. Otherwise the player opened the room and sits alone.
			if (MultiPlayerController.Instance.isPreJoin) {
				appwarp.Instance.GetLiveRoomInfo (eventObj.Data.Id);
				MultiPlayerController.Instance.isPreJoin = false;
			} else {
				// This is the player's own room, so the player counts as its only user.
				appwarp.Instance.noOfJoinedUser = 1;
			}
		}

		public void onGetLiveRoomInfoDone (LiveRoomInfoEvent eventObj)
		{
			if (eventObj.Result != ResultCode.Success)
				return;
			appwarp.Instance.roomOwner = eventObj.Data.Owner;
			// The player is the last of the joined users.
			appwarp.Instance.noOfJoinedUser = eventObj.JoinedUsers.Length;
			MultiPlayerController.Instance.AssignPlayerInJoinMode (new List<string> (eventObj.JoinedUsers));
		}

		public void onUserJoinedRoom (string userName)
		{
			Debug.Log ("user joined " + userName);
			// The count rises before the seat is picked: with one user seated, the newcomer makes
			// two and takes seat 1. Only the owner's client starts the countdown.
			appwarp.Instance.noOfJoinedUser += 1;
			MultiPlayerController.Instance.AssignSingleAvtar (appwarp.Instance.noOfJoinedUser - 1, userName);
			if (appwarp.Instance.roomOwner.Equals (appwarp.Instance.username)) {
				appwarp.Instance.StartCountDownOnce ();
			}
		}

		public void onUserLeftRoom (string userName)
		{
			Debug.Log ("user left " + userName);
			appwarp.Instance.noOfJoinedUser -= 1;
		}

		public void onChatReceived (ChatEvent eventObj)
		{
			JSONNode data = JSON.Parse (eventObj.Message);
			bool fromOther = !eventObj.Sender.Equals (appwarp.Instance.username);

			string waitTimer = data ["WaitTimer"];
			if (waitTimer != null) {
				// A timer of 0 or less clears the label: "5" shows 5, while "0" shows nothing.
				appwarp.Instance.lableWaitIndicator.text = int.Parse (waitTimer) > 0 ? waitTimer : string.Empty;
			}
			// Each key is checked on its own, so one message may set several columns and start the
			// spin as well.
			string collum = data ["Collum_1"];
			if (collum != null) {
				Contoller.Instance.CustomLogicMultiplayer_1 (collum);
			}
			collum = data ["Collum_2"];
			if (collum != null) {
				Contoller.Instance.CustomLogicMultiplayer_2 (collum);
			}
			collum = data ["Collum_3"];
			if (collum != null) {
				Contoller.Instance.CustomLogicMultiplayer_3 (collum);
			}
			// StartSpin and the columns also act on the sender's own message; only the amount keys
			// are limited to other senders.
			if ((string)data ["StartSpin"] != null) {
				Contoller.Instance.SpinRile ();
			}
			if (fromOther && (string)data ["AmountUpdateRequest"] != null) {
				appwarp.Instance.UpdateAmount ();
			}
			string bronzeChips = data ["BronzeChips"];
			string betAmount = data ["BetAmount"];
			if (fromOther && bronzeChips != null && betAmount != null) {
				MultiPlayerController.Instance.UpdatePlayerAmount (eventObj.Sender, bronzeChips);
				Contoller.Instance.SetLblValueForMultiPlayer (float.Parse (betAmount));
			}
		}

		public void onGameStarted (string sender, string nextTurn)
		{
			// A game start carries no move data, so TurnManager gets an empty string in its place.
			MultiPlayerController.Instance.TurnManager (sender, nextTurn, "");
		}

		public void onMoveCompleted (MoveEvent moveEvent)
		{
			MultiPlayerController.Instance.TurnManager (moveEvent.Sender, moveEvent.NextTurn, moveEvent.MoveData);
		}

		public void onGameStopped (string sender)
		{
			Debug.Log ("game stopped by " + sender);
		}
	}
}
