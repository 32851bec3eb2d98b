/*
 * Plays scripted story scenes on a panel (m_StoryPrefab). Each scene fades the panel in over about
 * a second and then runs a series of beats: Dialogue picks a portrait and starts a slide or tint
 * animation, Typewriter reveals a line one character at a time, and a pause follows. At the end
 * the scene fades the panel out, clears m_isPlay and deactivates the panel. Scenes and helpers
 * coordinate through shared state: the animation coroutines clear m_isTextureMove and
 * m_isTypewriter, and the scene waits on those flags with WaitWhile. m_PlayDir is written by each
 * Dialogue call and read by Typewriter, so the speaker's Dialogue call must come before that
 * speaker's line.
 */
using UnityEngine;
using System.Collections;

public partial class StoryControl : MonoBehaviour {

    /// <summary>
    /// 左右方位
    /// </summary>
    private enum TextureDir {
        /// <summary>
        /// Cast to int, these index the portrait arrays (Left → 0, Right → 1) and pick the side in
        /// TexturePosition, so changing their order swaps which widget each side drives.
        /// </summary>
        Left,
        Right
    }

    /// <summary>
    /// 角色或寵物或小羊
    /// </summary>
    private enum TextureSelect {
        /// <summary>
        /// Picks which widget array Dialogue and the animations use: Sheep sets a loaded Texture2D,
        /// while Characters and Pet set an atlas sprite name.
        /// </summary>
        Characters,
        Sheep,
        Pet
    }

    /// <summary>
    /// 狀態
    /// </summary>
    private enum TextureState {
        /// <summary>
        /// In slides a portrait from off-screen to its on-screen spot at full brightness; Out dims
        /// it and slides it off; Keep dims it and shrinks it to 0.85; Speaking brightens it and
        /// grows it back to 1.
        /// </summary>
        In,
        Out,
        Keep,
        Speaking
    }

    /// <summary>
    /// 顏色
    /// </summary>
    private struct TextureColor {
        /// <summary>
        /// Open is a plain white tint that shows the active speaker unchanged; Close multiplies
        /// colour by 0.3 to grey out portraits that are listening or leaving.
        /// </summary>
        public static Color Open = new Color(1f, 1f, 1f, 1f);
        public static Color Close = new Color(.3f, .3f, .3f, 1f);
    }

    /// <summary>
    /// 故事正在播嗎?
    /// </summary>
    public static bool GetIsPlayStory {
        // Reads m_isPlay on the static instance, which UnlockedHeroSheep sets and each scene
        // clears after its fade-out, so callers can tell whether a scene still owns the panel.
        get { return instance.m_isPlay; }
    }

