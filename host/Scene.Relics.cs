// The relics' wiring of the main scene.
using UnityEngine;

public static partial class Scene
{
    static partial void SetupRelics()
    {
        // The buy button sits in the relic bag; its own collider takes the click.
        ArtifactField field = (ArtifactField)One(typeof(ArtifactField));
        GameObject buy = field.m_AFBuyItem.gameObject;
        buy.transform.SetParent(field.transform, false);
        Button(buy);
        buy.SetActive(true);
        // Each relic row shows the owned slot of its own index (an inspector number).
        for (int i = 0; i < field.m_AFItem.Length; i++) { field.m_AFItem[i].m_ItemNumber = i; }
        // The reveal's relic icons are sprites.
        foreach (GameObject icon in ((ArtifactShow)One(typeof(ArtifactShow))).m_AFIconObj) { icon.AddComponent<SpriteRenderer>(); }
    }
}
