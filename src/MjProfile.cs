/*
 * Fills the profile panel from the server's player info each time it is enabled: it hides each
 * bind button whose account ID is already set, and shows the profile picture (also copied to the
 * HUD portrait), player ID, password and saved name. Both bind methods show a loading overlay,
 * call the server and hide the overlay on reply, disabling their button only when no error came
 * back.
 */
using UnityEngine;

// Handle the player profile panel
public class MjProfile : MonoBehaviour
{
	public static MjProfile instance;
	
	// Public
	public UILabel playerStats;
	public UITexture profilePic;
	public GameObject fbBindButton;
	public GameObject gBindButton;
	public UILabel m_UID;
	public UILabel m_PW;
	
	// Initialize and setup
	void Awake ()
	{
		instance = this;
	}
	
	void OnEnable()
	{	
		if (ElbeTix.GameServer.playerInfo.fbID.Length > 0)
		{
			fbBindButton.SetActive(false);
		}
		if (ElbeTix.GameServer.playerInfo.googleID.Length > 0)
		{
			gBindButton.SetActive(false);
		}
		
		Texture2D pic = ElbeTix.GameServer.ProfilePic;
		
		if (pic != null)
		{
			profilePic.mainTexture = pic;
			PXHUD.instance.fbpic.mainTexture = pic;
		}
			
		m_UID.text = ElbeTix.GameServer.playerInfo.id.ToString();
		m_PW.text = ElbeTix.GameServer.playerInfo.pass.ToString();
		playerStats.text = PXSave.instance.playerName;
	}
	
	public void bindFB()
	{
		Loading.WaitShow();
		
		ElbeTix.GameServer.bindFB(fbBound);
	}
	
	void fbBound(string error, string message)
	{
		Loading.Hide();
		
		if (error != null)
		{
			return;
		}
		
		fbBindButton.SetActive(false);
	}
	
	public void bindG()
	{
		Loading.WaitShow();
		
		ElbeTix.GameServer.bindG(GBound);
	}
	
	void GBound(string error, string message)
	{
		Loading.Hide();
		
		if (error != null)
		{
			return;
		}
		
		gBindButton.SetActive(false);
	}
}
