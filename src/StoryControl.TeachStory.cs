/*
 * Plays one scripted dialogue scene as a coroutine. It fades m_StoryPrefab in, runs the branch
 * picked by i_Idx, then clears the dialog text, fades out and hides the panel. Each branch is a
 * fixed sequence of Dialogue calls that move portraits and Typewriter calls that print a localized
 * line with a localized speaker name. Steps are chained by polling the shared flags
 * m_isTextureMove and m_isTypewriter, plus a pause of storySpeed seconds, so a line does not begin
 * until the previous portrait move or typing has finished. m_isPlay is set to false only after the
 * whole scene and the fade-out have run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class StoryControl : MonoBehaviour
{
	/// <summary>
	/// Must be started through StartCoroutine; calling it directly only builds the iterator. i_Idx
	/// selects the scene: 0, 2, 4, 5, 6, 7, 8 and 9 have their own branches, and every other value,
	/// including 1, 3, negatives and anything above 9, plays the default branch. If the coroutine
	/// is stopped or its GameObject is disabled mid-scene, the closing steps never run: alpha, both
	/// text fields and m_isPlay keep their mid-scene values, and SetActive(false) is not called.
	/// </summary>
	IEnumerator OnTeachOneStory(int i_Idx)
	{
		//淡入

		for (float i = 0f; i < 1; i += Time.deltaTime)
		{
			// Alpha follows the loop counter, which grows by the frame's scaled Time.deltaTime, so
			// the fade takes about one second. At 60 fps that is roughly 60 steps of 0.0167,
			// starting at exactly 0. With Time.timeScale at 0 the counter never grows and the fade
			// never ends.
			m_StoryPrefab.alpha = i;
			// Yielding WaitForEndOfFrame gives one alpha step per frame, so each value is shown
			// for one frame before the next increment.
			yield return new WaitForEndOfFrame();
		}
		// The loop exits after its last value below 1 (for example about 0.983 after 59 steps at
		// 60 fps), so alpha is pinned to exactly 1 here before any portrait or text appears.
		m_StoryPrefab.alpha = 1f;
		// No branch returns early; every path ends with break and reaches the shared clean-up
		// below the switch.
		switch (i_Idx)
		{
		// Scene for index 0: speaker 703 enters on the left for two lines, then 702 enters on the
		// right and speaks ten lines while 703 stays on the left.
		case 0:
			Dialogue(TextureDir.Left,TextureState.In,TextureSelect.Characters,"703");
			// WaitWhile checks m_isTextureMove once per frame and resumes when it reads false, so
			// typing starts only after the portrait movement has finished.
			yield return new WaitWhile(() => m_isTextureMove);
			// The first argument is the localized line and the second the localized speaker name;
			// both are looked up through TextLocalization.Language.text at the moment the line
			// starts.
			Typewriter(TextLocalization.Language.text("Story0801001"), TextLocalization.Language.text("WP703"));
			// Holds until m_isTypewriter reads false, so the pause below counts from the end of
			// typing, not from its start.
			yield return new WaitWhile(() => m_isTypewriter);
			// storySpeed is read from the settings instance at each pause, so a change to that
			// setting applies from the next pause onward. The wait uses scaled time and, like the
			// fades, does not advance while Time.timeScale is 0.
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0801002"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			// The left portrait is given Keep in the same frame that the right one is sent In; a
			// single m_isTextureMove wait then covers both calls.
			Dialogue(TextureDir.Left,TextureState.Keep,TextureSelect.Characters,"703");
			Dialogue(TextureDir.Right,TextureState.In,TextureSelect.Characters,"702");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0801003"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0801004"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0801005"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0801006"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0801007"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0801008"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0801009"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0801010"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0801011"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0801012"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			// The exit calls are issued back to back with no m_isTextureMove wait between or after
			// them, so the fade-out below starts while the portraits may still be moving.
			Dialogue(TextureDir.Right,TextureState.Keep,TextureSelect.Characters,"702");
			Dialogue(TextureDir.Left,TextureState.Out,TextureSelect.Characters,"703");
			Dialogue(TextureDir.Right,TextureState.Out,TextureSelect.Characters,"702");
			break;
		// Scene for index 2: one line from 703 on the left, then three lines from 702 entering on
		// the right.
		case 2:
			Dialogue(TextureDir.Left,TextureState.In,TextureSelect.Characters,"703");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0802001"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Left,TextureState.Keep,TextureSelect.Characters,"703");
			Dialogue(TextureDir.Right,TextureState.In,TextureSelect.Characters,"702");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0802002"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0802003"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0802004"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Right,TextureState.Keep,TextureSelect.Characters,"702");
			Dialogue(TextureDir.Left,TextureState.Out,TextureSelect.Characters,"703");
			Dialogue(TextureDir.Right,TextureState.Out,TextureSelect.Characters,"702");
			break;
		// Scene for index 4 uses only the left slot: 703 speaks two lines and then leaves.
		case 4:
			Dialogue(TextureDir.Left,TextureState.In,TextureSelect.Characters,"703");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0803001"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0803002"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Left,TextureState.Keep,TextureSelect.Characters,"703");
			// Keep and Out are sent to the same left slot in a row, so Out is the last state it
			// receives before the clean-up.
			Dialogue(TextureDir.Left,TextureState.Out,TextureSelect.Characters,"703");
			break;
		// Scene for index 5 continues the key numbering of index 4: two more lines from 703, then
		// five from 702 entering on the right.
		case 5:
			Dialogue(TextureDir.Left,TextureState.In,TextureSelect.Characters,"703");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0803003"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0803004"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Left,TextureState.Keep,TextureSelect.Characters,"703");
			Dialogue(TextureDir.Right,TextureState.In,TextureSelect.Characters,"702");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0803005"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0803006"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0803007"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0803008"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0803009"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Right,TextureState.Keep,TextureSelect.Characters,"702");
			Dialogue(TextureDir.Left,TextureState.Out,TextureSelect.Characters,"703");
			Dialogue(TextureDir.Right,TextureState.Out,TextureSelect.Characters,"702");
			break;
		// Scene for index 6 is the only one that replaces a portrait in a slot. 702 holds the
		// left, the SP113 texture from the Sheep set appears on the right and leaves, and 701
		// takes its place.
		case 6:
			Dialogue(TextureDir.Left,TextureState.In,TextureSelect.Characters,"702");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0804001"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0804002"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Left,TextureState.Keep,TextureSelect.Characters,"702");
			Dialogue(TextureDir.Right,TextureState.In,TextureSelect.Sheep,"SP113");
			yield return new WaitWhile(() => m_isTextureMove);
			// The speaker-name key here is "SP113(Clone)" rather than the "WP"-prefixed form used
			// for characters, and it is passed to the lookup as written.
			Typewriter(TextLocalization.Language.text("Story0804003"), TextLocalization.Language.text("SP113(Clone)"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0804004"), TextLocalization.Language.text("SP113(Clone)"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			// Unlike the end-of-scene exits, this Out is waited on, so the Sheep texture has
			// finished leaving the right slot before 701 is sent In to the same slot.
			Dialogue(TextureDir.Right,TextureState.Out,TextureSelect.Sheep,"SP113");
			yield return new WaitWhile(() => m_isTextureMove);
			Dialogue(TextureDir.Right,TextureState.In,TextureSelect.Characters,"701");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0804005"), TextLocalization.Language.text("WP701"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Right,TextureState.Keep,TextureSelect.Characters,"701");
			// From here the two sides alternate: the listener gets Keep and the next speaker gets
			// Speaking, and each swap is followed by an m_isTextureMove wait before the line is
			// typed.
			Dialogue(TextureDir.Left,TextureState.Speaking,TextureSelect.Characters,"702");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0804006"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0804007"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Left,TextureState.Keep,TextureSelect.Characters,"702");
			Dialogue(TextureDir.Right,TextureState.Speaking,TextureSelect.Characters,"701");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0804008"), TextLocalization.Language.text("WP701"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Right,TextureState.Keep,TextureSelect.Characters,"701");
			Dialogue(TextureDir.Left,TextureState.Speaking,TextureSelect.Characters,"702");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0804009"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Left,TextureState.Keep,TextureSelect.Characters,"702");
			Dialogue(TextureDir.Right,TextureState.Speaking,TextureSelect.Characters,"701");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0804010"), TextLocalization.Language.text("WP701"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0804011"), TextLocalization.Language.text("WP701"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Right,TextureState.Keep,TextureSelect.Characters,"701");
			Dialogue(TextureDir.Left,TextureState.Out,TextureSelect.Characters,"702");
			Dialogue(TextureDir.Right,TextureState.Out,TextureSelect.Characters,"701");
			break;
		// Scene for index 7 pairs 702 on the left with 703 on the right and alternates Speaking
		// between them, as in index 6.
		case 7:
			Dialogue(TextureDir.Left,TextureState.In,TextureSelect.Characters,"702");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0805001"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0805002"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Left,TextureState.Keep,TextureSelect.Characters,"702");
			Dialogue(TextureDir.Right,TextureState.In,TextureSelect.Characters,"703");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0805003"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Right,TextureState.Keep,TextureSelect.Characters,"703");
			Dialogue(TextureDir.Left,TextureState.Speaking,TextureSelect.Characters,"702");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0805004"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0805005"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Left,TextureState.Keep,TextureSelect.Characters,"702");
			Dialogue(TextureDir.Right,TextureState.Speaking,TextureSelect.Characters,"703");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0805006"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0805007"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Right,TextureState.Keep,TextureSelect.Characters,"703");
			Dialogue(TextureDir.Left,TextureState.Speaking,TextureSelect.Characters,"702");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0805008"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Left,TextureState.Keep,TextureSelect.Characters,"702");
			// The left slot gets Keep and then Out in the same frame, and the right side is sent
			// Out right after, again without a wait.
			Dialogue(TextureDir.Left,TextureState.Out,TextureSelect.Characters,"702");
			Dialogue(TextureDir.Right,TextureState.Out,TextureSelect.Characters,"703");
			break;
		// Scene for index 8: five lines from 702 on the left, then two from 703 entering on the
		// right.
		case 8:
			Dialogue(TextureDir.Left,TextureState.In,TextureSelect.Characters,"702");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0806001"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0806002"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0806003"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0806004"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0806005"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Left,TextureState.Keep,TextureSelect.Characters,"702");
			Dialogue(TextureDir.Right,TextureState.In,TextureSelect.Characters,"703");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0806006"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0806007"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Right,TextureState.Keep,TextureSelect.Characters,"703");
			Dialogue(TextureDir.Left,TextureState.Out,TextureSelect.Characters,"702");
			Dialogue(TextureDir.Right,TextureState.Out,TextureSelect.Characters,"703");
			break;
		// Scene for index 9 uses only the left slot, with three lines from 701.
		case 9:
			Dialogue(TextureDir.Left,TextureState.In,TextureSelect.Characters,"701");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0807001"), TextLocalization.Language.text("WP701"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0807002"), TextLocalization.Language.text("WP701"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0807003"), TextLocalization.Language.text("WP701"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Left,TextureState.Keep,TextureSelect.Characters,"701");
			Dialogue(TextureDir.Left,TextureState.Out,TextureSelect.Characters,"701");
			break;
		// The default branch covers every index without its own case, including 1 and 3. It plays
		// five lines from 703, then two from 702 entering on the right.
		default:
			Dialogue(TextureDir.Left,TextureState.In,TextureSelect.Characters,"703");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0808001"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0808002"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0808003"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0808004"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0808005"), TextLocalization.Language.text("WP703"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Left,TextureState.Keep,TextureSelect.Characters,"703");
			Dialogue(TextureDir.Right,TextureState.In,TextureSelect.Characters,"702");
			yield return new WaitWhile(() => m_isTextureMove);
			Typewriter(TextLocalization.Language.text("Story0808006"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Typewriter(TextLocalization.Language.text("Story0808007"), TextLocalization.Language.text("WP702"));
			yield return new WaitWhile(() => m_isTypewriter);
			yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
			Dialogue(TextureDir.Right,TextureState.Keep,TextureSelect.Characters,"702");
			Dialogue(TextureDir.Left,TextureState.Out,TextureSelect.Characters,"703");
			Dialogue(TextureDir.Right,TextureState.Out,TextureSelect.Characters,"702");
			break;
		}
		// Clearing both text fields before the fade-out hides the last line and speaker name
		// during the fade, and the next scene's fade-in starts with empty fields.
		m_DialogName.text = string.Empty;
		m_DialogTxt.text = string.Empty;
		//淡出
		for (float i = 1; i > 0f; i -= Time.deltaTime)
		{
			// Mirrors the fade-in, lowering alpha from 1 by the frame's Time.deltaTime. It
			// likewise takes about a second and stalls while Time.timeScale is 0.
			m_StoryPrefab.alpha = i;
			yield return new WaitForEndOfFrame();
		}
		// The last loop value is still above 0, so alpha is set to exactly 0 before the panel is
		// switched off.
		m_StoryPrefab.alpha = 0f;
		// m_isPlay becomes false only here, after the text is cleared and the fade-out is done, so
		// code reading it during the fade sees it unchanged by this method.
		m_isPlay = false;
		// Deactivation comes last, so m_StoryPrefab is hidden only once its alpha has reached 0.
		m_StoryPrefab.SetActive(false);
	}
}
