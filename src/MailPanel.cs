/*
 * Shows one mail and handles deleting it and collecting its attachment. setup reads a mail by
 * array index, sends a read update if needed, and shows either a link button or an attachment
 * block with its collect state. collectReward sends the collect request, and OnRewardCollected
 * applies the reward locally; items 8 and 9 chain further item queries whose callbacks finish the
 * work. The mailID, reward and collecting fields carry the shown mail's state across these
 * asynchronous callbacks, so setup must run before collect or delete.
 */
using System;
using System.Text;
using UnityEngine;
using DarkTonic.MasterAudio;
using ElbeTix;
using GameSecurity;
using TextLocalization;

public class MailPanel : MonoBehaviour {
	public MailController mailController;
	public UILabel mailbodyLabel;
	public GameObject attachment;
	public UILabel attachmentLabel;
	public UIButton collectButton;
	public UILabel collectLabel;
	public GameObject delButton;
	public ButtonURL urlButton;
	public GameObject mailBoxPanel;
	public UISprite[] Icons;

	int mailID;
	/// <summary>
	/// Filled only when the shown mail has an attachment, and read back by the collect callbacks.
	/// </summary>
	ClientReward reward;
	/// <summary>
	/// Blocks repeated collect requests while one is pending; only setup clears it.
	/// </summary>
	bool collecting;

	/// <summary>
	/// Random item key chosen in CheckItem08Server and matched again in CheckGetItwm08Server once
	/// the server answers.
	/// </summary>
	string ItemName;

	void Start () {
		turnBlank();
	}

	/// <summary>
	/// Falls back to the first mail when any exist. Otherwise it empties the body and hides the
	/// attachment, link and delete controls.
	/// </summary>
	private void turnBlank () {
		if (GameServer.Mail.Length > 0) {
			setup(0);
		} else {
			attachment.SetActive(false);
			urlButton.gameObject.SetActive(false);
			mailbodyLabel.text = " ";
			delButton.SetActive(false);
		}
	}

	public void setup (int mid) {
		// mid is the array index, while mailID keeps the server id used by every later update
		// call.
		mailID = GameServer.Mail[mid].mid;
		// The read update's reply goes to an empty callback, so its result is not checked.
		if (!GameServer.Mail[mid].isRead)
			GameServer.updateMail(mailID, MailAction.SetRead, new ZallaDexProfileCallback(OnMailUpdated));
		collecting = false;

		StringBuilder sb = new StringBuilder();
		// Only the sender text before the first '|' is shown. The date needs at least 10
		// characters, since its first 10 are taken.
		sb.Append(Language.text("sender")).Append(": ").Append(GameServer.Mail[mid].sender.Split('|')[0]).Append('\n');
		sb.Append(Language.text("subject")).Append(": ").Append(GameServer.Mail[mid].subject).Append('\n');
		sb.Append(Language.text("date")).Append(": ").Append(GameServer.Mail[mid].date.Substring(0, 10)).Append('\n').Append('\n');
		sb.Append(GameServer.Mail[mid].message);
		mailbodyLabel.text = sb.ToString();

		// A negative reward type means no attachment. Such mails can be deleted, and they show the
		// link button when a non-empty URL is set.
		if(GameServer.Mail[mid].reward.rewardType < 0) {
			attachment.SetActive(false);
			if(GameServer.Mail[mid].url != null && GameServer.Mail[mid].url.Length > 0) {
				urlButton.gameObject.SetActive(true);
				urlButton.URL = GameServer.Mail[mid].url;
			}else {
				urlButton.gameObject.SetActive(false);
			}

			delButton.SetActive(true);
		} else {
			urlButton.gameObject.SetActive(false);
			reward.type = (RewardType)GameServer.Mail[mid].reward.rewardType;
			reward.rewardEnum = GameServer.Mail[mid].reward.rewardEnum;
			reward.rewardString = GameServer.Mail[mid].reward.item;
			reward.amount = GameServer.Mail[mid].reward.amount;
			SetIcon(reward.type, reward.rewardString, reward.rewardEnum);
			sb = new StringBuilder();
			sb.Append(Language.text("attach")).Append(":\n");
			if(reward.type == RewardType.item || reward.type == RewardType.pet) {
				sb.Append(Language.text(reward.rewardString));
				if(reward.amount > 1)
					sb.Append(" x").Append(reward.amount);
			}else if(reward.type == RewardType.currency) {
				// Currency enum 0 is formatted through ACValue. Other currencies use group
				// separators, so 1234567 becomes 1,234,567 under an English culture.
				sb.Append(Language.text(((InGameCurrency)reward.rewardEnum).ToString())).Append(" x").Append(reward.rewardEnum == 0?ACValue.instance.SetString(reward.amount):reward.amount.ToString("N0"));
			}
			attachmentLabel.text = sb.ToString();

			// An uncollected attachment hides delete and enables collect, so a mail with a reward
			// cannot be deleted until it is collected.
			if(!GameServer.Mail[mid].isCollected) {
				delButton.SetActive(false);
				collectButton.SetState(UIButtonColor.State.Normal, true);
				collectLabel.text = Language.text("collect");
				collectButton.collider.enabled = true;
			}else {
				delButton.SetActive(true);
				collectButton.SetState(UIButtonColor.State.Disabled, true);
				collectLabel.text = Language.text("collected");
				collectButton.collider.enabled = false;
			}

			attachment.SetActive(true);
		}
	}

