/*
 * Plays a scripted dialogue scene for the current enemy held by PxTapGameControl, picking one of
 * ten fixed scripts or a default one from an integer, and separately starts a shop-related story
 * when its conditions allow. The scene coroutine fades m_StoryPrefab in over about one second,
 * then steps through Dialogue and Typewriter calls. After each call it waits until m_isTextureMove
 * or m_isTypewriter drops, and after each spoken line it also pauses storySpeed seconds. When the
 * script ends it clears the name and text fields, fades out, resets m_isPlay and hides the prefab.
 * TimelimitShopStory checks per-index flags, m_isPlay and a settings switch, then claims m_isPlay,
 * shows the prefab and starts OnTimelimitShopStory, keeping its handle in m_NowPlayStory.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class StoryControl : MonoBehaviour
{
	/// <summary>
	/// Values 0 to 9 each pick a fixed script, and any other value, negatives included, plays the
	/// default script. The coroutine resets m_isPlay and deactivates m_StoryPrefab itself at the
	/// end, so a story started this way releases the playing state only when it runs to completion.
	/// </summary>
	IEnumerator OnSheepBossKill(int i_Random)
	{
		// The name is read once at the start and then used as a localization key for the speaker
		// label, so later changes to m_NowBakemono do not affect a scene already running.
		string sheepName = PxTapGameControl.instance.m_NowBakemono.name;
		// Builds the texture key from the enum's integer value; for example a body color whose
		// value is 3 gives "Naked3".
		string color = "Naked" + (int)PxTapGameControl.instance.m_NowBakemono.m_BodyColor;
		{
			// Fade-in: alpha is set before deltaTime is added, so the last value written inside
			// the loop is always below 1; at 60 frames per second this takes about 60 frames.
			float time = 0;
			while(time < 1.0f)
			{
				m_StoryPrefab.alpha = time;
				yield return new WaitForEndOfFrame();
				time += Time.deltaTime;
			}
		}
		// Sets alpha to exactly 1, because the loop exits before ever writing that value.
		m_StoryPrefab.alpha = 1;

		// Each case follows the same cycle: a Dialogue call with a texture state, a wait on
		// m_isTextureMove, a Typewriter call with a text key and a speaker key, a wait on
		// m_isTypewriter, then a storySpeed pause.
		switch (i_Random)
		{
			//ラルフ勇者を苦しめる
			case 0:
				//ひつじがログインして来る
				Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, color);
				// WaitWhile polls the flag each frame, so this wait holds only if Dialogue has
				// already set m_isTextureMove by the time of this yield.
				yield return new WaitWhile(() => m_isTextureMove);

				//ひつじがしゃべる
				Typewriter(TextLocalization.Language.text("Story0201001"), TextLocalization.Language.text(sheepName));
				// Waits for the typing to finish and then adds the storySpeed delay, so each line
				// stays on screen before the next step replaces it.
				yield return new WaitWhile(() => m_isTypewriter);
				// storySpeed is read again at every pause, so a change to the setting during a
				// scene affects the remaining lines.
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//勇者がログインして来る
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, color);
				// The sheep is first set to Keep so it stays in place while character 703 slides
				// in on the right.
				Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "703");
				yield return new WaitWhile(() => m_isTextureMove);

				//勇者がしゃべる
				Typewriter(TextLocalization.Language.text("Story0201002"), TextLocalization.Language.text("WP703"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//ひつじがしゃべる
				Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "703");
				// The left sheep goes back to the Speaking state before its second line, while the
				// right character is held with Keep.
				Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Sheep, color);
				yield return new WaitWhile(() => m_isTextureMove);

				//ひつじがしゃべる
				Typewriter(TextLocalization.Language.text("Story0201003"), TextLocalization.Language.text(sheepName));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//ひつじがログアウトする
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, color);
				// Keep and then Out are issued back to back with no wait, and the right side's Out
				// follows at once, so the exit animations are still running when the code reaches
				// the fade-out.
				Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, color);
				
				//勇者がログアウトする
				Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "703");

				// Every case ends with break, so control always moves on to the shared cleanup and
				// fade-out below.
				break;

			//ラルフ魔王を苦しめる
			case 1:
				//ひつじがログインして来る
				Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, color);
				yield return new WaitWhile(() => m_isTextureMove);

				//ひつじがしゃべる
				Typewriter(TextLocalization.Language.text("Story0202001"), TextLocalization.Language.text(sheepName));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		
				//魔王がログインして来る
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, color);
				// Same as case 0, except the right-side character is 701 with speaker key WP701.
				Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "701");
				yield return new WaitWhile(() => m_isTextureMove);

				//魔王がしゃべる
				Typewriter(TextLocalization.Language.text("Story0202002"), TextLocalization.Language.text("WP701"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//ひつじがログアウトする
				Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
				Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, color);
				
				//魔王がログアウトする
				Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "701");
				break;

			//ラルフBOSS1(討伐)キル
			case 2:
				//ひつじがログインして来る
				Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, color);
				// Cases 2, 3, 4 and 7 share one short script: entry, one line, exit, and differ
				// only in the text key.
				yield return new WaitWhile(() => m_isTextureMove);

				//ひつじがしゃべる
				Typewriter(TextLocalization.Language.text("Story0203001"), TextLocalization.Language.text(sheepName));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//ひつじがログアウトする
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, color);
				Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, color);

				break;

			//ラルフBOSS2(初級)キル
			case 3:
				//ひつじがログインして来る
				Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, color);
				yield return new WaitWhile(() => m_isTextureMove);

				//ひつじがしゃべる
				Typewriter(TextLocalization.Language.text("Story0204001"), TextLocalization.Language.text(sheepName));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//ひつじがログアウトする
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, color);
				Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, color);

				break;

			//ラルフBOSS3(中級)キル
			case 4:
				//ひつじがログインして来る
				Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, color);
				yield return new WaitWhile(() => m_isTextureMove);

				//ひつじがしゃべる
				Typewriter(TextLocalization.Language.text("Story0205001"), TextLocalization.Language.text(sheepName));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//ひつじがログアウトする
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, color);
				Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, color);

				break;

			//ラルフ勇者魔王助ける
			case 5:
				//勇者がログインして来る
				Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "703");
				// This script opens with the right-side character 703 instead of the sheep; the
				// sheep enters second.
				yield return new WaitWhile(() => m_isTextureMove);

				//勇者がしゃべる
				Typewriter(TextLocalization.Language.text("Story0206001"), TextLocalization.Language.text("WP703"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//ひつじがログインして来る
				Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "703");
				Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, color);
				yield return new WaitWhile(() => m_isTextureMove);

				//ひつじがしゃべる
				Typewriter(TextLocalization.Language.text("Story0206002"), TextLocalization.Language.text(sheepName));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//ひつじ待機
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, color);
				// Unlike most Keep calls, this one is waited on, so the sheep's hold finishes
				// before 703 leaves.
				yield return new WaitWhile(() => m_isTextureMove);

				//勇者がログアウトする
				Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "703");
				// 703 must finish leaving before 701 comes in, because both use the right side.
				yield return new WaitWhile(() => m_isTextureMove);

				//魔王がログインして来る
				Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "701");
				yield return new WaitWhile(() => m_isTextureMove);

				//魔王がしゃべる
				Typewriter(TextLocalization.Language.text("Story0206003"), TextLocalization.Language.text("WP701"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//魔王待機
				Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
				// Holds 701 on the right and switches the sheep to Speaking for the closing line.
				Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Sheep, color);
				yield return new WaitWhile(() => m_isTextureMove);

				//ひつじがしゃべる
				Typewriter(TextLocalization.Language.text("Story0206004"), TextLocalization.Language.text(sheepName));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//ひつじがログアウトする
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, color);
				Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, color);

				//魔王がログアウトする
				Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "701");
				break;

			//ラルフ勇者イ…
			case 6:
				//ひつじがログインして来る
				Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, color);
				yield return new WaitWhile(() => m_isTextureMove);

				//ひつじがしゃべる
				Typewriter(TextLocalization.Language.text("Story0207001"), TextLocalization.Language.text(sheepName));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
				
				// A second sheep line with no Dialogue change between the two lines, so the sheep
				// texture keeps its state.
				Typewriter(TextLocalization.Language.text("Story0207002"), TextLocalization.Language.text(sheepName));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//魔王がログインして来る
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, color);
				// The sheep is held with Keep while 701 enters on the right.
				Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "701");
				yield return new WaitWhile(() => m_isTextureMove);

				//魔王がしゃべる
				Typewriter(TextLocalization.Language.text("Story0207003"), TextLocalization.Language.text("WP701"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//魔王待機
				Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");

				//ひつじがログアウトする
				Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, color);

				//魔王がログアウトする
				Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "701");

				break;

			//ラルフ魔王…
			case 7:
				//ひつじがログインして来る
				Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, color);
				yield return new WaitWhile(() => m_isTextureMove);

				//ひつじがしゃべる
				Typewriter(TextLocalization.Language.text("Story0208001"), TextLocalization.Language.text(sheepName));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
				
				//ひつじがログアウトする
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, color);
				Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, color);

				break;

			//魔王と勇者パーティ1
			case 8:
				//勇者がログインして来る
				Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");
				// Cases 8 and 9 use TextureSelect.Characters on both sides, so the sheep texture
				// and color key are never shown.
				yield return new WaitWhile(() => m_isTextureMove);

				//勇者がしゃべる
				Typewriter(TextLocalization.Language.text("Story0209001"), TextLocalization.Language.text("WP702"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//パーティがログインして来る
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
				Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "703");
				yield return new WaitWhile(() => m_isTextureMove);

				//御坊がしゃべる
				Typewriter(TextLocalization.Language.text("Story0209002"), TextLocalization.Language.text("WP703"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//パーティがログアウトする
				Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "703");
				// 703 leaves the right side and 701 enters there, each waited on, so the two never
				// animate on the same side at once.
				yield return new WaitWhile(() => m_isTextureMove);

				//魔王がログインして来る
				Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "701");
				yield return new WaitWhile(() => m_isTextureMove);

				// 701 speaks straight after its entry, with no further texture change.
				Typewriter(TextLocalization.Language.text("Story0209003"), TextLocalization.Language.text("WP701"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//魔王待機
				Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
				// 702 on the left returns to Speaking while 701 is held on the right.
				Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "702");
				yield return new WaitWhile(() => m_isTextureMove);

				//御坊がしゃべる
				Typewriter(TextLocalization.Language.text("Story0209004"), TextLocalization.Language.text("WP702"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//勇者がログアウトする
				Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");
				// The left side swaps 702 out and 703 in, waiting after each step; 703 has
				// appeared on the right earlier in this script.
				yield return new WaitWhile(() => m_isTextureMove);

				//パーティがログインして来る
				Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "703");
				yield return new WaitWhile(() => m_isTextureMove);

				//勇者がしゃべる
				Typewriter(TextLocalization.Language.text("Story0209005"), TextLocalization.Language.text("WP703"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//パーティがログアウトする
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
				// Same exit pattern as the other scripts: Keep then Out on the left, then Out on
				// the right, with no waits.
				Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "703");
				
				//魔王がログアウトする
				Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "701");

				break;

			//魔王と勇者パーティ2
			case 9:
				//パーティがログインして来る
				Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");
				yield return new WaitWhile(() => m_isTextureMove);

				//勇者がしゃべる
				Typewriter(TextLocalization.Language.text("Story0210001"), TextLocalization.Language.text("WP702"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//勇者がログインして来る
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
				// 702 is held on the left while 703 enters on the right.
				Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "703");
				yield return new WaitWhile(() => m_isTextureMove);

				//御坊がしゃべる
				Typewriter(TextLocalization.Language.text("Story0210002"), TextLocalization.Language.text("WP703"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//御坊待機
				Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "703");
				yield return new WaitWhile(() => m_isTextureMove);

				//勇者がログアウトする
				Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");
				// 702 leaves the left side and 701 takes its place there, which is the mirror of
				// case 8, where 701 entered on the right.
				yield return new WaitWhile(() => m_isTextureMove);

				//魔王がログインして来る
				Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "701");
				yield return new WaitWhile(() => m_isTextureMove);

				Typewriter(TextLocalization.Language.text("Story0210003"), TextLocalization.Language.text("WP701"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//魔王待機
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "701");
				// 703 on the right is set to Speaking for its second line while 701 on the left is
				// held.
				Dialogue(TextureDir.Right, TextureState.Speaking, TextureSelect.Characters, "703");
				yield return new WaitWhile(() => m_isTextureMove);

				//御坊がしゃべる
				Typewriter(TextLocalization.Language.text("Story0210004"), TextLocalization.Language.text("WP703"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//御坊がログアウトする
				Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "703");
				// Here the left-side Out targets 701, the character currently on the left, and the
				// right-side 703 leaves next.
				Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "701");

				//御坊がログアウトする
				Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "703");

				break;

			//通常ひつじ
			default:
				//ひつじがログインして来る
				Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, color);
				// Default script for any i_Random outside 0 to 9: the sheep speaks, 703 answers,
				// and the sheep closes.
				yield return new WaitWhile(() => m_isTextureMove);

				//ひつじがしゃべる
				Typewriter(TextLocalization.Language.text("Story0211001"), TextLocalization.Language.text(sheepName));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//ひつじ待機
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, color);

				//パーティがログインして来る
				Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "703");
				yield return new WaitWhile(() => m_isTextureMove);

				//パーティがしゃべる
				Typewriter(TextLocalization.Language.text("Story0211002"), TextLocalization.Language.text("WP703"));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//パーティ待機
				Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "703");

				//ひつじがしゃべる
				Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Sheep, color);
				yield return new WaitWhile(() => m_isTextureMove);

				//ひつじがしゃべる
				Typewriter(TextLocalization.Language.text("Story0211003"), TextLocalization.Language.text(sheepName));
				yield return new WaitWhile(() => m_isTypewriter);
				yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

				//ひつじがログアウトする
				Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, color);
				Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, color);
				
				//パーティがログアウトする
				Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "703");

				break;
		}

		// Clears the speaker name and the dialogue text before fading, so the last line is not
		// shown when the panel next appears.
		m_DialogName.text = string.Empty;
		m_DialogTxt.text = string.Empty;
		{
			// Fade-out mirrors the fade-in: alpha falls from 1 by deltaTime each frame and exits
			// before writing 0.
			float time = 1;
			while(time > 0)
			{
				m_StoryPrefab.alpha = time;
				yield return new WaitForEndOfFrame();
				time -= Time.deltaTime;
			}
		}
		// Forces alpha to exactly 0, since the loop stops at the first value at or below 0 without
		// writing it.
		m_StoryPrefab.alpha = 0;
		// Releasing m_isPlay here lets TimelimitShopStory and other entry points that check this
		// flag start a new story.
		m_isPlay = false;
		// The prefab is deactivated last, after alpha and the flag are reset, so the next
		// activation starts from a transparent state.
		m_StoryPrefab.SetActive(false);
	}

	/// <summary>
	/// Only indices 0, 1 and 2 have flag checks; any other index skips the first check and
	/// continues to the playing and settings checks.
	/// </summary>
	public void TimelimitShopStory(int i_Idx)
	{
		// For example, i_Idx 1 returns early only when m_isWP702 is true, and i_Idx 0 only when
		// m_isWP701 is true.
		bool result = (i_Idx == 0 && m_isWP701) ||
									(i_Idx == 1 && m_isWP702) ||
									(i_Idx == 2 && m_isWP703);
		if(result)
		{
			return;
		}

		// Returns without starting anything while a story is playing or while the settings story
		// flag is true, so only one story runs at a time.
		if(m_isPlay || SystemSettings.SettingData.instance.story)
		{
			return;
		}
		// The flag is set before the coroutine starts, so a second call in the same frame returns
		// at the check above.
		m_isPlay = true;
		// Activates the prefab before starting the coroutine, because a coroutine started from
		// this MonoBehaviour needs the object active to run.
		m_StoryPrefab.SetActive(true);
		// The handle is stored in m_NowPlayStory so the running story can be referred to later,
		// for example to stop it.
		m_NowPlayStory = StartCoroutine(OnTimelimitShopStory(i_Idx));
	}
}
