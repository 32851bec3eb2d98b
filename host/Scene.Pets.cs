// The pets' and relics' wiring of the main scene.
using UnityEngine;

public static partial class Scene
{
    static partial void SetupPets()
    {
        // The idle coin button carries its own script.
        ((UI_Control)One(typeof(UI_Control))).m_OfflineCoinBtn.AddComponent<OfflineCoin>();
        // The strengthen result sits in its panel, hidden until a draw.
        PetEary eary = (PetEary)One(typeof(PetEary));
        foreach (Component c in new Component[] { eary.m_NameTxt, eary.m_CountTxt, eary.m_CloseBtn.transform })
        {
            c.transform.SetParent(eary.m_Panel.transform, false);
        }
        eary.m_Panel.SetActive(false);
        // The pet panel's ×1/×10/×100/max bar: the hero panel's, on the pet page.
        UI_Control ui = (UI_Control)One(typeof(UI_Control));
        BuyLevelxN bar = Object.Instantiate(ui.m_CharacterSkillField.GetComponentInChildren<BuyLevelxN>(true), ui.m_SummonPetField.transform);
        bar.name = "BuyLevelxN";
        bar.m_Page = 1;
    }
}
