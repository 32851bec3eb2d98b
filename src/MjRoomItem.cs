/*
 * One row of the room list. Setup writes a room's JSON into the labels and keeps the JSON for
 * later clicks. Press, drag and release events decide whether the row acts as a button: a press
 * greys the sprite, a drag cancels it, and a release without a drag joins the room. When the host
 * is not on the friend list, the release instead offers to send that host a friend request.
 * ShowPlayers hands the stored seat names to the list's shared player popup.
 */
using UnityEngine;
using MibeRel;
using System.Linq;

// This stores MJ room
public class MjRoomItem : MBehaviour
{
	// Public
	public UISprite dim;
	public UILabel availLable;
	public UILabel playerCountLabel;
	public UILabel roundLabel;
	public UILabel timeLabel;
	public UILabel plus;
	
	// Private
	private UISprite _mySprite;
	/// <summary>
	/// Lazily caches the sprite, original scale and colours on first use, so calls that arrive
	/// before Awake still find them.
	/// </summary>
	private UISprite mySprite
	{
		get
		{
			if (toGetSprite) { GetSprite(); }
			return _mySprite;
		}
	}
	
	private bool isDragged = false;

	private float origSize;
	private Color origColor;
	private Color greyColor;
	private bool toGetSprite = true;
	private SimpleJSON.JSONClass data;
	
	void Awake()
	{
		if (toGetSprite) { GetSprite(); }
	}

	// Setup this
	public void Setup(SimpleJSON.JSONClass json)
	{
		data = json;

		// Availability
		availLable.text = TextLocalization.Language.text((json["host"].AsInt == 1)? "public": "private");

		// Round count
		switch (json["roomType"].AsInt)
		{
		// Only room types 11, 12 and 13 set this label; any other value leaves its previous text.
		case 11:
			roundLabel.text = TextLocalization.Language.text("1game");		// 1 round per game
			break;
		case 12:
			roundLabel.text = TextLocalization.Language.text("2game");		// 2 round per game
			break;
		case 13:
			roundLabel.text = TextLocalization.Language.text("4game");		// 4 round per game
			break;
		}

		// Time Limit per turn
		timeLabel.text = TextLocalization.Language.text((string)json["timeLimit"] + "sec");

		// Seats are n1 to n4; a present n4 means the room is full, so the row is dimmed and its
		// collider turned off. Otherwise the first missing seat picks the label, e.g. n2 and n3
		// present with no n4 gives need1.
		bool isFull = json["n4"] != null;

		if (isFull) {
			// Room is full
			dim.enabled = true;
			collider.enabled = false;
			playerCountLabel.text = TextLocalization.Language.text("fullRoom");
		} else {
			dim.enabled = false;
			collider.enabled = true;
			if (json["n2"] == null) {
				playerCountLabel.text = TextLocalization.Language.text("need3");
			} else if (json["n3"] == null) {
				playerCountLabel.text = TextLocalization.Language.text("need2");
			} else {
				playerCountLabel.text = TextLocalization.Language.text("need1");
			}
		}

		// The plus marker follows bit 2 of mode: mode 3 shows it, mode 1 hides it.
		plus.enabled = (json["mode"].AsInt & 2) == 2;
		SetActive(true);
	}

	private void GetSprite()
	{
		// Cleared before the colour reads below, because mySprite would otherwise call back into
		// this method.
		toGetSprite = false;
		_mySprite = GetComponent<UISprite>();
		origSize = transform.localScale.x;
		origColor = mySprite.color;
		// Half brightness with full alpha: a white sprite greys to (0.5, 0.5, 0.5, 1).
		greyColor = new Color(origColor.r * 0.5f, origColor.g * 0.5f, origColor.b * 0.5f, 1f);
	}

	private void OnDrag(Vector2 delta)
	{
		if (!isDragged) {
			mySprite.color = origColor;
		}
		isDragged = true;
	}

	// Check for user input
	public void OnPress(bool pressed)
	{
		// Check for press
		if (pressed)
		{
			mySprite.color = greyColor;
			isDragged = false;
			return;
		}
		// Check for release without dragging
		else if (!isDragged)
		{
			mySprite.color = origColor;

			DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
			if (data["n4"] == null) {
				// Host 1 joins at once; any other host value is matched against friend IDs, and
				// only a friend's room is joined directly.
				var host = data["host"].AsInt;
				MjGameControl.host = host;
				MainHall.MjTitleUIPlus = plus.enabled;
				if (host == 1)
				{
					//host
					MjGameControl.PrepareMultiplayer(GameMode.CustomMatch);
					MjGameControl.instance.JoinGame(data);
				}
				else
				{
					if (ElbeTix.GameServer.FriendList.Any(friend => friend.id == host))
					{
						MjGameControl.PrepareMultiplayer(GameMode.CustomMatch);
						MjGameControl.instance.JoinGame(data);
					}
					else//send friend invite
					{
						ConfirmationWindow.Create(TextLocalization.Language.text("addHost"), OnAddHost);
					}
				}

			}

		}
	}

	void OnAddHost(bool confirm)
	{
		if (confirm) {
			Loading.Show();
			ElbeTix.GameServer.friendQuery(ElbeTix.FriendAction.add, (string)data["host"], OnInviteSent);
		}
	}

	void OnInviteSent(string error, string message) {
		Loading.Hide();
	}

	public void ShowPlayers() {
		string players = string.Empty;
		
		// Seats 2 to 4 are joined with " ; ", e.g. "A ; B", while n1 is passed separately as the
		// host.
		if (data["n2"] != null) {
			players = (string)data["n2"];
		}
		
		if (data["n3"] != null) {
			players += " ; " + (string)data["n3"];
		}
		
		if (data["n4"] != null) {
			players += " ; " + (string)data["n4"];
		}
		
		MjRoomList.instance.showPlayer.Setup((string)data["n1"], players);
	}
}
