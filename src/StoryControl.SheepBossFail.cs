/*
 * Plays one of eleven scripted dialogue scenes, picked at random, over the story overlay
 * m_StoryPrefab. The public entry points SheepBossFail and SheepBossKill first check the shared
 * m_isPlay flag and the story setting. If neither blocks them, they set m_isPlay, show the overlay
 * and start a coroutine with an index from 0 to 10. OnSheepBossFali fades the overlay in, then
 * runs the chosen scene by alternating Dialogue calls for portraits with Typewriter calls for
 * lines, waiting on m_isTextureMove and m_isTypewriter between steps. At the end it clears the
 * text, fades out, releases m_isPlay and hides the overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public partial class StoryControl : MonoBehaviour
{
    /// <summary>
    /// Starts a random scene from OnSheepBossFali unless one is already running or the story
    /// setting is on; calls made while blocked are dropped, not queued.
    /// </summary>
    public void SheepBossFail()
    {
        // m_isPlay is cleared only when the coroutine reaches its end, so this check keeps two
        // scenes from driving the same overlay and text fields at once.
        if (m_isPlay || SystemSettings.SettingData.instance.story) return;

        // The flag is set before the coroutine starts so that a second call in the same frame
        // already sees it as taken.
        m_isPlay = true;
        m_StoryPrefab.SetActive(true);
        // The int overload of Random.Range excludes its upper bound, so the index is 0 to 10;
        // cases 0 to 9 are listed and only 10 reaches default. The handle is kept in
        // m_NowPlayStory.
        m_NowPlayStory = StartCoroutine(OnSheepBossFali(Random.Range(0, 11)));
    }
    /// <summary>
    /// Takes the scene index and yields for each step, so the scene spreads over many frames. Each
    /// spoken line follows the same order: Dialogue brings in a portrait, the coroutine waits for
    /// m_isTextureMove, Typewriter shows a line, it waits for m_isTypewriter, then it pauses
    /// storySpeed seconds.
    /// </summary>
    IEnumerator OnSheepBossFali(int i_Random)
    {
        // The name is read once at the start, so every line in the scene uses the object that was
        // current when the coroutine began.
        string _sheepName = PxTapGameControl.instance.m_NowBakemono.name;

        // Raises alpha by the frame time each frame. At 60 frames per second, i grows by about
        // 0.0167 per frame and passes 1 after about 60 frames, so the fade-in takes about one
        // second whatever the frame rate.
        for (float i = 0; i < 1; i += Time.deltaTime)
        {
            m_StoryPrefab.alpha = i;
            yield return new WaitForEndOfFrame();
        }
        // The loop stops at the first i that is not below 1, and the last value written inside it
        // is still below 1, so alpha is set to exactly 1 here.
        m_StoryPrefab.alpha = 1;

        // Each case is one fixed scene. The ten listed cases and the default use separate
        // localization key groups, from Story0401 for case 0 up to Story0411 for the default.
        switch (i_Random)
        {
            // Reached only for index 10, about one call in eleven. The sheep speaks two lines on
            // the left, then character 703 enters on the right for two lines, and both leave
            // together.
            default:
                // The portrait lookup gets the name with "(Clone)" removed, while the Typewriter
                // calls below pass the full object name to the localization lookup.
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                // Waits until the portrait movement finishes, so the first line is not typed while
                // the portrait is still coming in.
                yield return new WaitWhile(() => m_isTextureMove);
                // The first argument is the localized line and the second is the localized speaker
                // name; the coroutine then waits for m_isTypewriter to clear before moving on.
                Typewriter(TextLocalization.Language.text("Story0411001"), TextLocalization.Language.text(_sheepName));
                yield return new WaitWhile(() => m_isTypewriter);
                // storySpeed is read again at each pause, so a change to that setting during a
                // scene applies to the next pause.
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0411002"), TextLocalization.Language.text(_sheepName));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                // The left portrait gets the Keep state before a second speaker enters on the
                // right; both stay on screen until the Out calls at the end of the case.
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));

                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0411003"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0411004"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "703");
                // The Out calls are not followed by a wait on m_isTextureMove, so the fade-out
                // below starts while the portraits are still leaving.
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "703");
                break;
            // Cases 9, 8, 2 and 1 use only the sheep portrait on the left and differ only in keys
            // and number of lines: three for case 9, one for case 8 and two each for cases 2 and
            // 1.
            case 9:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0410001"), TextLocalization.Language.text(_sheepName));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0410002"), TextLocalization.Language.text(_sheepName));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0410003"), TextLocalization.Language.text(_sheepName));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                break;
            case 8:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0409001"), TextLocalization.Language.text(_sheepName));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                break;
            // Cases 7, 5, 4 and 3 show a single numbered character on the left with one or two
            // lines, using its matching WP key as the speaker name.
            case 7:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0408001"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "701");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "701");
                break;
            // Character 702 speaks two lines on the left, then 701 enters on the right for one
            // line, and both leave at the end.
            case 6:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0407001"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0407002"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");

                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0407003"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");

                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "701");
                break;
            case 5:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0406001"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0406002"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "703");
                break;
            case 4:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0405001"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "703");
                break;
            case 3:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0404001"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0404002"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");
                break;
            case 2:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0403001"), TextLocalization.Language.text(_sheepName));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0403002"), TextLocalization.Language.text(_sheepName));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                break;
            case 1:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0402001"), TextLocalization.Language.text(_sheepName));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0402002"), TextLocalization.Language.text(_sheepName));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                break;
            // The only scene with three turns: 702 on the left, then 703 on the right, then 702
            // again.
            case 0:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0401001"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");

                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0401002"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "703");

                // The left portrait is already on screen, so it gets the Speaking state rather
                // than In before its second line; the wait on m_isTextureMove then covers that
                // change.
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0401003"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "703");
                break;
        }
        // Both text fields are emptied before the fade-out so no text from the last line stays on
        // the overlay while it fades.
        m_DialogName.text = string.Empty;
        m_DialogTxt.text = string.Empty;
        // Mirrors the fade-in, lowering alpha by the frame time from 1 until it is no longer above
        // 0, which also takes about one second.
        for (float i = 1; i > 0; i -= Time.deltaTime)
        {
            m_StoryPrefab.alpha = i;
            yield return new WaitForEndOfFrame();
        }
        // The last value in the loop is still above 0, so alpha is forced to exactly 0 before the
        // overlay is hidden.
        m_StoryPrefab.alpha = 0;
        // Clearing the flag here lets the next call to SheepBossFail or SheepBossKill start a
        // scene; if this coroutine is stopped before this line, the flag stays set.
        m_isPlay = false;
        m_StoryPrefab.SetActive(false);
    }
    /// <summary>
    /// Uses the same guard, flag, overlay and index range 0 to 10 as SheepBossFail, but runs
    /// OnSheepBossKill instead.
    /// </summary>
    public void SheepBossKill()
    {
        if (m_isPlay || SystemSettings.SettingData.instance.story) return;

        m_isPlay = true;
        m_StoryPrefab.SetActive(true);
        // The new handle replaces whatever was stored in m_NowPlayStory, which the guard above
        // only allows once no scene is running.
        m_NowPlayStory = StartCoroutine(OnSheepBossKill(Random.Range(0, 11)));
    }
}
