/*
 * Keeps the scrolling room list in step with the server. Each enable requests rooms of types 11 to
 * 13, and the reply is written into a pool of MjRoomItem rows that is reused by index and grown
 * from the template. Rows past the new count are deactivated. The scroll position and clip offset
 * then go back to the values recorded in Awake.
 */
using UnityEngine;

// This stores MJ room list
public class MjRoomList : MBehaviour
{
	// Public
	public static MjRoomList instance;
	public MjRoomItem template;
	public MjShowPlayer showPlayer;
	public UIPanel panel;
	
	// Private
	private Vector3 startPos;
	private Vector2 startOffset;
	private MjRoomItem[] roomList = new MjRoomItem[0];
	
	// Functions
	void Awake()
	{
		instance = this;
		startPos = transform.localPosition;
		startOffset = panel.clipOffset;
	}
	
	public void OnEnable()
	{
		Debug.Log("是否打開就執行");
		
		Loading.Show();
		
		CustomizeMatch.Mode = 0;

		MibeRel.MultiplayerNetwork.instance.ListRoom("11,12,13", "3,5,8", "0,2", OnRoomRetreived);
	}
	// Insert room list into UI
	public void OnRoomRetreived(SimpleJSON.JSONClass json) {
		Loading.Hide();
		
		// An empty reply hides every row but keeps the array, so those rows are reused by the next
		// refresh.
		if (json["rooms"].Count == 0 && roomList.Length > 0)
		{
			GoUtil.SetActive(roomList, false);
			return;
		}
		
		MjRoomItem[] newRoomList = new MjRoomItem[json["rooms"].Count];
		
		// Create
		for (int i = 0; i < newRoomList.Length; i++)
		{
			if (i < roomList.Length)
			{
				newRoomList[i] = roomList[i];
			}
			else
			{
				newRoomList[i] = Instantiate(template) as MjRoomItem;
				newRoomList[i].transform.parent = template.transform.parent;
				newRoomList[i].transform.localScale = template.transform.localScale;
				// New rows stack 120 units down from the template: the third row (i = 2) sits 240
				// below it.
				newRoomList[i].transform.localPosition = template.transform.localPosition + Vector3.up * -120f * i;
			}
			
			newRoomList[i].Setup((SimpleJSON.JSONClass)(json["rooms"][i]));
		}
		
		// Inactivate remainder if it exists
		for (int i = newRoomList.Length; i < roomList.Length; i++)
		{
			roomList[i].SetActive(false);
		}
		
		roomList = newRoomList;
		
		if (transform != null)
		{
			transform.localPosition = startPos;
			panel.clipOffset = startOffset;
		}
	}
}
