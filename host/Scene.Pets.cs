// The pets' and relics' wiring of the main scene.
using UnityEngine;

public static partial class Scene
{
    static partial void SetupPets()
    {
        // The idle coin button carries its own script.
        ((UI_Control)One(typeof(UI_Control))).m_OfflineCoinBtn.AddComponent<OfflineCoin>();
    }
}
