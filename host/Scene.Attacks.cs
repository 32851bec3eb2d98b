// Special attacks and the flying reward sheep: the NGUI camera a swipe is measured with, the two
// attack style pickers, the attack effects' prefabs, and the reward sheep with their tap targets.
using UnityEngine;

public static partial class Scene
{
    static partial void SetupAttacks()
    {
        // NGUI's camera is the main one: one world unit is 640 screen pixels, as the scripts reckon.
        GameObject ui = new GameObject("UICamera");
        ui.tag = "MainCamera";
        ui.AddComponent<Camera>().orthographicSize = 1f;

        // The touch and slide style pickers in the hero panel; the buttons sit in the drop-down list,
        // each with its lock.
        Component heroes = One(typeof(CharacterSkillField));
        foreach (NewAttackItem.ItemType type in new[] { NewAttackItem.ItemType.Touch, NewAttackItem.ItemType.Slide })
        {
            NewAttackItem item = (NewAttackItem)Part(heroes, type + "Attack", typeof(NewAttackItem));
            item.m_ItemType = type;
            for (int i = 0; i < item.m_ItemBtns.Length; i++)
            {
                Button(item.m_ItemBtns[i]);
                item.m_ItemBtns[i].transform.SetParent(item.m_ItemList.transform, false);
                item.m_ItemBtnLock[i].transform.SetParent(item.m_ItemBtns[i].transform, false);
            }
        }

        // The spots around the monster where the attacks appear, in NGUI units.
        UISprite[] spots = ((UI_Control)One(typeof(UI_Control))).m_BakemonoNewAttackUI;
        for (int i = 0; i < spots.Length; i++)
        {
            spots[i].transform.position = new Vector3(-0.3f + 0.3f * i, i == 1 ? 0.35f : 0.15f, 0f);
        }

        // The effect prefabs: the bomb is tapped when full; the swipe runs from the target to its aim.
        Resources.Load<NewAttackTouchEffect>("Effect/TouchAttack1").gameObject.AddComponent<BoxCollider>();
        Resources.Load<NewAttackTouchEffect>("Effect/TouchAttack2").gameObject.AddComponent<BoxCollider>();
        NewAttackSlideEffect slide = Resources.Load<NewAttackSlideEffect>("Effect/SlideAttack1");
        slide.gameObject.AddComponent<BoxCollider>();
        slide.m_To.AddComponent<ParticleSystem>();
        slide.m_Aims.AddComponent<ParticleSystem>();
        slide.m_Aims.transform.localPosition = new Vector3(0.4f, 0f, 0f);

        // The reward sheep: two that fly in from either side, and the tutorial's, which stays
        // on the path until tapped.
        PxTapGameControl game = (PxTapGameControl)One(typeof(PxTapGameControl));
        FlyReward[] sheep = { game.m_FlyReward[0], game.m_FlyReward[1], (FlyReward)One(typeof(FlyReward)) };
        for (int i = 0; i < sheep.Length; i++)
        {
            FlyReward fly = sheep[i];
            float side = i == 1 ? 1f : -1f;
            fly.m_RWNumber = i;
            fly.m_addSkill = 40f;
            fly.m_addCoin = 50f;
            fly.m_addGem = 10f;
            fly.m_InPos.position = new Vector3(10f * side, 9f, 0f);
            fly.m_OutPos.position = new Vector3(5f * side, 6f, 0f);
            fly.m_Bakemono.AddComponent<BoxCollider>();
            fly.m_Bakemono.AddComponent<FlyRewardButton>().m_Reward = fly;
            // Active, so the tutorial's sheep can fly before the game shows it.
            fly.gameObject.SetActive(true);
        }
        // The ad offer's Close turns it down.
        RewardPanel offer = game.m_RewardPanelUI;
        offer.m_CloseBtn.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => offer.gameObject.SetActive(false)));
    }
}
