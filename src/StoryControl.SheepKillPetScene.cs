/*
 * Plays a story scene as a coroutine. It fades a story panel in and shows a sheep portrait with
 * one line, then brings in each pet from the argument list, shaking the sheep and pet portraits.
 * It then gathers candidate follow-up scenes according to which pet names appear, picks one at
 * random and plays it as a scripted exchange of portraits and typed lines. After each step it
 * hands control back to Unity and resumes once m_isTextureMove or m_isTypewriter reads false or a
 * delay has passed, so the Dialogue and Typewriter calls run strictly in sequence. At the end it
 * clears the text, fades the panel out, resets m_isPlay and deactivates the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;


public partial class StoryControl : MonoBehaviour
{
    /// <summary>
    /// Expects i_List[0] to be the sheep object's name and every later entry to be a boxed int for
    /// PetForm.GetName; an entry of any other type makes the (int) unboxing casts throw
    /// InvalidCastException. At least one pet entry is required, because with only the name _random
    /// stays empty, Random.Range(0, 0) returns 0 and indexing _random[0] throws. Nothing runs until
    /// the iterator is stepped, so it has to be started with StartCoroutine.
    /// </summary>
    private IEnumerator OnSheepKillPet(ArrayList i_List)
    {
        // ToString is used rather than a cast, so the first entry can be any object; its text
        // serves both as a localization key and as the value for the [sheepname] placeholders
        // below.
        string _sheepName = i_List[0].ToString();
        // Raises alpha by the frame's Time.deltaTime each frame, so the fade takes about one
        // second of scaled time; at 60 fps that is roughly 60 steps of about 0.0167. Because
        // Time.deltaTime follows Time.timeScale, the loop makes no progress while the time scale
        // is 0.
        for (float i = 0; i < 1f; i += Time.deltaTime)
        {
            m_StoryPrefab.alpha = i;
            // WaitForEndOfFrame resumes once per rendered frame, so alpha changes exactly once per
            // frame.
            yield return new WaitForEndOfFrame();
        }
        // The loop exits at the first i of 1 or more, and the last value it assigned was below 1,
        // so alpha is set to exactly 1 here.
        m_StoryPrefab.alpha = 1;
        // Unity appends "(Clone)" to the names of instantiated objects, and it is stripped here so
        // the portrait lookup gets the base name; _sheepName itself keeps the suffix if present.
        Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
        // Yields every frame until m_isTextureMove reads false, so the text starts only after the
        // sheep portrait's move has ended; the same wait follows most Dialogue calls in this
        // method.
        yield return new WaitWhile(() => m_isTextureMove);
        // The speaker-name key is _sheepName as received. Unlike the typed lines further down,
        // this call is not followed by a wait on m_isTypewriter, so the coroutine goes straight
        // into the pet loop.
        Typewriter(TextLocalization.Language.text("Story0301001"), TextLocalization.Language.text(_sheepName));
        // Index 0 holds the sheep name, so pets are read from index 1. For each pet, in list
        // order, the pet enters on the right, both portraits shake, and the pet leaves before the
        // next one enters.
        for (int i = 1; i < i_List.Count; i++)
        {
            // PetForm.GetName turns the boxed int into a name; the same call is repeated when the
            // pet leaves, so the same name goes to the Out call.
            Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Pet, PetForm.GetName((int)i_List[i]));
            // The shaking starts only after the pet's entrance move has ended.
            yield return new WaitWhile(() => m_isTextureMove);
            // Shakes the sheep portrait in 20 steps of 0.05 s, about one second in all. Starting
            // from y 380, the steps go 375, 385, 375, 385 and so on, because 380 and 385 both lead
            // to 375 and any other y leads to 385.
            for (int j = 0; j < 20; j++)
            {
                // Unity's Vector3 == compares with a small tolerance, so tiny float drift still
                // matches. If the portrait starts at some other y, the first step moves it to 385
                // and the toggle goes on from there.
                if (m_DialogueSheep[0].transform.localPosition == new Vector3(-225, 380, 0) || m_DialogueSheep[0].transform.localPosition == new Vector3(-225, 385, 0))
                {
                    // From 380 or 385 the next y is 375, five below the rest position.
                    m_DialogueSheep[0].transform.localPosition = new Vector3(-225, 375, 0);
                }
                else
                {
                    // From 375, or from any position not matched above, the next y is 385, five
                    // above the rest position.
                    m_DialogueSheep[0].transform.localPosition = new Vector3(-225, 385, 0);
                }
                // WaitForSeconds uses scaled time, like the fades.
                yield return new WaitForSeconds(0.05f);
            }
            // After 20 steps the last position is 385 (step index 19 is odd), so the rest position
            // y 380 is set explicitly. Each later shake then starts from 380 and repeats the same
            // pattern.
            m_DialogueSheep[0].transform.localPosition = new Vector3(-225, 380, 0);
            // Applies the same shake to the pet portrait in m_DialoguePet[1], mirrored at x 225.
            // It starts only after the sheep shake has finished, so each pet adds about two
            // seconds of shaking.
            for (int j = 0; j < 20; j++)
            {
                if (m_DialoguePet[1].transform.localPosition == new Vector3(225, 380, 0) || m_DialoguePet[1].transform.localPosition == new Vector3(225, 385, 0))
                {
                    // Same toggle as for the sheep: 380 or 385 goes to 375.
                    m_DialoguePet[1].transform.localPosition = new Vector3(225, 375, 0);
                }
                else
                {
                    // 375, or any unmatched position, goes to 385.
                    m_DialoguePet[1].transform.localPosition = new Vector3(225, 385, 0);
                }
                yield return new WaitForSeconds(0.05f);
            }
            // Returns the pet portrait to y 380, matching the sheep's reset.
            m_DialoguePet[1].transform.localPosition = new Vector3(225, 380, 0);
            // Sends the pet out on the right with the same name it entered with.
            Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Pet, PetForm.GetName((int)i_List[i]));
            // Waiting here means the next pet's In call starts only after this exit move has
            // ended.
            yield return new WaitWhile(() => m_isTextureMove);
        }
        // After all the pets, the sheep leaves on the left under the same stripped name it entered
        // with.
        Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Sheep, _sheepName.Replace("(Clone)", string.Empty));
        // The follow-up scene starts only after the sheep's exit move has ended.
        yield return new WaitWhile(() => m_isTextureMove);
        // Collects the scene numbers, 0 to 13, that may follow. Each pet adds the numbers of its
        // group, and the Contains checks keep each number only once, so a group shared by several
        // pets gets no extra weight.
        ArrayList _random = new ArrayList();
        // _sheepdog, _cleanthesheep and _gemdragon each hold a pet name that the scenes tied to
        // that group use as portrait and speaker key. Each stays empty unless a pet from its group
        // is present, and those scenes are added only together with the assignment.
        string _sheepdog = string.Empty;
        string _cleanthesheep = string.Empty;
        string _gemdragon = string.Empty;
        // Second pass over the same pets from index 1. GetName is called again for every
        // comparison. Each pet lands in exactly one branch, and the final else catches any name
        // not listed.
        for (int i = 1; i < i_List.Count; i++)
        {
            // Names PT001, PT007 and PT019 add scenes 7, 8 and 9 and record the pet in _sheepdog.
            if (PetForm.GetName((int)i_List[i]) == "PT001" ||
                PetForm.GetName((int)i_List[i]) == "PT007" ||
                PetForm.GetName((int)i_List[i]) == "PT019")
            {
                if(!_random.Contains(7))
                _random.Add(7);
                if (!_random.Contains(8))
                _random.Add(8);
                if (!_random.Contains(9))
                _random.Add(9);
                // Overwritten on each match, so with two pets of this group the later one in
                // i_List is the one shown.
                _sheepdog = PetForm.GetName((int)i_List[i]);
            }
            else if (PetForm.GetName((int)i_List[i]) == "PT003" ||
                     PetForm.GetName((int)i_List[i]) == "PT008" ||
                     PetForm.GetName((int)i_List[i]) == "PT022")
            {
                // Names PT003, PT008 and PT022 add scenes 4, 5 and 6 and record the pet in
                // _cleanthesheep.
                if (!_random.Contains(4))
                _random.Add(4);
                if (!_random.Contains(5))
                _random.Add(5);
                if (!_random.Contains(6))
                _random.Add(6);
                // As with _sheepdog, the last matching pet in i_List wins.
                _cleanthesheep = PetForm.GetName((int)i_List[i]);
            }
            else if (PetForm.GetName((int)i_List[i]) == "PT004" ||
                     PetForm.GetName((int)i_List[i]) == "PT011" ||
                     PetForm.GetName((int)i_List[i]) == "PT023")
            {
                // Names PT004, PT011 and PT023 add only scene 11, which shows fixed pet names
                // rather than the matching pet.
                if (!_random.Contains(11))
                _random.Add(11);
            }
            else if (PetForm.GetName((int)i_List[i]) == "PT005" ||
                     PetForm.GetName((int)i_List[i]) == "PT015" ||
                     PetForm.GetName((int)i_List[i]) == "PT028")
            {
                // Names PT005, PT015 and PT028 add only scene 10, which shows the 701 and 702
                // characters and no pet.
                if (!_random.Contains(10))
                _random.Add(10);
            }
            else if (PetForm.GetName((int)i_List[i]) == "PT006" ||
                     PetForm.GetName((int)i_List[i]) == "PT016" ||
                     PetForm.GetName((int)i_List[i]) == "PT029")
            {
                // Names PT006, PT016 and PT029 add scenes 12 and 13; scene 13 is played by the
                // default branch with _gemdragon.
                if (!_random.Contains(12))
                _random.Add(12);
                if (!_random.Contains(13))
                _random.Add(13);
                // The last matching pet wins here too.
                _gemdragon = PetForm.GetName((int)i_List[i]);
            }
            else
            {
                // Any other pet name adds the four general scenes 0 to 3.
                if (!_random.Contains(0))
                _random.Add(0);
                if (!_random.Contains(1))
                _random.Add(1);
                if (!_random.Contains(2))
                _random.Add(2);
                if (!_random.Contains(3))
                _random.Add(3);
            }
        }
        // Random.Range with int arguments excludes the upper bound, so every index of _random is
        // equally likely. For example, pets PT001 and PT004 give _random = {7, 8, 9, 11}; Count is
        // 4, so each scene has a one-in-four chance. A general pet plus PT005 gives {0, 1, 2, 3,
        // 10}, five choices at 1/5 each. The added numbers run from 0 to 13 and the cases cover 0
        // to 12, so only 13 reaches default.
        switch ((int)_random[UnityEngine.Random.Range(0, _random.Count)])
        {
            // Scene 0: character 703 enters on the left and speaks two lines, 702 enters on the
            // right and speaks two lines, then both leave. Every line follows the same pattern:
            // Typewriter, a wait until m_isTypewriter reads false, then a pause of storySpeed
            // seconds from the settings.
            case 0:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0302001"), TextLocalization.Language.text("WP703"));
                // Without this wait the next Typewriter call would come at once, while
                // m_isTypewriter still reads true.
                yield return new WaitWhile(() => m_isTypewriter);
                // storySpeed is read again at each pause, so a change to the setting takes effect
                // from the next line.
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                // The [sheepname] placeholder gets _sheepName as received, without the "(Clone)"
                // removal applied to the portrait name.
                Typewriter(TextLocalization.Language.text("Story0302002").Replace("[sheepname]", _sheepName), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                // Before the other side changes, the current speaker is passed Keep. The Keep call
                // has no wait after it; only the In call that follows does.
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0401003"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0401004"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
                // The closing Out calls for both sides have no wait after them, so the coroutine
                // goes straight on to clearing the text and the fade-out.
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "702");
                break;
            // Scene 1: 702 on the left and 701 on the right take turns. A Speaking call switches
            // the active side and is followed by the same wait as an In.
            case 1:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0303001"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0303002").Replace("[sheepname]", _sheepName), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0303003"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Right, TextureState.Speaking, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                // Picks a random pet from i_List for the [petname] placeholder. Range(1, Count)
                // returns 1 to Count-1, so the sheep name at index 0 is never chosen. The pick is
                // independent of which group put scene 1 into _random.
                Typewriter(TextLocalization.Language.text("Story0303004").Replace("[petname]", PetForm.GetName((int)i_List[UnityEngine.Random.Range(1, i_List.Count)])), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "701");
                break;
            // Scene 2: 702 and 701 alternate over six lines, with 702 speaking first and twice in
            // a row.
            case 2:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0304001"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0304002"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0304003"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0304004"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Right, TextureState.Speaking, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0304005"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0304006"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
                // Keep and then Out go to the left side back to back, with no wait between them.
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "701");
                break;
            // Scene 3: 703 and 702 take turns in the left slot while 701 stays on the right. Each
            // swap on the left waits for the Out to finish before the next In.
            case 3:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0305001"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0305002"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0305003"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                // The left portrait's exit is awaited, 701 on the right is kept, and 702 then
                // enters the emptied left slot.
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0305004"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Right, TextureState.Speaking, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0305005"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                // 703 returns to the left slot for the closing line, after 702's exit has been
                // awaited.
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0305006"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "701");
                break;
            // Scene 4 puts the pet stored in _cleanthesheep on the left as portrait and speaker
            // key, then swaps it for 703, who talks with 702 on the right.
            case 4:
                // _cleanthesheep is always set when this case runs, because 4 is only added
                // together with that assignment.
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Pet, _cleanthesheep);
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0306001"), TextLocalization.Language.text(_cleanthesheep));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Pet, _cleanthesheep);
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0306002"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0306003"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0306004"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Pet, _cleanthesheep);
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0306005"), TextLocalization.Language.text(_cleanthesheep));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                // The pet's exit is awaited before 703 takes the left slot.
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Pet, _cleanthesheep);
                yield return new WaitWhile(() => m_isTextureMove);
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0306006"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0306007"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0306008"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Right, TextureState.Speaking, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0306009"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0306010"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
                break;
            // Scene 5: the _cleanthesheep pet on the left and 701 on the right alternate over five
            // lines.
            case 5:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Pet, _cleanthesheep);
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0307001"), TextLocalization.Language.text(_cleanthesheep));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Pet, _cleanthesheep);
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0307002"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Pet, _cleanthesheep);
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0307003"), TextLocalization.Language.text(_cleanthesheep));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Pet, _cleanthesheep);
                Dialogue(TextureDir.Right, TextureState.Speaking, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0307004"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Pet, _cleanthesheep);
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0307005"), TextLocalization.Language.text(_cleanthesheep));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Pet, _cleanthesheep);
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Pet, _cleanthesheep);
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "701");
                break;
            // Scene 6: the _cleanthesheep pet on the left and 702 on the right alternate over six
            // lines.
            case 6:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Pet, _cleanthesheep);
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0308001"), TextLocalization.Language.text(_cleanthesheep));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Pet, _cleanthesheep);
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0308002"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Pet, _cleanthesheep);
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0308003"), TextLocalization.Language.text(_cleanthesheep));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Pet, _cleanthesheep);
                Dialogue(TextureDir.Right, TextureState.Speaking, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0308004"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Pet, _cleanthesheep);
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0308005"), TextLocalization.Language.text(_cleanthesheep));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Pet, _cleanthesheep);
                Dialogue(TextureDir.Right, TextureState.Speaking, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0308006"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Pet, _cleanthesheep);
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "702");
                break;
            // Scene 7: the _sheepdog pet speaks two lines and 702 replies. The pet then leaves,
            // and 703 takes the left slot for a further exchange with 702.
            case 7:
                // _sheepdog is always set when scenes 7, 8 or 9 run, since those numbers are only
                // added together with it.
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Pet, _sheepdog);
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0309001"), TextLocalization.Language.text(_sheepdog));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0309002"), TextLocalization.Language.text(_sheepdog));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Pet, _sheepdog);
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0309003"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
                // The pet's exit is awaited, so 703's entrance starts only after it has ended.
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Pet, _sheepdog);
                yield return new WaitWhile(() => m_isTextureMove);
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0309004"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Right, TextureState.Speaking, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0309005"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0309006"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0309007"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "702");
                break;
            // Scene 8: the _sheepdog pet on the left and 703 on the right, three lines.
            case 8:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Pet, _sheepdog);
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0310001"), TextLocalization.Language.text(_sheepdog));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Pet, _sheepdog);
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0310002"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Pet, _sheepdog);
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0310003"), TextLocalization.Language.text(_sheepdog));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Pet, _sheepdog);
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Pet, _sheepdog);
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "703");
                break;
            // Scene 9: 701 and 702 speak first, then 701 leaves and the _sheepdog pet takes the
            // left slot for the last line.
            case 9:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0311001"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "701");
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0311002"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Pet, _sheepdog);
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0311003"), TextLocalization.Language.text(_sheepdog));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Pet, _sheepdog);
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Pet, _sheepdog);
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "702");
                break;
            // Scene 10: 702 speaks two lines on the left, then 701 speaks three on the right.
            case 10:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "702");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0312001"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0312002"), TextLocalization.Language.text("WP702"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "701");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0312003"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0312004"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0312005"), TextLocalization.Language.text("WP701"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "701");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "702");
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "701");
                break;
            // Scene 11 always shows pets PT003 and PT001 by fixed name, whichever pet added this
            // scene. 703 gives up the right slot to PT001 and returns after it.
            case 11:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Pet, "PT003");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0313001"), TextLocalization.Language.text("PT003"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Pet, "PT003");
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0313002"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0313003"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                // An Out with a wait, followed by an In on the same right slot, swaps 703 for
                // PT001.
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Pet, "PT001");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0313004"), TextLocalization.Language.text("PT001"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Pet, "PT001");
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Pet, "PT003");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0313005"), TextLocalization.Language.text("PT003"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Pet, "PT003");
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Pet, "PT001");
                yield return new WaitWhile(() => m_isTextureMove);
                // 703 comes back into the right slot only after PT001's exit has been awaited.
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0313006"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Pet, "PT003");
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Characters, "703");
                break;
            // Scene 12: 703 speaks five lines alone on the left; no right portrait is used.
            case 12:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0314001"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0314002"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0314003"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0314004"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Typewriter(TextLocalization.Language.text("Story0314005"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "703");
                break;
            // Reached only by scene 13: 703 on the left and the _gemdragon pet on the right, three
            // lines. _gemdragon is always set here, because 13 is only added together with it.
            default:
                Dialogue(TextureDir.Left, TextureState.In, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0315001"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Right, TextureState.In, TextureSelect.Pet, _gemdragon);
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0315002"), TextLocalization.Language.text(_gemdragon));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Right, TextureState.Keep, TextureSelect.Pet, _gemdragon);
                Dialogue(TextureDir.Left, TextureState.Speaking, TextureSelect.Characters, "703");
                yield return new WaitWhile(() => m_isTextureMove);
                Typewriter(TextLocalization.Language.text("Story0315003"), TextLocalization.Language.text("WP703"));
                yield return new WaitWhile(() => m_isTypewriter);
                yield return new WaitForSeconds(SystemSettings.SettingData.instance.storySpeed);
                Dialogue(TextureDir.Left, TextureState.Keep, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Left, TextureState.Out, TextureSelect.Characters, "703");
                Dialogue(TextureDir.Right, TextureState.Out, TextureSelect.Pet, _gemdragon);
                break;

        }
        // Clears the name and text fields before the fade, so the last line is not visible while
        // the panel fades out.
        m_DialogName.text = string.Empty;
        m_DialogTxt.text = string.Empty;
        // Mirrors the fade-in: alpha falls from 1 by Time.deltaTime each frame, taking about one
        // second of scaled time.
        for (float i = 1; i > 0f; i -= Time.deltaTime)
        {
            m_StoryPrefab.alpha = i;
            yield return new WaitForEndOfFrame();
        }
        // The last value the loop assigned was above 0, so alpha is set to exactly 0 here.
        m_StoryPrefab.alpha = 0;
        // m_isPlay is reset only after the fade-out, so it stays set for the whole scene, both
        // fades included.
        m_isPlay = false;
        // The panel is deactivated last, once its alpha has reached 0.
        m_StoryPrefab.SetActive(false);
    }
}