	public void deleteMail () {
		ConfirmationWindow.Create(Language.text("confirmDel"), new GenericCallback<bool>(OnConfirmDelete));

	}

	private void OnConfirmDelete (bool result) {
		if (result) {
			// The panel and list are reset right after the delete is sent, without waiting for the
			// server reply.
			GameServer.updateMail(mailID, MailAction.Delete, new ZallaDexProfileCallback(OnMailUpdated));
			turnBlank();
			mailController.OnEnable();
		}
	}

	private void OnMailUpdated (string error, string message) {
	}

	public void collectReward () {
		if(collecting)
			return;
		collecting = true;
		// The overlay shown here is hidden by whichever branch finishes the reward. Currency, pets
		// and the listed items 10 to 161 hide it directly; items 8 and 9 hide it in their
		// follow-up callbacks.
		Loading.WaitShow();
		GameServer.updateMail(mailID, MailAction.CollectAttachment, new ZallaDexProfileCallback(OnRewardCollected));
	}

	private void OnRewardCollected (string error, string message) {
		if(error == null) {
			collectButton.SetState(UIButtonColor.State.Disabled, true);
			collectLabel.text = Language.text("collected");
			collectButton.collider.enabled = false;
			if(reward.type == RewardType.currency) {
				reward.collect();
				Loading.Hide();
			}
			if(reward.type == RewardType.pet) {
				Loading.Hide();
			}
			if(reward.type == RewardType.item) {
				int val = int.Parse(reward.rewardString);
				switch (val) {
				case 8:
					// Items 8 and 9 are first reported to the server as used. Their client effect
					// is applied only in the matching callback.
					GameServer.itemQuery(new ItemQuery(ItemAction.use, reward.rewardString, (int)reward.amount), new ZallaDexProfileCallback(CheckItem08Server));
					break;

				case 9:
					GameServer.itemQuery(new ItemQuery(ItemAction.use, reward.rewardString, (int)reward.amount), new ZallaDexProfileCallback(CheckItem09Server));
					break;
				case 10:
					Loading.Hide();
					PxTapGameControl.instance.ShowPetUP((int)reward.amount);
					break;

				case 11:
					Loading.Hide();
					PxTapGameControl.instance.m_ItemPetUPWeapon += (int)reward.amount;
					PxTapGameControl.instance.m_Clontrol.m_PetWeaponBtn.SetActive(false);
					PxTapGameControl.instance.m_Clontrol.m_PetWeaponBtn.SetActive(true);
					break; 
				
				case 101:
					Loading.Hide();
					PxTapGameControl.instance.m_ItemCashItem01 += (int)reward.amount;
					break; 

				case 111:
					Loading.Hide();
					PxTapGameControl.instance.m_ItemCashItem02 += (int)reward.amount;
					break;

				case 121:
					Loading.Hide();
					PxTapGameControl.instance.m_ItemCashItem03 += (int)reward.amount;
					break;

				case 131:
					Loading.Hide();
					PxTapGameControl.instance.m_ItemCashItem04 += (int)reward.amount;
					break;

				case 141:
					Loading.Hide();
					PxTapGameControl.instance.m_ItemCashItem05 += (int)reward.amount;
					break;

				case 151:
					Loading.Hide();
					PxTapGameControl.instance.m_ItemCashItem06 += (int)reward.amount;
					break;

				case 161:
					Loading.Hide();
					PxTapGameControl.instance.m_ItemCashItem07 += (int)reward.amount;
					break;


				default:
					break;
				}
				// Item 8 skips this notice because CheckItem08Server announces the random item it
				// grants instead.
				if(val != 8) {
					TextEffect.Notice(Language.text("earn") + " [0080DD]"+ Language.text(reward.rewardString) +"[-]");
				}
			}
			MasterAudio.PlaySoundAndForget("Get");
			// On success the list is rebuilt, the game UI is refreshed, progress is saved and
			// delete becomes available.
			mailController.OnEnable();
			PxTapGameControl.instance.UIUpdateNOW();
			PXSave.save(true);
			delButton.SetActive(true);            
		} else {
			Loading.Hide();
			TextEffect.Notice(Language.text("confirmResumeGame"));
		}
	}

