/*
 * Plays scripted conversation scenes on an NGUI dialogue panel. A public entry method takes the
 * m_isPlay lock, activates the panel and starts a scene coroutine, keeping its handle. Each scene
 * fades the panel in over about a second, moves portraits with Dialogue, shows localized lines
 * with Typewriter, and waits on the m_isTextureMove and m_isTypewriter flags plus the storySpeed
 * setting between steps. It then clears the text, sends out portraits still at their shown
 * positions, fades out and releases the lock. The skip button stops the stored coroutine and runs
 * one shared exit sequence instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//2016/12/21

public partial class StoryControl : MonoBehaviour
{
	// 立繪用(丹尼爾/比利)
    public UISprite[] m_DialogueCharacters;
	// 立繪用(小綿羊)
    public UITexture[] m_DialogueSheep;
	// 立繪用(寵物)
    public UISprite[] m_DialoguePet;
	// 対話用文字列
    public UILabel m_DialogName;
    /// <summary>
    /// Both labels are cleared at the end of every scene and on skip, so the next scene opens with
    /// blank name and text.
    /// </summary>
    public UILabel m_DialogTxt;
	// スキップボタン
    public GameObject m_DialogSkipBtn;
	// 発展記事対話Widget
    public UIWidget m_StoryPrefab;

	// 進捗関連フラグ
	public static bool m_isGiamia		= false; // 盗んだのか？？
	/// <summary>
	/// These played-once flags are static, so every StoryControl shares them and they keep their
	/// values across scene loads for the life of the process. Each entry method sets its flag
	/// before starting its coroutine, so a skipped scene still counts as played.
	/// </summary>
	public static bool m_isKing			= false; // 記者かキング様か
	public static bool m_isLeprechaunas	= false; // リプレコーナ
	public static bool m_isEllas		= false; // 小綿羊
	public static bool m_isMars			= false; // 加工場
	public static bool m_isRiteteya		= false;
	public static bool m_isDemitol		= false;
	public static bool m_isNivian		= false;
	public static bool m_isWP701		= false;
	public static bool m_isWP702		= false;
	public static bool m_isWP703		= false;

	public float m_TextureSpeed = 20f;

	public static bool m_heroSheep;

	private TextureDir m_PlayDir;

	/// <summary>
	/// Set by an entry method and cleared only at the end of a scene coroutine or of SkipAnimation.
	/// While it is true, every entry method returns without starting anything.
	/// </summary>
	private bool m_isPlay;		  // 現在対話中か？
	/// <summary>
	/// The scene coroutines poll this flag and m_isTypewriter every frame with WaitWhile, so
	/// whatever sets one to true must set it back to false, or the scene stalls at that step.
	/// </summary>
	private bool m_isTextureMove; // 現在立絵移動中か？
	private bool m_isTypewriter;  // 現在文字描画中か？

	/// <summary>
	/// Handle of the running scene coroutine, kept so OnSkipClick can stop it; OnSkipClick sets it
	/// back to null.
	/// </summary>
	private Coroutine m_NowPlayStory;

	/// <summary>
	/// Assigned in Awake, so when several StoryControl components exist, the one that woke last is
	/// the one reachable here.
	/// </summary>
	public static StoryControl instance = null;

	// 起動時処理
    void Awake()
    {
		instance = this;

		// スキップボタンのコールバックを生成
		UIEventListener.Get(m_DialogSkipBtn).onClick = OnSkipClick;

		// 非表示処理
        m_DialogueCharacters[0].transform.localPosition = TexturePosition(TextureDir.Left, false);
        // Every portrait is parked at the position TexturePosition returns for false on its own
        // side, with the Close colour. SkipAnimation's comparisons treat that position as off
        // stage, so no portrait counts as present until a scene brings it in.
        NguiUtil.SetColor(m_DialogueCharacters[0], TextureColor.Close);

        m_DialogueCharacters[1].transform.localPosition = TexturePosition(TextureDir.Right, false);
        NguiUtil.SetColor(m_DialogueCharacters[1], TextureColor.Close);

        m_DialogueSheep[0].transform.localPosition = TexturePosition(TextureDir.Left, false);
        NguiUtil.SetColor(m_DialogueSheep[0], TextureColor.Close);

        m_DialogueSheep[1].transform.localPosition = TexturePosition(TextureDir.Right, false);
        NguiUtil.SetColor(m_DialogueSheep[1], TextureColor.Close);

        m_DialoguePet[0].transform.localPosition = TexturePosition(TextureDir.Left, false);
        NguiUtil.SetColor(m_DialoguePet[0], TextureColor.Close);

        m_DialoguePet[1].transform.localPosition = TexturePosition(TextureDir.Right, false);
        NguiUtil.SetColor(m_DialoguePet[1], TextureColor.Close);

		// 各文字列初期化
		m_DialogTxt.text  = string.Empty;
		m_DialogName.text = string.Empty;

		// prefab自体も非表示
        if (m_StoryPrefab.gameObject.activeInHierarchy)
        {
            // activeInHierarchy is also false when a parent is inactive; in that case the panel's
            // own active state is left as it is.
            m_StoryPrefab.SetActive(false);
        }
    }

	/////////////////////////////////////////////////////////////
	////////////////// スキップ処理関連//////////////////////////
	/////////////////////////////////////////////////////////////

	// 送りボタンをクリック
	void OnSkipClick(GameObject go)
	{
		// ストーリー再生中でなければ何もしない
		if (m_NowPlayStory == null)
			return;

		// コルーチンを止める
		StopCoroutine(m_NowPlayStory);

		// 会話時処理をスキップ
		m_NowPlayStory = null;

		// 退場処理
		StartCoroutine(SkipAnimation());
	}

	// スキップ時の退場処理
    IEnumerator SkipAnimation()
	{
		// 移動してるなら移動が終わるまで待つ
        yield return new WaitWhile(()=> m_isTextureMove);

		// まだ居るなら退場
		if (m_DialogueCharacters[0].transform.localPosition.x > TexturePosition(TextureDir.Left, false).x)
            Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, string.Empty);

		// A left slot counts as still on stage while its x is greater than the off-stage left x,
		// and a right slot while its x is less than the off-stage right x. A portrait caught
		// part-way through an entrance is therefore also sent out.
		if (m_DialogueCharacters[1].transform.localPosition.x < TexturePosition(TextureDir.Right, false).x)
            Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, string.Empty);

        // Pets and sheep get the same test because a skip can come during any scene, whichever
        // portrait set it uses.
        if (m_DialoguePet[0].transform.localPosition.x > TexturePosition(TextureDir.Left, false).x)
            Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Pet, string.Empty);

        if (m_DialoguePet[1].transform.localPosition.x < TexturePosition(TextureDir.Right, false).x)
            Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Pet, string.Empty);

        if (m_DialogueSheep[0].transform.localPosition.x > TexturePosition(TextureDir.Left, false).x)
            Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, string.Empty);

        if (m_DialogueSheep[1].transform.localPosition.x < TexturePosition(TextureDir.Right, false).x)
            Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Sheep, string.Empty);

		// Wiget自体を徐々に消す
        for (float i = m_StoryPrefab.alpha; i > 0f; i -=Time.deltaTime)
        {
            // The fade starts from the panel's current alpha, so a skip during the fade-in gives a
            // shorter fade-out. Each frame subtracts Time.deltaTime; from 1 at 60 fps that is
            // about 60 frames, roughly one second.
            m_StoryPrefab.alpha = i;

            // The loop exits once the value is zero or below, so the last alpha written can still
            // be a small positive number; the next line forces it to exactly 0.
            yield return new WaitForEndOfFrame();
        }

		// 完全に消し消去
        m_StoryPrefab.alpha = 0f;

		// The text is cleared only after the fade, so the last line stays readable while the panel
		// dims.
		m_DialogName.text = string.Empty;
        m_DialogTxt.text = string.Empty;

		// 全体処理終了
        m_isPlay = false;
        // The lock is released before the panel is hidden, and only now, so no new scene can start
        // during the skip exit.
        m_StoryPrefab.SetActive(false);
	}

	/////////////////////////////////////////////////////////////
	/////////////// ストーリー処理///////////////////////////////
	/////////////////////////////////////////////////////////////

	// ムービー後のストーリー
    public void ForeverCloseStory()
    {
		// 再生中なら再生しない
        if (m_isPlay)
			return;

		// プレイ
        m_isPlay = true;
        // Unlike the artifact scenes, this entry checks neither a played flag nor the story
        // setting, so it runs again whenever m_isPlay is false.
        m_StoryPrefab.SetActive(true);

        // The handle is stored so the skip button can stop this scene part-way.
        m_NowPlayStory = StartCoroutine(OnForeverCloseStory());
    }
        
	// ムービー後のストーリー再生
    IEnumerator OnForeverCloseStory()
    {
        // The fade-in adds Time.deltaTime each frame; at 30 fps that is about 0.033 per step, so
        // about 30 frames. The loop stops below 1, which is why alpha is set to exactly 1
        // afterwards.
        for (float i = 0f; i < 1f; i += Time.deltaTime)
        {
            m_StoryPrefab.alpha = i;

            yield return new WaitForEndOfFrame();
        }

        m_StoryPrefab.alpha = 1f;

        // The first portrait slides into the left character slot with code "701". Nothing is typed
        // until the move ends.
        Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "701");

        yield return new WaitWhile(()=> m_isTextureMove);

		// Typewriter gets the localized text for key Story0101001 and for key WP701. The next step
		// waits for m_isTypewriter to clear.
		Typewriter(TextLocalization.Language.text("Story0101001"), TextLocalization.Language.text("WP701"));

        yield return new WaitWhile(() => m_isTypewriter);
        // The pause after each line is read from the settings at every wait, so a change to
        // storySpeed takes effect from the next line.
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		Typewriter(TextLocalization.Language.text("Story0101002"), TextLocalization.Language.text("WP701"));

        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// ビリー登場
        Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "701");
		// The left portrait is set to Keep in the same frame as the right one enters, and the
		// following WaitWhile covers both moves.
		Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "702");

		yield return new WaitWhile(() => m_isTextureMove);

		Typewriter(TextLocalization.Language.text("Story0101003"), TextLocalization.Language.text("WP702"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 左側強調
		Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
		// Each change of speaker first sets the other side to Keep and then marks the new speaker
		// Speaking. The line that follows waits until any portrait movement has finished.
		Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "701");

		yield return new WaitWhile(() => m_isTextureMove);

		Typewriter(TextLocalization.Language.text("Story0101004"), TextLocalization.Language.text("WP701"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// ビリー強調
		Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "701");
		Dialogue(TextureDir.Right, TextureState.Speaking, TextureSelect.Characters, "702");

		yield return new WaitWhile(() => m_isTextureMove);

		Typewriter(TextLocalization.Language.text("Story0101005"), TextLocalization.Language.text("WP702"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		Typewriter(TextLocalization.Language.text("Story0101006"), TextLocalization.Language.text("WP702"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 左側強調
		Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
		Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "701");

		yield return new WaitWhile(() => m_isTextureMove);

		Typewriter(TextLocalization.Language.text("Story0101007"), TextLocalization.Language.text("WP701"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		Typewriter(TextLocalization.Language.text("Story0101008"), TextLocalization.Language.text("WP701"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 左側待機
		Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "701");

		// コメント消去
        m_DialogName.text = string.Empty;
        // The text is cleared before the exits, so no stale line shows while portraits leave.
        m_DialogTxt.text = string.Empty;

		// 退場処理
		if (m_DialogueCharacters[0].transform.localPosition == TexturePosition(TextureDir.Left, true))
			Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "701");

		// A portrait is sent out only if it sits at the shown position TexturePosition returns for
		// true; Unity's Vector3 == allows a tiny tolerance. Nothing waits for these exit moves, so
		// they run alongside the fade-out below.
		if (m_DialogueCharacters[1].transform.localPosition == TexturePosition(TextureDir.Right, true))
            Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "702");

		// 終了処理
        for (float i = 1f; i > 0f; i -= Time.deltaTime)
        {
            // The fade-out runs from 1 down by Time.deltaTime per frame, about one second.
            m_StoryPrefab.alpha = i;

            yield return new WaitForEndOfFrame();
        }

        m_StoryPrefab.alpha = 0f;

        // The lock is released only after the panel is fully transparent, so a new scene cannot
        // start on top of a fading one.
        m_isPlay = false;
        m_StoryPrefab.SetActive(false);
    }

	// 秘宝ギャミア
	public void ArtiFactGiamiaStory()
	{
		// The entry returns at once if a scene is playing, if this scene has already played, or if
		// the story setting is true. For example, with m_isGiamia already true from an earlier
		// call, nothing happens.
		if (m_isPlay || m_isGiamia || SystemSettings.SettingData.instance.story)
			return;

		// The flag is set before the coroutine starts, so a skip does not let this scene play
		// again.
		m_isGiamia  = true; //再生済み

		m_isPlay = true;
		m_StoryPrefab.SetActive(true);

		m_NowPlayStory = StartCoroutine(OnGiamiaStory());
	}

	// 秘宝ギャミア再生
	IEnumerator OnGiamiaStory()
	{
		// The fade-in works as in OnForeverCloseStory: about one second, then alpha is set to
		// exactly 1.
		for (float i = 0f; i < 1f; i += Time.deltaTime)
		{
			m_StoryPrefab.alpha = i;

			yield return new WaitForEndOfFrame();
		}

		m_StoryPrefab.alpha = 1f;

		// ビリー
		Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");

		yield return new WaitWhile(()=> m_isTextureMove);

		// Billy's line uses key Story0601001 with the name key WP702, which matches the "702"
		// portrait code entered just above.
		Typewriter(TextLocalization.Language.text("Story0601001"), TextLocalization.Language.text("WP702"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// ダニ登場
		Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
		// The right slot enters with code "703" while the left is held with Keep.
		Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "703");

		yield return new WaitWhile(()=> m_isTextureMove);

		Typewriter(TextLocalization.Language.text("Story0601002"), TextLocalization.Language.text("WP703"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// ビリー強調
		Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "703");
		// The speaker returns to the left: the right side is set to Keep first, then the left is
		// marked Speaking.
		Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "702");

		yield return new WaitWhile(()=> m_isTextureMove);

		Typewriter(TextLocalization.Language.text("Story0601003"), TextLocalization.Language.text("WP702"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// Two lines by the same speaker follow each other with no Dialogue call between them, so
		// the portraits stay where they are.
		Typewriter(TextLocalization.Language.text("Story0601004"), TextLocalization.Language.text("WP702"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// ビリー去り
		Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");

		// コメント消去
		m_DialogName.text = string.Empty;
		m_DialogTxt.text  = string.Empty;

		// 退場処理
		if(m_DialogueCharacters[0].transform.localPosition == TexturePosition(TextureDir.Left, true))
			Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");

		// The right portrait was entered with "703", so its exit is also called with "703".
		if (m_DialogueCharacters[1].transform.localPosition == TexturePosition(TextureDir.Right, true))
			Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "703");

		// The fade-out here has the same one-second shape as in the other scenes.
		for (float i = 1f; i > 0f; i -= Time.deltaTime)
		{
			m_StoryPrefab.alpha = i;

			yield return new WaitForEndOfFrame();
		}

		m_StoryPrefab.alpha = 0f;

		m_isPlay = false;
		m_StoryPrefab.SetActive(false);
    }

	// 秘宝王様強盗事件
	public void ArtiFactKingStory()
	{
		// This is the same gate as the other artifact scenes, keyed on m_isKing.
		if (m_isPlay || m_isKing || SystemSettings.SettingData.instance.story)
			return;

		// Setting the flag before the coroutine starts means even a skipped run counts as played.
		m_isKing = true; //再生済み

		m_isPlay = true;
		m_StoryPrefab.SetActive(true);

		m_NowPlayStory = StartCoroutine(OnKingStory());
	}

	// 秘宝王様再生
	IEnumerator OnKingStory()
	{
		for (float i = 0f; i < 1f; i += Time.deltaTime)
		{
			m_StoryPrefab.alpha = i;

			yield return new WaitForEndOfFrame();
		}

		m_StoryPrefab.alpha = 1f;
		
		// ビリー
		Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");

		yield return new WaitWhile(()=> m_isTextureMove);

		Typewriter(TextLocalization.Language.text("Story0602001"), TextLocalization.Language.text("WP702"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 王様登場
		Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
		// The right slot enters with "701", the code ForeverCloseStory put on the left, so slot
		// side and portrait code are chosen independently.
		Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "701");

		yield return new WaitWhile(()=> m_isTextureMove);

		Typewriter(TextLocalization.Language.text("Story0602002"), TextLocalization.Language.text("WP701"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// 王様去り
		Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");

		// コメント消去
		m_DialogName.text = string.Empty;
		m_DialogTxt.text  = string.Empty;

		// 退場処理
		if (m_DialogueCharacters[0].transform.localPosition == TexturePosition(TextureDir.Left, true))
			Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");

		// The exit uses the same code the right slot entered with, "701".
		if (m_DialogueCharacters[1].transform.localPosition == TexturePosition(TextureDir.Right, true))
            Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "701");

		// 終了処理
		for (float i = 1f; i > 0f; i -= Time.deltaTime)
        {
            m_StoryPrefab.alpha = i;

            yield return new WaitForEndOfFrame();
        }

        m_StoryPrefab.alpha = 0f;

        m_isPlay = false;
        m_StoryPrefab.SetActive(false);
        
    }

	// 秘宝リプレコーナ
    public void ArtiFactLeprechaunasStory()
    {
        // The gate is keyed on m_isLeprechaunas, with the same lock and setting checks as the
        // other artifact scenes.
        if (m_isPlay || m_isLeprechaunas || SystemSettings.SettingData.instance.story)
            return;

		// The flag is set before the coroutine starts, so a skipped run is still marked as played.
		m_isLeprechaunas = true; //再生済み

        m_isPlay = true;
        m_StoryPrefab.SetActive(true);

        m_NowPlayStory = StartCoroutine(OnLeprechaunasStory());
    }

    /// <summary>
    /// The scene opens with "703" on the left and brings "702" in on the right, two lines in all,
    /// with the usual fades and exits.
    /// </summary>
    IEnumerator OnLeprechaunasStory()
    {
        for (float i = 0f; i < 1f; i += Time.deltaTime)
        {
            m_StoryPrefab.alpha = i;

            yield return new WaitForEndOfFrame();
        }

        m_StoryPrefab.alpha = 1f;
        
		// ダニ
        Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "703");

        yield return new WaitWhile(()=> m_isTextureMove);

		Typewriter(TextLocalization.Language.text("Story0603001"), TextLocalization.Language.text("WP703"));
        
        yield return new WaitWhile(() => m_isTypewriter);
        yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// ビリー登場
        Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
		// The left is held with Keep while the right slot enters, and the next line waits for that
		// move.
		Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "702");

		yield return new WaitWhile(()=> m_isTextureMove);

		Typewriter(TextLocalization.Language.text("Story0603002"), TextLocalization.Language.text("WP702"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// ビリー去り
		Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");

		// コメント消去
        m_DialogName.text = string.Empty;
        m_DialogTxt.text = string.Empty;

		// 退場処理
		if (m_DialogueCharacters[0].transform.localPosition == TexturePosition(TextureDir.Left, true))
			Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "703");

		// The right slot entered with "702", so that code is passed for its exit.
		if (m_DialogueCharacters[1].transform.localPosition == TexturePosition(TextureDir.Right, true))
            Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "702");

        for (float i = 1f; i > 0f; i -= Time.deltaTime)
        {
            m_StoryPrefab.alpha = i;

            yield return new WaitForEndOfFrame();
        }

        m_StoryPrefab.alpha = 0f;

        m_isPlay = false;
        m_StoryPrefab.SetActive(false);
    }

	// 秘宝小綿羊
	public void ArtiFactEllasStory()
	{
		// The gate is keyed on m_isEllas, with the same lock and setting checks as the other
		// artifact scenes.
		if (m_isPlay || m_isEllas || SystemSettings.SettingData.instance.story)
			return;

		// The flag is set before the coroutine starts, so a skipped run is still marked as played.
		m_isEllas = true; //再生済み

		m_isPlay = true;
		m_StoryPrefab.SetActive(true);

		m_NowPlayStory = StartCoroutine(OnEllasStory());
	}

	// 秘宝小綿羊再生
	IEnumerator OnEllasStory()
	{
		for (float i = 0f; i < 1f; i += Time.deltaTime)
		{
			m_StoryPrefab.alpha = i;

			yield return new WaitForEndOfFrame();
		}

		m_StoryPrefab.alpha = 1f;
		
		// ダニ登場
		Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "703");

		yield return new WaitWhile(()=> m_isTextureMove);

		// Five lines follow from the single left portrait, each waiting for the typing and then
		// the storySpeed pause before the next.
		Typewriter(TextLocalization.Language.text("Story0604001"), TextLocalization.Language.text("WP703"));
        
		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// ダニ続き
		Typewriter(TextLocalization.Language.text("Story0604002"), TextLocalization.Language.text("WP703"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// ダニ続き
		Typewriter(TextLocalization.Language.text("Story0604003"), TextLocalization.Language.text("WP703"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// ダニ続き
		Typewriter(TextLocalization.Language.text("Story0604004"), TextLocalization.Language.text("WP703"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// ダニ続き
		Typewriter(TextLocalization.Language.text("Story0604005"), TextLocalization.Language.text("WP703"));

		yield return new WaitWhile(() => m_isTypewriter);
		yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);

		// ダニ去り
		Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");

		// コメント消去
		m_DialogName.text = string.Empty;
		m_DialogTxt.text  = string.Empty;

		// 退場処理
		if (m_DialogueCharacters[0].transform.localPosition == TexturePosition(TextureDir.Left, true))
			Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "703");

		// Only the left slot is brought in during this scene, so the right-side exit runs only if
		// that slot already sits at its shown position.
		if (m_DialogueCharacters[1].transform.localPosition == TexturePosition(TextureDir.Right, true))
			Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "703");

		for (float i = 1f; i > 0f; i -= Time.deltaTime)
		{
			m_StoryPrefab.alpha = i;

			yield return new WaitForEndOfFrame();
		}

		m_StoryPrefab.alpha = 0f;

		m_isPlay = false;
		m_StoryPrefab.SetActive(false);
	}

	// 秘宝加工場
	public void ArtiFactMarsStory()
	{
		// The gate is keyed on m_isMars, with the same lock and setting checks as the other
		// artifact scenes.
		if (m_isPlay || m_isMars || SystemSettings.SettingData.instance.story)
			return;

		// The flag is set before the coroutine starts, so a skipped run is still marked as played.
		m_isMars = true; //再生済み

		m_isPlay = true;
		m_StoryPrefab.SetActive(true);

		// OnMarsStory's handle is stored so the skip button can stop it like any other scene.
		m_NowPlayStory = StartCoroutine(OnMarsStory());
	}
}
