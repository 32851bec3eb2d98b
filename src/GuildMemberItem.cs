/*
 * Shows one guild member row and handles tap selection. The selected member ID and the highlighted
 * row are static, so there is one selection across all rows, and Setup restores the highlight on
 * whichever reused row now holds that member. Tapping a row opens member management in GuildPanel;
 * the accept and reject buttons forward the member's ID there.
 */
using System;
using UnityEngine;

public class GuildMemberItem : MBehaviour
{
	/// <summary>
	/// ID 0 means no member is selected.
	/// </summary>
	static int SelectedMember;
	static GuildMemberItem HighlightedItem;
	public UILabel nick, role, level, score, lastSeen;
	public UISprite selected;
	
	ElbeTix.GuildMember member;
	bool isDragged;
	bool unselectable;
	
	void Awake()
	{
		// Rows whose highlight sprite starts inactive ignore presses entirely.
		unselectable = !selected.gameObject.activeSelf;
	}
	
	public void Setup(ElbeTix.GuildMember _member)
	{
		member = _member;
		
		nick.text = member.nick.Split('|')[0];
		// member.role is used as an index into GuildPanel.roleString.
		role.text = TextLocalization.Language.text(GuildPanel.roleString[member.role]);
		level.text = member.toplevel.ToString();
		score.text = member.score.ToString("N0");
		lastSeen.text = TextLocalization.Language.timeSince(member.loginTime);
		
		if (member.id == SelectedMember)
		{
			HighlightedItem = this;
			selected.enabled = true;
		}
		else
		{
			selected.enabled = false;
		}
		
		SetActive(true);
	}
	
	void OnDrag(Vector2 delta)
	{
		// Marks this touch as a drag, so its release is not treated as a tap.
		isDragged = true;
	}
	
	public void OnPress(bool pressed)
	{
		if (unselectable)
		{
			return;
		}
		if (pressed)
		{
			isDragged = false;
		}
		else if (!isDragged)
		{
			// Clears the previous highlight before toggling: tapping the selected member deselects
			// it, and tapping another member selects it and opens management.
			if (SelectedMember > 0 && HighlightedItem != null)
			{
				HighlightedItem.selected.enabled = false;
			}
			if (SelectedMember == member.id)
			{
				SelectedMember = 0;
			}
			else
			{
				SelectedMember = member.id;
				HighlightedItem = this;
				selected.enabled = true;
				GuildPanel.Instance.MemberMgnt(member);
			}
		}
	}
	
	public void Accept()
	{
		GuildPanel.Instance.AcceptApplicant(member.id);
	}
	
	public void Reject()
	{
		GuildPanel.Instance.RejectApplicant(member.id);
	}
}
