/*
 * Shows the guild chat channel in a text list and polls the server for new lines. OnEnable clears
 * the view and requests the history. On success, OnChatLoaded enables input and starts a loop in
 * which RefreshChat and OnChatUpdate call each other through a 3.6 delay, passing the newest
 * chatID seen. chatIDList holds every ID already shown, including the IDs of messages this client
 * sent, so polled replies never add a line twice. Submitted text appears locally at once and is
 * sent to the server in the background.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;

public class GuildChat : MonoBehaviour
{
	public UITextList textList;
	public UIInput myInput;
	
	bool activated;
	int lastID;
	/// <summary>
	/// chatIDs already shown in textList. OnChatUpdate checks it before adding a polled line.
	/// </summary>
	List<int> chatIDList;

	void Update ()
	{
		// The later assignments win: the box ends up lifted by 650 only while the input is
		// selected and the touch keyboard is visible, and it rests at zero otherwise.
		if (!myInput.isSelected)
		{
			transform.localPosition = Vector3.zero;
			return;
		}
		
		// position of input box change
		if (myInput.isSelected)
		{
			transform.localPosition = new Vector3(0, 650f, 0);
		}
		else
		{
			transform.localPosition = Vector3.zero;
		}
		
		if (TouchScreenKeyboard.visible)
		{
			transform.localPosition = new Vector3(0, 650f, 0);
		}
		else
		{
			transform.localPosition = Vector3.zero;
		}
	}
	
	void OnEnable()
	{
		transform.localPosition = Vector3.zero;
		
		// Input stays disabled until the history load succeeds. If the load fails, it stays
		// disabled and no polling starts.
		InputSetActive(false);
		textList.Clear();
		
		lastID = 0;
		chatIDList = new List<int>();

		ElbeTix.GameServer.readChat(OnChatLoaded, ElbeTix.ChatChannel.Guild, lastID);
	}
	
	void OnChatLoaded(string error, JSONClass json)
	{
		if (error == null)
		{
			textList.Add("[FF0000]" + TextLocalization.Language.text("guildChatGreet") + "[-]");
			if (json["array"].Count > 0)
			{
				// Elements are appended from last to first, so element 0 ends up at the bottom of
				// the list. Its chatID becomes the lastID sent with the next readChat.
				lastID = json["array"][0]["chatID"].AsInt;
			}
			for (int i = json["array"].Count - 1; i >= 0; i--)
			{
				chatIDList.Add(json["array"][i]["chatID"].AsInt);
				// Only the part of nick before the first '|' is shown.
				textList.Add(((string)(json["array"][i]["nick"])).Split('|')[0] + ": " + (string)(json["array"][i]["msg"]));
			}
			InputSetActive(true);
			GoUtil.Delay(RefreshChat, 3.6f, true);
		}
	}

	void RefreshChat()
	{
		ElbeTix.GameServer.readChat(OnChatUpdate, ElbeTix.ChatChannel.Guild, lastID);
	}
	
	void OnChatUpdate(string error, JSONClass json)
	{
		if (error == null)
		{
			if (json["array"].Count > 0)
			{
				lastID = json["array"][0]["chatID"].AsInt;
				for (int i = json["array"].Count - 1; i >= 0; i--)
				{
					if (!chatIDList.Contains(json["array"][i]["chatID"].AsInt))
					{
						chatIDList.Add(json["array"][i]["chatID"].AsInt);
						textList.Add(((string)(json["array"][i]["nick"])).Split('|')[0] + ": " + (string)(json["array"][i]["msg"]));
					}
				}
			}
		}
		// Polling is rescheduled even after an error, and it stops only once the component is
		// disabled.
		if (enabled)
		{
			GoUtil.Delay(RefreshChat, 3.6f, true);
		}
	}
	
	void InputSetActive(bool On)
	{
		activated = On;
		myInput.collider.enabled = On;
	}
	
	public void sendChat(string msg)
	{
		ElbeTix.GameServer.sendChat(msg, ElbeTix.ChatChannel.Guild, OnChatSent);
	}
	
	void OnChatSent(string error, string message)
	{
		if (error == null)
		{
			// The reply is parsed as the new message's chatID. Recording it lets OnChatUpdate skip
			// the line that OnInputSubmit already added locally.
			chatIDList.Add(int.Parse(message));
		}
	}
	
	public void OnInputChange()
	{
		// Caps the input at 140 characters. A newline in the value triggers submission.
		if (myInput.value.Length > 140)
		{
			myInput.value = myInput.value.Substring(0, 140);
		}
		if (myInput.value.Contains('\n'))
		{
			OnInputSubmit();
		}
	}
	
	public void OnInputSubmit()
	{
		// Submission is ignored until the initial history load has enabled input.
		if (!activated)
		{
			return;
		}
		if (textList != null)
		{
			// StripSymbols removes NGUI colour and markup codes, so both the sent and the locally
			// shown text are plain.
			string text = NGUIText.StripSymbols(myInput.value);

			if (!string.IsNullOrEmpty(text))
			{
				sendChat(text);
				textList.Add(PXSave.instance.playerName + ": " + text);
				myInput.value = string.Empty;
				myInput.isSelected = false;
			}
		}
	}
}
