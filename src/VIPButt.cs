/*
 * Shows the first VIP trophy's reward amount and state, and lets the player collect it through the
 * game server. Start and Refresh apply the same three states: collected, achieved but uncollected,
 * or not yet achieved. Collect sends the trophy name to the server under a loading overlay;
 * OnCollect grants the reward locally, marks the trophy collected and refreshes the view.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class VIPButt : MonoBehaviour {
	public UILabel Value;
	public UILabel Progress;
	public GameObject Btn;
	public UILabel ButtonTxt;


	// Use this for initialization
	void Start () {

		Value.text = NewAtvice.VIPTrophy[0].reward.amount.ToString();
		
		// Collected: the label shows the localized collected text, and the button is greyed with
		// its collider off so it cannot be tapped again.
		if(NewAtvice.VIPTrophy[0].collected)
		{
		Progress.text = TextLocalization.Language.text("collected");
		Btn.GetComponent<UISprite>().color = Color.gray;
        ButtonTxt.color = Color.gray;
		Btn.GetComponent<BoxCollider>().enabled = false;
		}else if (NewAtvice.VIPTrophy[0].achieved)
		{
            // Achieved but not collected is the only state that leaves the button white and
            // clickable.
            Progress.text = NewAtvice.VIPTrophy[0].progress;
            Btn.GetComponent<UISprite>().color = Color.white;
            ButtonTxt.color = Color.white;
            Btn.GetComponent<BoxCollider>().enabled = true;
		}else
		{   

                Progress.text = NewAtvice.VIPTrophy[0].progress;
               Btn.GetComponent<UISprite>().color = Color.gray;
                ButtonTxt.color = Color.gray;
                Btn.GetComponent<BoxCollider>().enabled = false;
            
        }
	}
	
	void Refresh () {
		
		Value.text = NewAtvice.VIPTrophy[0].reward.amount.ToString();
		
		if(NewAtvice.VIPTrophy[0].collected)
		{	
		Progress.text = TextLocalization.Language.text("collected");
		Btn.GetComponent<UISprite>().color = Color.gray;
        ButtonTxt.color = Color.gray;
        Btn.GetComponent<BoxCollider>().enabled = false;
        }
		else if (NewAtvice.VIPTrophy[0].achieved)
		{
            Progress.text = NewAtvice.VIPTrophy[0].progress;
            Btn.GetComponent<UISprite>().color = Color.white;
            ButtonTxt.color = Color.white;
			Btn.GetComponent<BoxCollider>().enabled = true;
		}else
		{
            Progress.text = NewAtvice.VIPTrophy[0].progress;
            Btn.GetComponent<UISprite>().color = Color.gray;
            ButtonTxt.color = Color.gray;
            Btn.GetComponent<BoxCollider>().enabled = false;
        }
	}
	
	void OnDisable(){
		UITooltip.Hide();
	}

	void OnEnable()
	{
    // Trophy state is read again each time the panel is shown.
    Refresh();
	}
	public void Collect()
	{
		Loading.WaitShow();	
		// OnCollect runs when the server replies, and the loading overlay stays up until then.
		ElbeTix.GameServer.dailyQuery(NewAtvice.VIPTrophy[0].TrophyName,OnCollect);
	}
	
	void OnCollect(string error, string message)
	{
		Loading.Hide();

        if (error == null)
		{
			// On success the local vip achievement count drops by one and the trophy is marked
			// collected before the reward is granted, so the Refresh below shows the collected
			// state.
			ElbeTix.GameServer.Achieve["vip"].AsDouble--;
			NewAtvice.VIPTrophy[0].collected = true;
			
			ElbeTix.Reward rewards = NewAtvice.VIPTrophy[0].reward;

            MasterAudio.PlaySoundAndForget("Get", 1.0f, null, 0.0f, null);

			// rewardType 0 adds the rewardEnum currency to the save and names it in the notice;
			// other types only show the item's localized name here.
			if(rewards.rewardType == 0)
			{
				PXSave.earnCurrency((InGameCurrency)rewards.rewardEnum, rewards.amount);
				if(rewards.rewardEnum == 0)
				{
					TextEffect.Notice(TextLocalization.Language.text("earn") + " " +rewards.amount.ToString("N0")+ " " + TextLocalization.Language.text(CheckinTab.currencyString[rewards.rewardEnum]) );
				}else{
				TextEffect.Notice(TextLocalization.Language.text("earn") + " " + rewards.amount.ToString("N0")+ " " +  TextLocalization.Language.text(CheckinTab.currencyString[rewards.rewardEnum]) );
				}
			}else
			{
				TextEffect.Notice(TextLocalization.Language.text("earn") + " " + "[0000D4]" +TextLocalization.Language.text(rewards.item) );
				
			}
			Refresh();
		}
		// Runs on both success and failure.
		PXSave.save(true);
	}
}
