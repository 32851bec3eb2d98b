/*
 * Drives the friends panel: each enable shows the friend count from the game server and re-centres
 * the panel, and while the search field is being edited the panel is raised 750 units. The invite
 * button sends an invite request through the server. If friends were invited, the reward is first
 * earned on the server through a stats query. Only after that succeeds is the same amount credited
 * to the local save and announced.
 */
using UnityEngine;

// Handle the friend panel
public class MjFriend : MonoBehaviour
{
	// Private
	static MjFriend instance;
	
	// Public
	public Texture defaultPortrait;
	public UILabel myFriends;			// Friend count
	public GameObject m_InviteButton;	// Invite button
	public UIInput m_SearchInput;

	/// <summary>
	/// With no live panel the portrait is loaded from Resources on every call; once a panel exists
	/// the texture is cached in its field, and one assigned in the inspector is kept.
	/// </summary>
	public static Texture DefaultPortrait
	{
		get {
			if (instance == null)
			{
				return Resources.Load("SVN_Art_PNG/Alto_Head") as Texture;
			}
			
			if (instance.defaultPortrait == null)
			{
				instance.defaultPortrait = Resources.Load("SVN_Art_PNG/Alto_Head") as Texture;
			}
			
			return instance.defaultPortrait;
		}
	}
	
	// Initialize and setup
	void Awake ()
	{
		instance = this;
		defaultPortrait = DefaultPortrait;
		UIEventListener.Get(m_InviteButton).onClick = OnInviteClick;
	}	
	
	private void Update()
	{
		if (!m_SearchInput.isSelected)
		{
			transform.localPosition = Vector3.zero;
			return;
		}
		
		// While the search field is selected, the keyboard check below has the last word: raised
		// 750 units while the on-screen keyboard is visible, back at zero otherwise.
		if (m_SearchInput.isSelected)
		{
			transform.localPosition = new Vector3(0, 750, 0);
		}
		else
		{
			transform.localPosition = Vector3.zero;
		}
		
		if (TouchScreenKeyboard.visible)
		{
			transform.localPosition = new Vector3(0, 750, 0);
		}
		else
		{
			transform.localPosition = Vector3.zero;
		}
	}
	
	void OnEnable()
	{
		// Update friend count
		myFriends.text = ElbeTix.GameServer.FriendList.Length.ToString();
		transform.localPosition = Vector3.zero;
	}
	
	void OnInviteClick(GameObject m_Go)
	{
		frdInvitedCoin = 0;
		ElbeTix.GameServer.inviteFB(TextLocalization.Language.text("inviteTitle"), reqCompleted);
	}
	
	void reqCompleted(string error, string[] friends)
	{
		if (error != null)
		{
			return;
		}
		
		if (friends != null && friends.Length > 0)
		{
			Loading.WaitShow();
			
			// Three invited friends give 3000 coins; the field keeps the amount so CoinAdded
			// credits exactly what the server was asked to earn.
			frdInvitedCoin = friends.Length * 1000;
			
			ElbeTix.GameServer.statsQuery(new ElbeTix.StatsQuery(ElbeTix.StatsAction.earn, "coin", frdInvitedCoin), CoinAdded);
		}
	}
	
	private int frdInvitedCoin = 0;
	
	private void CoinAdded(string error, string message)
	{
		Loading.Hide();
		
		if (error != null)
		{
			return;
		}
		  
		PXSave.earnCurrency(InGameCurrency.coin, frdInvitedCoin);
		TextEffect.Notice(TextLocalization.Language.text("getCoin") + ACValue.instance.SetString(frdInvitedCoin));
	}
}
