/*
 * Starts the coroutine for the given list unless a story is already playing or the settings' story
 * flag is set.
 */
using System.Collections;
using UnityEngine;

public partial class StoryControl : MonoBehaviour
{
    public void SheepKillPet(ArrayList i_List)
    {
        if (m_isPlay || SystemSettings.SettingData.instance.story)
        {
            return;
        }
        // Set before starting, so a repeat call returns early.
        m_isPlay = true;
        m_StoryPrefab.SetActive(true);
        m_NowPlayStory = StartCoroutine(OnSheepKillPet(i_List));
    }
}