    /// <summary>
    /// 限時商店劇情開始時
    /// </summary>
    /// <param name="i_Idx"></param>
    /// <returns></returns>
    IEnumerator OnTimelimitShopStory(int i_Idx) {
        // The current monster's object name is captured once. With "(Clone)" stripped it names the
        // sheep texture, and unstripped it is passed as the localization key for the speaker name.
        string _sheepName = PxTapGameControl.instance.m_NowBakemono.name;
        // Fade-in adds Time.deltaTime each frame, so it takes about one second whatever the frame
        // rate (about 60 frames at 60 fps). The loop exits without writing the last value, so the
        // alpha is then set to exactly 1.
        for (float i = 0; i < 1.0f;) {
            m_StoryPrefab.alpha = i;
            yield return new WaitForEndOfFrame();
            i += Time.deltaTime;
        }
        m_StoryPrefab.alpha = 1.0f;

        // i_Idx picks one of three scripts: 0, 1, or any other value, including negatives, which
        // uses the default branch.
        switch (i_Idx) {
            case 0:
                // Each beat follows the same order: Dialogue, wait until m_isTextureMove is false,
                // Typewriter, wait until m_isTypewriter is false, then pause for storySpeed
                // seconds before the next beat.
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, _sheepName.Replace( "(Clone)", string.Empty));
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0703001"), TextLocalization.Language.text( _sheepName ));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                // The current speaker is dimmed with Keep before the other side enters. Because
                // the last Dialogue call sets m_PlayDir, the next name label (WP701) is
                // right-aligned.
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0703002"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
                // The speakers swap: the right portrait dims and the left sheep brightens and
                // grows. The left call comes last, so the sheep's name is left-aligned.
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0703003"), TextLocalization.Language.text( _sheepName ));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

                // The same speaker continues, so there is no Dialogue call; the portraits,
                // m_PlayDir and the name alignment stay as they were.
                Typewriter(TextLocalization.Language.text("Story0703004"), TextLocalization.Language.text( _sheepName ));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                Dialogue(TextureDir.Right, TextureState.Speaking, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0703005"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

                Typewriter(TextLocalization.Language.text("Story0703006"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

                // These last calls are not awaited. The right-side Keep and Out coroutines run
                // together on the same widget, one scaling it and the other moving it, while the
                // fade-out below begins.
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "701");
                break;
            case 1:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0701001"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
                // Both sides use sprite 702 in this script, on separate widgets of the character
                // array.
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0701002"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
                // The scene waits here so the left character has slid off before the sheep, a
                // different widget on the same side, slides into that spot.
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);

                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0701003"), TextLocalization.Language.text( _sheepName ));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0701004"), TextLocalization.Language.text( _sheepName ));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                // Keep and Out start together on the same sheep widget, so it dims and shrinks
                // while it slides off.
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "702");
                break;
            default:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0702001"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0702002"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
                // The sheep enters on the right, so the sheep's name lines are right-aligned until
                // Dialogue targets the left again.
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0702003"), TextLocalization.Language.text( _sheepName ));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0702004"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Right, TextureState.Speaking, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0702005"), TextLocalization.Language.text( _sheepName ));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
                break;
        }

        // The name and text labels are cleared before the fade-out so no old line shows as the
        // panel fades.
        m_DialogName.text = string.Empty;
        m_DialogTxt.text = string.Empty;
        // Fade-out mirrors the fade-in: alpha falls by deltaTime each frame for about a second, is
        // snapped to 0, and only then are m_isPlay cleared and the panel turned off.
        for (float i = 1; i > 0;) {
            m_StoryPrefab.alpha = i;
            yield return new WaitForEndOfFrame();
            i -= Time.deltaTime;
        }
        m_StoryPrefab.alpha = 0;
        m_isPlay = false;

        m_StoryPrefab.SetActive( false );
    }

    /// <summary>
    /// 解鎖英雄羊
    /// </summary>
    public void UnlockedHeroSheep() {
        // Does nothing if a scene is already playing, if the story setting flag is on, or if
        // m_heroSheep is already set. Once it starts, the scene cannot start again while
        // m_heroSheep stays true.
        if ( m_isPlay || SystemSettings.SettingData.instance.story||m_heroSheep)
            return;

        // Both flags are set before the coroutine starts, so any further call in the same frame is
        // rejected by the guard above.
        m_heroSheep = true;
        m_isPlay = true;
        m_StoryPrefab.SetActive(true);
        // The coroutine handle is kept in m_NowPlayStory.
        m_NowPlayStory = StartCoroutine(OnUnlockedHeroSheep());
    }

    IEnumerator OnUnlockedHeroSheep() {

        // Fades in over about a second, as the shop scene does, then snaps the alpha to 1.
        for ( float i = 0; i < 1.0f; ) {
            m_StoryPrefab.alpha = i;
            yield return new WaitForEndOfFrame();
            i += Time.deltaTime;
        }
        m_StoryPrefab.alpha = 1.0f;

        // Five lines between portrait 702 on the left and 701 on the right, each using the same
        // Dialogue, wait, Typewriter, wait and pause order.
        Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");
        yield return new WaitWhile(() => m_isTextureMove);
        Typewriter(TextLocalization.Language.text("Story0901001"), TextLocalization.Language.text("WP702"));
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
        
        //--2
        Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
        Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "701");
        yield return new WaitWhile(() => m_isTextureMove);
        Typewriter(TextLocalization.Language.text("Story0901002"), TextLocalization.Language.text("WP701"));
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
        
        //--3
        Typewriter(TextLocalization.Language.text("Story0901003"), TextLocalization.Language.text("WP701"));
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
        
        //--4
        Typewriter(TextLocalization.Language.text("Story0901004"), TextLocalization.Language.text("WP701"));
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
        
        //--5
        Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
        Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "702");
        yield return new WaitWhile(() => m_isTextureMove);
        Typewriter(TextLocalization.Language.text("Story0901005"), TextLocalization.Language.text("WP702"));
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

        // Both exits start without waiting; the fade-out below runs while the portraits slide off.
        Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");
        Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "701");

        m_DialogName.text = string.Empty;
        m_DialogTxt.text = string.Empty;
        // Fades out over about a second, then clears m_isPlay and deactivates the panel.
        // m_heroSheep stays true.
        for ( float i = 1; i > 0; ) {
            m_StoryPrefab.alpha = i;
            yield return new WaitForEndOfFrame();
            i -= Time.deltaTime;
        }
        m_StoryPrefab.alpha = 0;
        m_isPlay = false;

        m_StoryPrefab.SetActive( false );
    }

    /// <summary>
    ///  Textrue的座標
    /// </summary>
    /// <param name="i_dir"></param>
    /// <param name="i_isIn"></param>
    /// <returns></returns>
    private Vector3 TexturePosition(TextureDir i_dir, bool i_isIn) {
        // Portraits rest at x = ±225 and hide at x = ±750, both at y = 380. For example, Left with
        // i_isIn true gives (-225, 380, 0), and Right with false gives (750, 380, 0).
        switch (i_dir) {
            case TextureDir.Left:
                if (i_isIn) return new Vector3(-225, 380, 0);
                else return new Vector3(-750, 380, 0);
            case TextureDir.Right:
                if (i_isIn) return new Vector3(225, 380, 0);
                else return new Vector3(750, 380, 0);
        }
        // Reached only by an enum value outside Left and Right, such as an out-of-range cast.
        return Vector3.zero;
    }

    /// <summary>
    /// 打字功能
    /// </summary>
    /// <param name="i_DialogueName"></param>
    /// <param name="i_Txt"></param>
    private void Typewriter(string i_Txt, string i_DialogueName) {
        // The flag is set before the coroutine starts and cleared by TypewriterAnim after the last
        // character. For an empty text the coroutine finishes in its first step, which runs at
        // once, so the flag is already false when this method returns.
        m_isTypewriter = true;
        // The name is aligned to the side of the most recent Dialogue call, not to the side of the
        // portrait that owns i_DialogueName.
        m_DialogName.alignment = (m_PlayDir == TextureDir.Left) ? NGUIText.Alignment.Left : NGUIText.Alignment.Right;
        m_DialogName.text = i_DialogueName;
        m_DialogTxt.text = string.Empty;
        StartCoroutine(TypewriterAnim(i_Txt));
    }

    IEnumerator TypewriterAnim(string i_Txt) {
        // Each character waits deltaTime times storySpeed, with deltaTime read at that moment. At
        // 60 fps (about 0.0167 s) and storySpeed 2, each character takes about 0.033 s, so 30
        // characters take about one second.
        for (int i = 0; i < i_Txt.Length; i++) {
            // Each step appends to the label's current text, which relies on Typewriter having
            // emptied the label first.
            string _oldTxt = m_DialogTxt.text;
            m_DialogTxt.text = _oldTxt + i_Txt[i];
            yield return new WaitForSeconds(Time.deltaTime * SystemSettings.SettingData.instance.storySpeed);
        }
        m_isTypewriter = false;
    }

    /// <summary>
    /// 對話圖片選取
    /// </summary>
    /// <param name="i_Dir">左右</param>
    /// <param name="i_State">進入 退出 保持</param>
    /// <param name="i_Select">角色或寵物</param>
    /// <param name="i_TextureName">圖名</param>
    private void Dialogue(TextureDir i_Dir, TextureState i_State, TextureSelect i_Select, string i_TextureName = "") {
        // Set before the animation starts and cleared by whichever animation coroutine reaches its
        // end, so this one flag covers every portrait animation that is running.
        m_isTextureMove = true;

        // An empty name keeps the sprite or texture already on the widget and only plays the
        // animation.
        if (i_TextureName != string.Empty) {
            switch (i_Select) {
                case TextureSelect.Characters:
                    m_DialogueCharacters[(int)i_Dir].spriteName = i_TextureName;
                    break;
                case TextureSelect.Sheep:
                    // The sheep texture is loaded by path under Resources/SVN_Art_PNG.
                    // Resources.Load returns null when nothing is found, which leaves the widget
                    // with no texture.
                    m_DialogueSheep[(int)i_Dir].mainTexture = Resources.Load<Texture2D>("SVN_Art_PNG/" + i_TextureName);
                    break;
                case TextureSelect.Pet:
                    m_DialoguePet[(int)i_Dir].spriteName = i_TextureName;
                    break;
            }
        }

        // Written on every call, including Keep and Out, so the last call in a group decides how
        // Typewriter aligns the next name.
        m_PlayDir = i_Dir;
        // StartCoroutine runs each animation at once up to its first yield, so the colour and
        // start position change within this call.
        switch (i_State) {
            case TextureState.In:
                StartCoroutine(TextureIn(i_Dir, i_Select));
                break;
            case TextureState.Out:
                StartCoroutine(TextureOut(i_Dir, i_Select));
                break;
            case TextureState.Keep:
                StartCoroutine(TextureKeep(i_Dir, i_Select));
                break;
            case TextureState.Speaking:
                StartCoroutine(TextureSpeaking(i_Dir, i_Select));
                break;
        }
    }

    IEnumerator TextureIn(TextureDir i_Dir, TextureSelect i_Select) {
        // Moves by a fixed m_TextureSpeed units per frame, with no deltaTime scaling. For example,
        // the 525-unit trip from 750 to 225 at speed 25 takes 21 frames. m_TextureSpeed must be
        // positive; at zero the portrait never moves and the flag is never cleared.
        switch (i_Select) {
            case TextureSelect.Characters:
                NguiUtil.SetColor(m_DialogueCharacters[(int)i_Dir], TextureColor.Open);
                m_DialogueCharacters[(int)i_Dir].transform.localScale = Vector3.one;
                // Scale and position are reset before the slide, so a portrait left shrunk or
                // on-screen by earlier calls always enters from off-screen at full size.
                m_DialogueCharacters[(int)i_Dir].transform.localPosition = TexturePosition(i_Dir, false);

                // Vector3.MoveTowards lands exactly on the target once it is within one step, so
                // this comparison ends the loop.
                while (m_DialogueCharacters[(int)i_Dir].transform.localPosition != TexturePosition(i_Dir, true)) {
                    Vector3 _nowPos = m_DialogueCharacters[(int)i_Dir].transform.localPosition;
                    m_DialogueCharacters[(int)i_Dir].transform.localPosition = Vector3.MoveTowards(_nowPos, TexturePosition(i_Dir, true), m_TextureSpeed);
                    yield return new WaitForEndOfFrame();
                }
                break;
            case TextureSelect.Sheep:
                NguiUtil.SetColor(m_DialogueSheep[(int)i_Dir], TextureColor.Open);
                m_DialogueSheep[(int)i_Dir].transform.localScale = Vector3.one;
                m_DialogueSheep[(int)i_Dir].transform.localPosition = TexturePosition(i_Dir, false);

                while (m_DialogueSheep[(int)i_Dir].transform.localPosition != TexturePosition(i_Dir, true)) {
                    Vector3 _nowPos = m_DialogueSheep[(int)i_Dir].transform.localPosition;
                    m_DialogueSheep[(int)i_Dir].transform.localPosition = Vector3.MoveTowards(_nowPos, TexturePosition(i_Dir, true), m_TextureSpeed);
                    yield return new WaitForEndOfFrame();
                }
                break;
            case TextureSelect.Pet:
                NguiUtil.SetColor(m_DialoguePet[(int)i_Dir], TextureColor.Open);
                m_DialoguePet[(int)i_Dir].transform.localScale = Vector3.one;
                m_DialoguePet[(int)i_Dir].transform.localPosition = TexturePosition(i_Dir, false);
                // Before the slide, pet sprites are sized by name: the first list gets 400×400,
                // the second gets 256×256, and every other name gets 500×500.
                if (m_DialoguePet[(int)i_Dir].spriteName == "PT001" ||
                    m_DialoguePet[(int)i_Dir].spriteName == "PT003" ||
                    m_DialoguePet[(int)i_Dir].spriteName == "PT007" ||
                    m_DialoguePet[(int)i_Dir].spriteName == "PT008" ||
                    m_DialoguePet[(int)i_Dir].spriteName == "PT019" ||
                    m_DialoguePet[(int)i_Dir].spriteName == "PT022" ||
                    m_DialoguePet[(int)i_Dir].spriteName == "PT006"||
                    m_DialoguePet[(int)i_Dir].spriteName == "PT016" ||
                    m_DialoguePet[(int)i_Dir].spriteName == "PT029")
                {
                    m_DialoguePet[(int)i_Dir].width = 400;
                    m_DialoguePet[(int)i_Dir].height = 400;
                }
                else if( m_DialoguePet[(int)i_Dir].spriteName == "PT004" ||
                    m_DialoguePet[(int)i_Dir].spriteName == "PT005" ||
                    m_DialoguePet[(int)i_Dir].spriteName == "PT011"||
                    m_DialoguePet[(int)i_Dir].spriteName == "PT015" ||m_DialoguePet[(int)i_Dir].spriteName == "PT023"||m_DialoguePet[(int)i_Dir].spriteName == "PT028")
                {
                    m_DialoguePet[(int)i_Dir].width = 256;
                    m_DialoguePet[(int)i_Dir].height = 256;
                }
                else
                {
                    m_DialoguePet[(int)i_Dir].width = 500;
                    m_DialoguePet[(int)i_Dir].height = 500;
                }

                while (m_DialoguePet[(int)i_Dir].transform.localPosition != TexturePosition(i_Dir, true)) {
                    Vector3 _nowPos = m_DialoguePet[(int)i_Dir].transform.localPosition;
                    m_DialoguePet[(int)i_Dir].transform.localPosition = Vector3.MoveTowards(_nowPos, TexturePosition(i_Dir, true), m_TextureSpeed);
                    yield return new WaitForEndOfFrame();
                }
                break;
        }
        // Cleared after whichever branch ran; an unknown TextureSelect value ends the animation at
        // once.
        m_isTextureMove = false;
    }

    /// <summary>
    /// Dims the portrait and first snaps it to its on-screen spot, so a portrait that was not there
    /// jumps to it before sliding off at m_TextureSpeed per frame.
    /// </summary>
    IEnumerator TextureOut(TextureDir i_Dir, TextureSelect i_Select) {
        switch (i_Select) {
            case TextureSelect.Characters:
                NguiUtil.SetColor(m_DialogueCharacters[(int)i_Dir], TextureColor.Close);
                m_DialogueCharacters[(int)i_Dir].transform.localPosition = TexturePosition(i_Dir, true);

                while (m_DialogueCharacters[(int)i_Dir].transform.localPosition != TexturePosition(i_Dir, false)) {
                    Vector3 _nowPos = m_DialogueCharacters[(int)i_Dir].transform.localPosition;
                    m_DialogueCharacters[(int)i_Dir].transform.localPosition = Vector3.MoveTowards(_nowPos, TexturePosition(i_Dir, false), m_TextureSpeed);
                    yield return new WaitForEndOfFrame();
                }
                break;
            case TextureSelect.Sheep:
                NguiUtil.SetColor(m_DialogueSheep[(int)i_Dir], TextureColor.Close);
                m_DialogueSheep[(int)i_Dir].transform.localPosition = TexturePosition(i_Dir, true);

                while (m_DialogueSheep[(int)i_Dir].transform.localPosition != TexturePosition(i_Dir, false)) {
                    Vector3 _nowPos = m_DialogueSheep[(int)i_Dir].transform.localPosition;
                    m_DialogueSheep[(int)i_Dir].transform.localPosition = Vector3.MoveTowards(_nowPos, TexturePosition(i_Dir, false), m_TextureSpeed);
                    yield return new WaitForEndOfFrame();
                }
                break;
            case TextureSelect.Pet:
                NguiUtil.SetColor(m_DialoguePet[(int)i_Dir], TextureColor.Close);
                m_DialoguePet[(int)i_Dir].transform.localPosition = TexturePosition(i_Dir, true);

                while (m_DialoguePet[(int)i_Dir].transform.localPosition != TexturePosition(i_Dir, false)) {
                    Vector3 _nowPos = m_DialoguePet[(int)i_Dir].transform.localPosition;
                    m_DialoguePet[(int)i_Dir].transform.localPosition = Vector3.MoveTowards(_nowPos, TexturePosition(i_Dir, false), m_TextureSpeed);
                    yield return new WaitForEndOfFrame();
                }
                break;
        }
        m_isTextureMove = false;
    }

    /// <summary>
    /// Dims the portrait and shrinks x and y from 1 toward 0.85 by deltaTime per frame, taking
    /// about 0.15 s. It then sets the scale to 0.85 on all three axes, including z, which the loop
    /// held at 1.
    /// </summary>
    IEnumerator TextureKeep(TextureDir i_Dir, TextureSelect i_Select) {
        switch (i_Select) {
            case TextureSelect.Characters:
                NguiUtil.SetColor(m_DialogueCharacters[(int)i_Dir], TextureColor.Close);
                for (float i = 1; i > .85f; ) {
                    m_DialogueCharacters[(int)i_Dir].transform.localScale = new Vector3(i, i, 1);
                    yield return new WaitForEndOfFrame();
                    i -= Time.deltaTime;
                }
                m_DialogueCharacters[(int)i_Dir].transform.localScale = new Vector3(.85f, .85f, .85f);
                break;
            case TextureSelect.Sheep:
                NguiUtil.SetColor(m_DialogueSheep[(int)i_Dir], TextureColor.Close);
                for (float i = 1; i > .85f; ) {
                    m_DialogueSheep[(int)i_Dir].transform.localScale = new Vector3(i, i, 1);
                    yield return new WaitForEndOfFrame();
                    i -= Time.deltaTime;
                }
                m_DialogueSheep[(int)i_Dir].transform.localScale = new Vector3(.85f, .85f, .85f);
                break;
            case TextureSelect.Pet:
                NguiUtil.SetColor(m_DialoguePet[(int)i_Dir], TextureColor.Close);
                for (float i = 1; i > .85f; ) {
                    m_DialoguePet[(int)i_Dir].transform.localScale = new Vector3(i, i, 1);
                    yield return new WaitForEndOfFrame();
                    i -= Time.deltaTime;
                }
                m_DialoguePet[(int)i_Dir].transform.localScale = new Vector3(.85f, .85f, .85f);
                break;
        }
        m_isTextureMove = false;
    }

    /// <summary>
    /// The reverse of Keep: brightens the portrait and grows it from 0.85 back to 1 over about 0.15
    /// s, then sets the scale to exactly one on all axes. It does not move the portrait, so it
    /// assumes the portrait is already on-screen.
    /// </summary>
    IEnumerator TextureSpeaking(TextureDir i_Dir, TextureSelect i_Select) {
        switch (i_Select) {
            case TextureSelect.Characters:
                NguiUtil.SetColor(m_DialogueCharacters[(int)i_Dir], TextureColor.Open);
                for (float i = .85f; i < 1; ) {
                    m_DialogueCharacters[(int)i_Dir].transform.localScale = new Vector3(i, i, 1);
                    yield return new WaitForEndOfFrame();
                    i += Time.deltaTime;
                }
                m_DialogueCharacters[(int)i_Dir].transform.localScale = Vector3.one;
                break;
            case TextureSelect.Sheep:
                NguiUtil.SetColor(m_DialogueSheep[(int)i_Dir], TextureColor.Open);
                for (float i = .85f; i < 1; ) {
                    m_DialogueSheep[(int)i_Dir].transform.localScale = new Vector3(i, i, 1);
                    yield return new WaitForEndOfFrame();
                    i += Time.deltaTime;
                }
                m_DialogueSheep[(int)i_Dir].transform.localScale = Vector3.one;
                break;
            case TextureSelect.Pet:
                NguiUtil.SetColor(m_DialoguePet[(int)i_Dir], TextureColor.Open);
                for (float i = 0.85f; i < 1; ) {
                    m_DialoguePet[(int)i_Dir].transform.localScale = new Vector3(i, i, 1);
                    yield return new WaitForEndOfFrame();
                    i += Time.deltaTime;
                }
                m_DialoguePet[(int)i_Dir].transform.localScale = Vector3.one;
                break;
        }
        m_isTextureMove = false;
    }
}
