/*
 * Builds the gem shop list from the server's exchange rates. The first enable keeps rates whose
 * target id begins "WP7" or "WP8", sorts them by that id, and reuses the template m_Item for entry
 * 0 while cloning it for the rest. Later enables only refill the existing entries, and m_isInit
 * guards the one-time cloning.
 */
using UnityEngine;
using System.Linq;
using ElbeTix;

public class Shop : MonoBehaviour
{
    public UIGrid m_Grid;
    public ShopItem m_Item;

    ShopItem[] m_Items;
    ExchangeRate[] m_excStore;

    bool m_isInit;

    void Init()
    {
        // Each target id needs at least three characters for the index checks.
        m_excStore = GameServer.ExchangeRate.Where(x => x.to[0] == 'W' && x.to[1] == 'P' && (x.to[2] == '7' || x.to[2] == '8')).ToArray();
        m_excStore = m_excStore.OrderBy(y => y.to).ToArray();

        m_Items = new ShopItem[m_excStore.Length];
        m_Items[0] = m_Item;

        for (int i = 0; i < m_excStore.Length; i++)
        {
            if (i > 0)
            {
                // Clones share the template's parent, so the grid lays them out together.
                m_Items[i] = (ShopItem)Object.Instantiate(m_Item, m_Item.transform.parent);
            }

            m_Items[i].SetItem(m_excStore[i].to, m_excStore[i].pay);

        }

        m_Grid.enabled = true;

        m_isInit = true;
    }

    void OnEnable()
    {
        if (!m_isInit)
        {
            Init();
        }
        else
        {
            for (int i = 0; i < m_Items.Length; i++)
            {
                m_Items[i].SetItem(m_excStore[i].to, m_excStore[i].pay);
            }

            m_Grid.enabled = true;
        }
    }

}