	private void CheckItem09Server(string err, string message){
		Loading.Hide();
		if(err != null) {
			TextEffect.Notice(Language.text("confirmResumeGame"));
		}else {
			DateTime st = GameServer.ServerTime;
			// The flag lasts 24 hours from server time: collected at 10:00 server time, it ends at
			// 10:00 the next day.
			PxTapGameControl.instance.m_DoubleRewardsOverTime = st.AddHours(24);
			PxTapGameControl.instance.m_DoubleRewards = true;
			PXSave.save(true);
		}
	}

	private void CheckItem08Server(string err, string message){
		if(err != null) {
			Loading.Hide();
			TextEffect.Notice(Language.text("confirmResumeGame"));
		}else {
			// Range with int bounds excludes the upper bound, so the key is "1", then a digit from
			// 0 to 6, then "1s". For example, 3 gives "131s", and the notice uses the key without
			// the "s", here "131".
			ItemName = "1" +  UnityEngine.Random.Range(0,7) + "1s";
			TextEffect.Notice(Language.text("earn") + " [0080DD]"+ Language.text(ItemName.Replace("s",string.Empty)) +"[-]");
			// One unit of the chosen item is bought on the server; the local counter rises only in
			// CheckGetItwm08Server.
			GameServer.itemQuery(new ItemQuery(ItemAction.buy, ItemName, 1), new ZallaDexProfileCallback(CheckGetItwm08Server));
			PXSave.save(true);
		}
	}

	private void CheckGetItwm08Server(string err, string message){
		Loading.Hide();
		if(err != null) {
			TextEffect.Notice(Language.text("confirmResumeGame"));

		}else {
			// Each key from CheckItem08Server maps to one of the seven cash item counters that
			// items 101 to 161 also add to.
			switch (ItemName) {
				case "101s":
					PxTapGameControl.instance.m_ItemCashItem01 += 1;
					break; 
				
				case "111s":
					PxTapGameControl.instance.m_ItemCashItem02 += 1;
					break;
				
				case "121s":
					PxTapGameControl.instance.m_ItemCashItem03 += 1;
					break;
				
				case "131s":
					PxTapGameControl.instance.m_ItemCashItem04 += 1;
					break;

				case "141s":
					PxTapGameControl.instance.m_ItemCashItem05 += 1;
					break;

				case "151s":
					PxTapGameControl.instance.m_ItemCashItem06 += 1;
					break;

				case "161s":
					PxTapGameControl.instance.m_ItemCashItem07 += 1;
					break;

				default:
					break;
			}

			PXSave.save(true);
		}
	}

	private void SetIcon(RewardType _ItemType,string _ItemName, int _ItemNumber){
		// All icons are hidden first, so one icon stays visible, or none for unmatched values.
		// Icons needs at least 15 entries for the highest match.
		for (int i = 0; i < Icons.Length; i++) {
			Icons[i].SetActive(false);
		}

		if (_ItemType == RewardType.currency) {
			if (_ItemNumber == 0) {
				Icons[0].SetActive(true);
			}else if (_ItemNumber == 2){
				Icons[1].SetActive(true);
			}else if (_ItemNumber == 6){
				Icons[2].SetActive(true);
			}else if (_ItemNumber == 7){
				Icons[3].SetActive(true);
			}
		}else {
			// Every non-currency reward, pets included, goes through int.Parse here, so its reward
			// string must be numeric.
			if (int.Parse(_ItemName)== 8) {
				Icons[4].SetActive(true);
			}else if (int.Parse(_ItemName)== 9) {
				Icons[5].SetActive(true);
			}else if (int.Parse(_ItemName)== 10) {
				Icons[6].SetActive(true);
			}else if (int.Parse(_ItemName)== 11) {
				Icons[7].SetActive(true);
			}else if (int.Parse(_ItemName)== 101) {
				Icons[8].SetActive(true);
			}else if (int.Parse(_ItemName)== 111) {
				Icons[9].SetActive(true);
			}else if (int.Parse(_ItemName)== 121) {
				Icons[10].SetActive(true);
			}else if (int.Parse(_ItemName)== 131) {
				Icons[11].SetActive(true);
			}else if (int.Parse(_ItemName)== 141) {
				Icons[12].SetActive(true);
			}else if (int.Parse(_ItemName)== 151) {
				Icons[13].SetActive(true);
			}else if (int.Parse(_ItemName)== 161) {
				Icons[14].SetActive(true);
			}
		}
	}
}
