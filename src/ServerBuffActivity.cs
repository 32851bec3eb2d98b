/*
 * Shows the server-wide buff window and its countdown. OnEnable hides the buff rows and reads the
 * start and end times from the localization table. If server time lies strictly between them, it
 * shows each nonzero damage, coin and reward buff percentage and starts the ServerBuffTime
 * coroutine; otherwise it shows the no-buff object. The coroutine refreshes the countdown every
 * half second until the window ends, then restores the no-buff state and hides the rows.
 */
using System;
using UnityEngine;
using System.Collections;

public class ServerBuffActivity : MonoBehaviour
{
    public GameObject[] m_Item;
    public UILabel[] m_BuffTxt;

    public UIGrid m_Grid;
    public UILabel m_Txt;
    public GameObject m_NotServerBuff;

    void OnEnable()
    {
        // 初始化 BUFF隱藏
        for (int i = 0; i < m_Item.Length; i++)
        {
            GoUtil.SetActive(m_Item, false);
        }

        // The window counts as unset when the lookup returns the key string itself.
        if (TextLocalization.Language.text("ServerBuffStart") != "ServerBuffStart")// 如果有剩餘時間(剩餘時間初始為ServerBuffStart)
        {
            // Convert.ToDateTime parses with the current culture and throws FormatException on
            // text it cannot read.
            var _start = Convert.ToDateTime(TextLocalization.Language.text("ServerBuffStart"));
            var _end = Convert.ToDateTime(TextLocalization.Language.text("ServerBuffEnd"));

            // Both bounds are exclusive, so at exactly the start or end time no buff is shown.
            if (ElbeTix.GameServer.ServerTime > _start && ElbeTix.GameServer.ServerTime < _end)
            {

                m_NotServerBuff.SetActive(false);//沒有伺服器BUFF的文字SET假
                m_Txt.SetActive(true);
                // The placeholders start at zero; the coroutine writes the real values on its
                // first pass.
                m_Txt.text = TextLocalization.Language.text("cohtap806").Replace("[HH]", "00").Replace("[MM]", "00").Replace("[SS]", "00");

                if (HeroForm.instance.m_DamageServerBuff > 0)// 100% 使用 0% 不使用
                {
                    // Row indices are fixed (0 damage, 1 coin, 2 reward), so m_Item and m_BuffTxt
                    // each need at least three entries.
                    m_Item[0].SetActive(true);
                    m_BuffTxt[0].text = TextLocalization.Language.text("cohtap803").Replace("[sb]", HeroForm.instance.m_DamageServerBuff.ToString() + "%");
                }

                if (HeroForm.instance.m_AddCoinServerBuff > 0)// 100% 使用 0% 不使用
                {
                    m_Item[1].SetActive(true);
                    m_BuffTxt[1].text = TextLocalization.Language.text("cohtap804").Replace("[sb]", HeroForm.instance.m_AddCoinServerBuff.ToString() + "%");
                }

                // The cast truncates, so a reward buff between 0 and 1 counts as none.
                if ((int)HeroForm.instance.m_RewardServerBuff > 0)// 100% 使用 0% 不使用
                {
                    m_Item[2].SetActive(true);
                    m_BuffTxt[2].text = TextLocalization.Language.text("cohtap805").Replace("[sb]", HeroForm.instance.m_RewardServerBuff.ToString() + "%");
                }

                // Enabling the grid lets it lay out the rows just activated.
                m_Grid.enabled = true;

                // Unity stops the coroutine when this object is deactivated; the next OnEnable
                // starts a fresh one.
                StartCoroutine(ServerBuffTime());
            }
            else
            {
                m_NotServerBuff.SetActive(true);//沒有伺服器BUFF的文字SET真
                m_Txt.SetActive(false);
            }
        }
        else
        {
            m_NotServerBuff.SetActive(true);//沒有伺服器BUFF的文字SET真
            m_Txt.SetActive(false);
        }

    }


    IEnumerator ServerBuffTime()
    {
        if (TextLocalization.Language.text("ServerBuffStart") != "ServerBuffStart")// 如果有剩餘時間(剩餘時間初始為ServerBuffStart)
        {

            // The times are parsed again because the coroutine does not share OnEnable's locals.
            var _start = Convert.ToDateTime(TextLocalization.Language.text("ServerBuffStart"));
            var _end = Convert.ToDateTime(TextLocalization.Language.text("ServerBuffEnd"));

            while (ElbeTix.GameServer.ServerTime > _start && ElbeTix.GameServer.ServerTime < _end)
            {
                var _allsec = _end.Subtract(ElbeTix.GameServer.ServerTime);
                // Hours include whole days, e.g. 1 day 3 h 5 min shows 27 hours and 5 minutes; the
                // values are not zero-padded.
                m_Txt.text = TextLocalization.Language.text("cohtap806").Replace("[HH]", (_allsec.Hours + (_allsec.Days * 24)).ToString()).Replace("[MM]", _allsec.Minutes.ToString()).Replace("[SS]", _allsec.Seconds.ToString());

                yield return new WaitForSeconds(0.5f);

                // This checks the span computed before the wait; the loop condition also ends the
                // loop once server time reaches the end.
                if (_allsec.TotalMilliseconds <= 0)
                {
                    break;
                }
            }

            // The window has ended, so the panel returns to the same state OnEnable sets when
            // there is no buff.
            m_NotServerBuff.SetActive(true);//沒有伺服器BUFF的文字SET真
            m_Txt.SetActive(false);

            for (int i = 0; i < m_Item.Length; i++)
            {
                GoUtil.SetActive(m_Item, false);
            }
        }

    }

}
