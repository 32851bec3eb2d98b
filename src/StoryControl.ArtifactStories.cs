/*
 * Plays scripted dialogue scenes on the m_StoryPrefab overlay, one Mars scene and one scene per
 * artifact, and starts the mission tutorial scene. Each public entry point refuses to start when a
 * story is already playing or when SystemSettings.SettingData.instance.story is true; the artifact
 * entry points also refuse when their scene's own flag is already set. A started entry sets
 * m_isPlay, activates the overlay and runs a coroutine. Each coroutine fades the overlay in,
 * alternates Dialogue and Typewriter calls, waits on m_isTextureMove and m_isTypewriter after each
 * call, then fades out and clears m_isPlay.
 */
using System.Collections;
using UnityEngine;

public partial class StoryControl : MonoBehaviour
{
	#region 00. 화성 스토리0101
	// 화성 스토리 0101
	IEnumerator OnMarsStory()
	{
		// 서서히 등장
		for (float i = 0; i < 1; i += Time.deltaTime)
		{
			// Alpha follows elapsed time, so the fade-in lasts about one second whatever the frame
			// rate: at 60 fps Time.deltaTime is about 0.0167, so i climbs 0, 0.0167, 0.033 and so
			// on for roughly 60 frames.
			m_StoryPrefab.alpha = i;
			yield return new WaitForEndOfFrame();
		}

		// The loop stops on the last value below 1, for example 0.99, so the overlay is set to
		// full opacity here.
		m_StoryPrefab.alpha = 1;

		// 연출 - 노매드 등장
		Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");
		// The coroutine does not continue until m_isTextureMove is false again, so the text below
		// starts only after the portrait change from Dialogue has settled.
		yield return new WaitWhile(() => m_isTextureMove);
		// The first key selects the spoken line and the second key selects the speaker name, so a
		// line and its name shown together must use the same character code, here 702.
		Typewriter(TextLocalization.Language.text("Story0605001"), TextLocalization.Language.text("WP702"));
		yield return new WaitWhile(() => m_isTypewriter);
		// After a line has finished typing, it stays on screen for the storySpeed setting, in
		// seconds, before the next step starts.
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 연출 - 라키토니아 등장
		Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
		// The left portrait is passed as Keep while the right one enters, so 702 stays on screen
		// as 703 appears opposite it.
		Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "703");
		yield return new WaitWhile(() => m_isTextureMove);
		Typewriter(TextLocalization.Language.text("Story0605002"), TextLocalization.Language.text("WP703"));
		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 연출 - NPC 스피킹
		Typewriter(TextLocalization.Language.text("Story0605003"), TextLocalization.Language.text("WP703"));
		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 연출 - NPC 드로우/ 노매드 스피킹
		Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "703");
		// Swapping which side gets Speaking and which gets Keep marks the active speaker, and the
		// name key passed to Typewriter changes to match it.
		Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "702");
		yield return new WaitWhile(() => m_isTextureMove);
		Typewriter(TextLocalization.Language.text("Story0605004"), TextLocalization.Language.text("WP702"));
		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 연출 - 노매드 스피킹
		Typewriter(TextLocalization.Language.text("Story0605005"), TextLocalization.Language.text("WP702"));
		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 연출 - NPC 스피킹
		Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
		Dialogue(TextureDir.Right, TextureState.Speaking, TextureSelect.Characters, "703");
		yield return new WaitWhile(() => m_isTextureMove);
		Typewriter(TextLocalization.Language.text("Story0605006"), TextLocalization.Language.text("WP703"));
		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 연출 - NPC 스피킹
		Typewriter(TextLocalization.Language.text("Story0605007"), TextLocalization.Language.text("WP703"));
		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 연출 - NPC 드로우/ 노매드 스피킹
		Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "703");
		Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "702");
		yield return new WaitWhile(() => m_isTextureMove);
		Typewriter(TextLocalization.Language.text("Story0605008"), TextLocalization.Language.text("WP702"));
		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 연출 - 노매드 스피킹
		Typewriter(TextLocalization.Language.text("Story0605009"), TextLocalization.Language.text("WP702"));
		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 연출 - 라키토니아 라이브아웃
		Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
		// The name and line are blanked before the exit, so the last line does not stay visible
		// while the portraits leave and the overlay fades.
		m_DialogName.text = string.Empty;
		m_DialogTxt.text = string.Empty;

		// An Out is sent only for a slot whose portrait sits at the position TexturePosition
		// returns for that side with true, so a slot that never showed a portrait is left alone.
		if (m_DialogueCharacters[0].transform.localPosition == TexturePosition(TextureDir.Left, true))
			Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");

		// Index 1 is the right-hand slot; it is checked on its own, so either side can leave
		// independently of the other.
		if (m_DialogueCharacters[1].transform.localPosition == TexturePosition(TextureDir.Right, true))
			Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "703");

		// 스토리 종료
		for (float i = 1; i > 0; i -= Time.deltaTime)
		{
			// The fade-out starts in the same frame as the exit calls and does not wait on
			// m_isTextureMove, so the portraits leave while the overlay fades over about one
			// second.
			m_StoryPrefab.alpha = i;
			yield return new WaitForEndOfFrame();
		}

		// The loop can stop on a small negative value without assigning it, so alpha is set to
		// exactly 0 here.
		m_StoryPrefab.alpha = 0f;
		// Clearing m_isPlay is the only thing that lets another entry point start a story, and it
		// happens only when the coroutine reaches its end.
		m_isPlay = false;
		m_StoryPrefab.SetActive(false);
	}
	#endregion 00. 화성스토리 0101
	#region 01. 유물별 스토리
	// 01. 유물별 스토리 - 렛디아
	public void ArtiFactRiteteyaStory()
	{
		// 스토리가 플레이 중이면 재생하지 않고, 이전에 보지 않은 스토리이면 재생
		if (m_isPlay  || m_isRiteteya || SystemSettings.SettingData.instance.story)
			return;

		// The flag is set before the coroutine starts, so any later call returns at the guard and
		// this scene plays at most once while the flag stays set.
		m_isRiteteya = true;
		m_isPlay = true;
		m_StoryPrefab.SetActive(true);
		// The handle of the running coroutine is kept in m_NowPlayStory, which each entry point
		// overwrites whenever it starts a scene.
		m_NowPlayStory = StartCoroutine(OnRiteteyaStory());
	}

	// 렛디아 스토리 0201
	IEnumerator OnRiteteyaStory()
	{
        // 서서히 등장
        for (float i = 0; i < 1; i += Time.deltaTime)
        {
            m_StoryPrefab.alpha = i;
            yield return new WaitForEndOfFrame();
        }

        m_StoryPrefab.alpha = 1;

        // 연출 - 옐타 등장
        Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "703");
        yield return new WaitWhile(() => m_isTextureMove);
        Typewriter(TextLocalization.Language.text("Story0606001"), TextLocalization.Language.text("WP703"));
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

        // 연출 - 옐타 스피킹
        Typewriter(TextLocalization.Language.text("Story0606002"), TextLocalization.Language.text("WP703"));
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 연출 - 옐타 라이브아웃
		Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
		m_DialogName.text = string.Empty;
		m_DialogTxt.text = string.Empty;

		// Both slot checks still run after this single-character scene, so only a portrait found
		// at its side's position receives Out.
		if (m_DialogueCharacters[0].transform.localPosition == TexturePosition(TextureDir.Left, true))
			Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "703");

		if (m_DialogueCharacters[1].transform.localPosition == TexturePosition(TextureDir.Right, true))
			Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "703");

		// 스토리 종료
		for (float i = 1; i > 0; i -= Time.deltaTime)
		{
			m_StoryPrefab.alpha = i;
			yield return new WaitForEndOfFrame();
		}

		m_StoryPrefab.alpha = 0f;
		m_isPlay = false;
		m_StoryPrefab.SetActive(false);
	}

	// 01. 유물별 스토리 - 데미톨
	public void ArtiFactDemitolStory()
	{
		// 스토리가 플레이 중이면 재생하지 않고, 이전에 보지 않은 스토리이면 재생
		if (m_isPlay || m_isDemitol || SystemSettings.SettingData.instance.story)
			return;

		// Same pattern as the Riteteya entry, but m_isDemitol is its own flag, so each artifact
		// scene is tracked separately.
		m_isDemitol = true;
		m_isPlay = true;
		m_StoryPrefab.SetActive(true);
		m_NowPlayStory = StartCoroutine(OnDemitolStory());
	}
	// 데미톨 스토리 0301
	IEnumerator OnDemitolStory()
	{
        // 서서히 등장
        for (float i = 0; i < 1; i += Time.deltaTime)
        {
            m_StoryPrefab.alpha = i;
            yield return new WaitForEndOfFrame();
        }

        m_StoryPrefab.alpha = 1;

        // 연출 - 노매드 등장
        Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");
        yield return new WaitWhile(() => m_isTextureMove);
        Typewriter(TextLocalization.Language.text("Story0607001"), TextLocalization.Language.text("WP702"));
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

        // 연출 - 엘루 등장
        Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
        // The right-hand character here is 701, and its lines use the WP701 name key.
        Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "701");
        yield return new WaitWhile(() => m_isTextureMove);
        Typewriter(TextLocalization.Language.text("Story0607002"), TextLocalization.Language.text("WP701"));
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

        // 연출 - NPC 스피킹
        Typewriter(TextLocalization.Language.text("Story0607003"), TextLocalization.Language.text("WP701"));
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

        // 연출 - NPC 드로우/ 노매드 스피킹
        Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
        Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "702");
        yield return new WaitWhile(() => m_isTextureMove);
        Typewriter(TextLocalization.Language.text("Story0607004"), TextLocalization.Language.text("WP702"));
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

        // 연출 - 노매드 스피킹
        Typewriter(TextLocalization.Language.text("Story0607005"), TextLocalization.Language.text("WP702"));
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

        // 연출 - 엘루 라이브아웃
        Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
		m_DialogName.text = string.Empty;
		m_DialogTxt.text = string.Empty;

		if (m_DialogueCharacters[0].transform.localPosition == TexturePosition(TextureDir.Left, true))
			Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");

		// The right-hand exit is sent as 701 to match the character that entered on that side.
		if (m_DialogueCharacters[1].transform.localPosition == TexturePosition(TextureDir.Right, true))
			Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "701");

		// 스토리 종료
		for (float i = 1; i > 0; i -= Time.deltaTime)
		{
			m_StoryPrefab.alpha = i;
			yield return new WaitForEndOfFrame();
		}

		m_StoryPrefab.alpha = 0f;
		m_isPlay = false;
		m_StoryPrefab.SetActive(false);
	}

	// 01. 유물별 스토리 - 니비안
	public void ArtiFactNivianStory()
	{
		// 스토리가 플레이 중이면 재생하지 않고, 이전에 보지 않은 스토리이면 재생
		if (m_isPlay || m_isNivian || SystemSettings.SettingData.instance.story)
			return;

		// m_isNivian marks the Nivian scene as started, so a repeat call is rejected.
		m_isNivian = true;
		m_isPlay = true;
		m_StoryPrefab.SetActive(true);
		m_NowPlayStory = StartCoroutine(OnNivianStory());
	}
	// 니비안 스토리 0401
	IEnumerator OnNivianStory()
	{
        // 서서히 등장
        for (float i = 0; i < 1; i += Time.deltaTime)
        {
            m_StoryPrefab.alpha = i;
            yield return new WaitForEndOfFrame();
        }

        m_StoryPrefab.alpha = 1;

        // 연출 - 엘루 등장
        Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "701");
        yield return new WaitWhile(() => m_isTextureMove);
        Typewriter(TextLocalization.Language.text("Story0608001"), TextLocalization.Language.text("WP701"));
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

        // 연출 - 노매드 등장
        Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "701");
        Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "702");
        yield return new WaitWhile(() => m_isTextureMove);
        Typewriter(TextLocalization.Language.text("Story0608002"), TextLocalization.Language.text("WP702"));
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 연출 - 엘루 스피킹
		Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
		// Each speaker change in this scene repeats the Dialogue calls and waits for the portrait
		// move before the next line types.
		Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "701");
		yield return new WaitWhile(() => m_isTextureMove);
		Typewriter(TextLocalization.Language.text("Story0608003"), TextLocalization.Language.text("WP701"));
		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 연출 - 노매드 스피킹
		Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "701");
		Dialogue(TextureDir.Right, TextureState.Speaking, TextureSelect.Characters, "702");
		yield return new WaitWhile(() => m_isTextureMove);
		Typewriter(TextLocalization.Language.text("Story0608004"), TextLocalization.Language.text("WP702"));
		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 연출 - NPC 라이브아웃
		Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
		m_DialogName.text = string.Empty;
		m_DialogTxt.text = string.Empty;

		if (m_DialogueCharacters[0].transform.localPosition == TexturePosition(TextureDir.Left, true))
			Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "701");

		// The right-hand exit is sent as 702 because 702 entered on that side in this scene.
		if (m_DialogueCharacters[1].transform.localPosition == TexturePosition(TextureDir.Right, true))
			Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "702");

		// 스토리 종료
		for (float i = 1; i > 0; i -= Time.deltaTime)
		{
			m_StoryPrefab.alpha = i;
			yield return new WaitForEndOfFrame();
		}

		m_StoryPrefab.alpha = 0f;
		m_isPlay = false;
		m_StoryPrefab.SetActive(false);
	}
	#endregion 01. 유물별 스토리
	#region 02. 미션 -  튜토리얼 스토리
	// 02. 미션1/2/3 - 튜토리얼 스토리
	public void TeachOneStory(int i_Idx)
	{
		// 스토리가 플레이 중이면 재생하지 않고, 이전에 보지 않은 스토리이면 재생
		if (m_isPlay || SystemSettings.SettingData.instance.story)
			return;

		m_isPlay = true;
		m_StoryPrefab.SetActive(true);
        // i_Idx is passed to OnTeachOneStory unchanged; this method does not check its range.
        m_NowPlayStory = StartCoroutine(OnTeachOneStory(i_Idx));
	}
	#endregion 02. 미션1 - 튜토리얼 스토리
}
