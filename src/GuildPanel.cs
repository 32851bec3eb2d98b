using System;
using System.Collections.Generic;
using UnityEngine;
using ElbeTix;

/// <summary>
/// 我的公會: the player's guild, its details and members, and for the master and officers the
/// applicants to accept or reject.
/// </summary>
public class GuildPanel : MBehaviour {

	public static GuildPanel Instance;

	/// <summary>
	/// Language key of each guild role.
	/// </summary>
	public static readonly Dictionary<int, string> roleString = new Dictionary<int, string> {
		{ 0, "applicant" }, { 1, "master" }, { 2, "officer" }, { 3, "member" }, { 99, "left" }
	};

	public UILabel guildName, level, guildMaster, memberCount, motto;
	/// <summary>
	/// Row templates; the other rows are copies placed rowHeight apart below them.
	/// </summary>
	public GuildMemberItem member, applicant;
	public float rowHeight = 90;

	List<GuildMemberItem> members = new List<GuildMemberItem>();
	List<GuildMemberItem> applicants = new List<GuildMemberItem>();

	void Awake() {
		Instance = this;
	}

	void OnEnable() {
		Reload();
	}

	void Reload() {
		Loading.WaitShow();
		GameServer.guildQuery(GuildAction.memberList, GameServer.playerInfo.guildID, OnMemberList);
	}

	void OnMemberList(string error, string message) {
		Loading.Hide();
		if (error != null) {
			return;
		}
		Guild guild = GameServer.GuildDetails;
		guildName.text = guild.guildName;
		level.text = OtherSkillForm.ExpToLv(OtherSkillForm.FGType.Guild, guild.xp).ToString();
		guildMaster.text = guild.guildMaster.Split('|')[0];
		memberCount.text = guild.memberCount.ToString() + "/36";
		motto.text = guild.motto;

		int role = GameServer.playerInfo.guildRole;
		bool manager = role == 1 || role == 2;
		Fill(members, member, Array.FindAll(guild.members, m => m.role > 0 && m.role < 99));
		Fill(applicants, applicant, manager ? Array.FindAll(guild.members, m => m.role == 0) : new GuildMember[0]);
	}

	void Fill(List<GuildMemberItem> rows, GuildMemberItem template, GuildMember[] list) {
		if (rows.Count == 0) {
			rows.Add(template);
		}
		while (rows.Count < list.Length) {
			GuildMemberItem row = Instantiate(template) as GuildMemberItem;
			row.transform.parent = template.transform.parent;
			row.transform.localScale = template.transform.localScale;
			row.transform.localPosition = template.transform.localPosition + Vector3.up * rowHeight * -rows.Count;
			rows.Add(row);
		}
		for (int i = 0; i < rows.Count; i++) {
			if (i < list.Length) {
				rows[i].Setup(list[i]);
			} else {
				rows[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Called when a member row is selected: the master is asked whether to remove that member,
	/// who then shows as left (role 99) and drops out of the list.
	/// </summary>
	public void MemberMgnt(GuildMember i_Member) {
		if (GameServer.playerInfo.guildRole != 1 || i_Member.role == 1) {
			return;
		}
		ConfirmationWindow.Create(TextLocalization.Language.text("confirmKick") + " " + i_Member.nick.Split('|')[0], yes => {
			if (yes) {
				Loading.WaitShow();
				GameServer.guildQuery(GuildAction.kick, i_Member.id, OnManaged);
			}
		});
	}

	public void AcceptApplicant(int id) {
		Loading.WaitShow();
		GameServer.guildQuery(GuildAction.accept, id, OnManaged);
	}

	public void RejectApplicant(int id) {
		Loading.WaitShow();
		GameServer.guildQuery(GuildAction.reject, id, OnManaged);
	}

	void OnManaged(string error, string message) {
		Loading.Hide();
		if (error != null) {
			TextEffect.Notice(TextLocalization.Language.text("reportFail"));
			return;
		}
		Reload();
	}
}
