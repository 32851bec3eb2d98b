using UnityEngine;

// This class stores players in the room
public class MjShowPlayer : MBehaviour
{
	// Public
	public UILabel host;
	public UILabel players;

	// Setup this
	public void Setup(string _host, string _players)
	{
		host.text = _host;
		players.text = _players;
		SetActive(true);
	}

}
