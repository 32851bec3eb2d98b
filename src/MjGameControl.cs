using UnityEngine;
using MibeRel;
using SimpleJSON;

/// <summary>
/// The multiplayer game: joins a room of the room server, taking the next free seat.
/// </summary>
public class MjGameControl : MonoBehaviour {

	public static MjGameControl instance;

	/// <summary>
	/// The joined room's host: 1 for a public room, else the host player's id.
	/// </summary>
	public static int host;
	public static GameMode mode;

	void Awake() {
		instance = this;
	}

	public static void PrepareMultiplayer(GameMode i_Mode) {
		mode = i_Mode;
	}

	public void JoinGame(JSONClass i_Room) {
		Loading.Show();
		TcpFormPlain form = new TcpFormPlain();
		form.AddField("cmd", "joinRoom");
		form.AddField("roomID", (string)i_Room["roomID"]);
		form.AddField("nick", ElbeTix.GameServer.playerInfo.nick);
		MultiplayerNetwork.instance.Send(form, OnJoined);
	}

	void OnJoined(JSONClass i_Reply) {
		Loading.Hide();
		if (i_Reply["error"] != null) {
			TextEffect.Notice(TextLocalization.Language.text((string)i_Reply["error"]));
			return;
		}
		// The room list is read again, now with this seat taken.
		MjRoomList.instance.OnEnable();
	}
}
