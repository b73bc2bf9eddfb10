/*
 * Drives a scripted tutorial as a chain of callbacks. Each step waits for a UI hint to be answered
 * or for every counted monster of a spawn group to die, then removes its hint and arms the next
 * step. Start deactivates all six monster groups, and Update keeps the common UI hidden until a
 * GuiderMainFrame and the hero's role data exist, then starts the opening story. The steps run in
 * this order: move hints, attack group, slider group, skill group, tab group, second skill group,
 * boss entrance, boss story and fight, then the end story with its leave hint.
 */
using UnityEngine;

public class GuiderSystem : MonoBehaviour {
    /// <summary>
    /// Cache for m_RegionManager, filled on first access from the region object, which must carry a
    /// RegionManager.
    /// </summary>
    private RegionManager manager;

    private RegionManager m_RegionManager
    {
        get
        {
            if (manager == null)
                manager = region.GetComponent<RegionManager>();
            return manager;
        }
    }

    /// <summary>
    /// Set in Start and cleared by Update once the opening story is started, so that story starts
    /// only once.
    /// </summary>
    private bool bStart = false;
    public int story = 1;
    public GameObject region;
    public RebornPointData[] monster_atk;
    public RebornPointData[] monster_Slider;

    public RebornPointData[] monster_Skill2;
    public RebornPointData[] monster_Boss;

    public GameObject dyStop0;
    public GameObject dyStop1;
    public GameObject dyStop2;

    public int bossStoryId = 1;
    public int EndStroy = 1;
    /// <summary>
    /// Every monster starts inactive, and the step that spawns a group activates it later. No array
    /// is null-checked, so each must be assigned, even if empty.
    /// </summary>
    void Start()
    {
        Game.Instance.IsGuider = true;
        bStart = true;

        foreach (RebornPointData rp in monster_atk)
        {
            rp.m_Monster.SetActive(false);
        }
        foreach (RebornPointData rp in monster_Slider)
        {
            rp.m_Monster.SetActive(false);
        }

        foreach (RebornPointData rp in skill_Monster)
        {
            rp.m_Monster.SetActive(false);
        }

        foreach (RebornPointData rp in tab_Monster)
        {
            rp.m_Monster.SetActive(false);
        }

        foreach (RebornPointData rp in monster_Skill2)
        {
            rp.m_Monster.SetActive(false);
        }

        foreach (RebornPointData rp in monster_Boss)
        {
            rp.m_Monster.SetActive(false);
        }
    }

    /// <summary>
    /// Each hint key is passed to AddHint and later to RemoeKey through the same field, so the
    /// string identifies its hint and editing the field keeps both calls matched.
    /// </summary>
    public string FirstMoveKey = "1&47$0$11$0$-1$0&ClickGround";
    /// <summary>
    /// Runs when the opening story ends: hides the common UI and the UIButtonShift object and shows
    /// the first move hint, whose answer calls OnMove. The task label key stays empty until the
    /// boss story ends.
    /// </summary>
    private void OnFirstStoryEnd(int endId, object[] args)
    {
        CommonUIManager.Instance.HideAll(false);
        UIButtonShift.Instacne.gameObject.SetActive(false);
        UIHintManager.AddHint(FirstMoveKey, OnMove);


        GuiderMainFrame gs = CommonUIManager.Instance.MainFrame as GuiderMainFrame;
        gs.loc_Task.Key = string.Empty;
    }

    public string SecondMoveKey = "1&48$0$13$1$1$0&GuiderGo";
    /// <summary>
    /// Replaces the answered first move hint with the second one, which leads to OnSencondMove.
    /// </summary>
    private void OnMove(object obj)
    {
        UIHintManager.RemoeKey(FirstMoveKey);
        UIHintManager.AddHint(SecondMoveKey, OnSencondMove);

    }
    
    public string Third_atk_Key = "1&48$3$15$0$-1$0&GuiderFirstAttack";
    /// <summary>
    /// Any hit on an attack-group monster removes the attack hint, so it goes at the first hit
    /// rather than when the group dies.
    /// </summary>
    private void OnHurt_Atk(Health h)
    {
        UIHintManager.RemoeKey(Third_atk_Key);
    }

    public string FouthMoveKey = "1&40$0$18$-1$1$0&GuiderGo";
    /// <summary>
    /// Shows only the first four skill slots, since the fifth waits for the boss stage, then shows
    /// the skill hint and spawns the skill group. Removing OnSkillDie before adding it keeps one
    /// subscription per Health, so each death is counted once.
    /// </summary>
    private void OnFourthMove(object obj)
    {
        UIHintManager.RemoeKey(FouthMoveKey);

        GuiderMainFrame gs = CommonUIManager.Instance.MainFrame as GuiderMainFrame;
        for (int i = 0; i < 4; i++)
        {
            gs.skillSlots[i].gameObject.SetActive(true);
        }
        UIHintManager.AddHint(OnFiveSkillKey, OnUseSkill);
        UIFontEffectManager.AddFontEffect("GuiderUseSkillTip");
        foreach (RebornPointData rp in skill_Monster)
        {
            // Entries without a UID are skipped and not counted, so they never need to die for the
            // stage to end.
            if (rp.m_MonsterUIDs.Length < 1) continue;
            m_RegionManager.InitMonster(rp.m_Monster, rp, true, rp.m_MonsterUIDs[0]);
            Health health = rp.m_Monster.GetComponent<Health>();
            rp.m_Monster.SetActive(true);

            health.OnDie -= OnSkillDie;
            health.OnDie += OnSkillDie;
            ++firstNum;
        }
    }

    private int firstNum;
    /// <summary>
    /// Counts the skill group down. With two spawned, firstNum is 2 and the second death reaches 0,
    /// which swaps the skill hint for the next move hint and deactivates dyStop1.
    /// </summary>
    private void OnSkillDie(Health h)
    {
        --firstNum;
        if (firstNum <= 0)
        {
            UIHintManager.RemoeKey(OnFiveSkillKey);
            UIHintManager.AddHint(SixMoveKey, OnSixMove);
            dyStop1.SetActive(false);
        }
    }

    private int tabMNum;
    public string SixMoveKey = "1&29$0$17$0$1$0&GuiderGo";
    /// <summary>
    /// Spawns the tab group like the other groups and counts each spawned monster in tabMNum.
    /// </summary>
    private void OnSixMove(object arg)
    {
        UIHintManager.RemoeKey(SixMoveKey);
        foreach (RebornPointData rp in tab_Monster)
        {
            if (rp.m_MonsterUIDs.Length < 1) continue;
            m_RegionManager.InitMonster(rp.m_Monster, rp, true, rp.m_MonsterUIDs[0]);
            Health health = rp.m_Monster.GetComponent<Health>();
            rp.m_Monster.SetActive(true);

            health.OnDie -= OnTabDead;
            health.OnDie += OnTabDead;
            ++tabMNum;
        }
    }

    /// <summary>
    /// After the last tab monster dies, arms the move hint that leads to the second skill group and
    /// deactivates dyStop2.
    /// </summary>
    private void OnTabDead(Health h)
    {
        --tabMNum;
        if (tabMNum <= 0)
        {
            UIHintManager.AddHint(EightMoveKey, OnEightMoveEnd);
            dyStop2.SetActive(false);
        }
    }

    public string EightMoveKey = "1&40$0$34$-1$0$1&GuiderGo";

    private int skill2Num;
    /// <summary>
    /// Shows the second skill hint and spawns monster_Skill2, counted in skill2Num. Answering the
    /// hint and killing the group proceed independently.
    /// </summary>
    private void OnEightMoveEnd(object args)
    {
        UIHintManager.RemoeKey(EightMoveKey);

        UIHintManager.AddHint(EightSkillKey, OnEightKeyEnd);

        foreach (RebornPointData rp in monster_Skill2)
        {
            if (rp.m_MonsterUIDs.Length < 1) continue;
            m_RegionManager.InitMonster(rp.m_Monster, rp, true, rp.m_MonsterUIDs[0]);
            Health health = rp.m_Monster.GetComponent<Health>();
            rp.m_Monster.SetActive(true);

            health.OnDie -= OnSkill2Dead;
            health.OnDie += OnSkill2Dead;
            ++skill2Num;
        }
    }

    /// <summary>
    /// The last second-skill monster is dead, so the boss starts, with its UID falling back to 0
    /// when boss has none. Hints still showing from this stage are removed and the terrain handler
    /// is unhooked, since the player may not have answered them. IsWait is set here and cleared in
    /// OnBossStoryEnd.
    /// </summary>
    private void OnSkill2Dead(Health h)
    {
        --skill2Num;
        if (skill2Num <= 0)
        {
            int bossUid = boss.m_MonsterUIDs.Length < 1 ? 0 : boss.m_MonsterUIDs[0];
            m_RegionManager.InitMonster(boss.m_Monster, boss, true, bossUid);
            BeginEndBosSotp.SetActive(false);
            UIHintManager.RemoeKey(EightSkillKey);

            UIHintManager.RemoeKey(NineMoveKey);
            TouchController.OnTerrianClick -= TerreainClick;
            bac.BeginControl();
            bac.IsWait = true;
            bac.OnEnd -= OnBACEnd;
            bac.OnEnd += OnBACEnd;
            
        }
    }

    public string EightSkillKey = "0&btn_Main_Skill3&GuiderUseSkill";
    /// <summary>
    /// Shows the next move hint and also listens for terrain clicks, so either answering the hint
    /// or clicking the ground removes it.
    /// </summary>
    private void OnEightKeyEnd(object args)
    {
        UIHintManager.RemoeKey(EightSkillKey);
        UIHintManager.AddHint(NineMoveKey, OnNineMoveEnd);
        TouchController.OnTerrianClick += TerreainClick;
        
    }

    /// <summary>
    /// Drops the move hint and unhooks itself, so it runs once.
    /// </summary>
    private void TerreainClick()
    {
        UIHintManager.RemoeKey(NineMoveKey);
        TouchController.OnTerrianClick -= TerreainClick;
    }

    public string NineMoveKey = "1&40$0$34$-1$0$1&GuiderGo";
    /// <summary>
    /// Also unhooks the terrain handler added in OnEightKeyEnd.
    /// </summary>
    private void OnNineMoveEnd(object arg)
    {
        UIHintManager.RemoeKey(NineMoveKey);
        TouchController.OnTerrianClick -= TerreainClick;
    }

    /// <summary>
    /// Unhooks itself so the boss story starts only once.
    /// </summary>
    private void OnBACEnd()
    {
        
        bac.OnEnd -= OnBACEnd;
       
        UIStoryManager.StartStory(bossStoryId, OnBossStoryEnd);
        
    }

    public string healKey = "0&btn_Main_Skill4&GuiderHealing";
    /// <summary>
    /// Restores the task label, hooks the boss's death, clears IsWait, and shows the healing hint
    /// and the fifth skill slot. It then activates the boss-stage minions, which are not counted,
    /// so only the boss's death moves on.
    /// </summary>
    private void OnBossStoryEnd(int endId, object[] args)
    {
        GuiderMainFrame gs = CommonUIManager.Instance.MainFrame as GuiderMainFrame;
        gs.loc_Task.Key = "GuderTask";

        Health bahealth = bac.m_Boss.GetComponent<Health>();
        bahealth.OnDie += OnBossDead;
        bac.IsWait = false;

        UIHintManager.AddHint(healKey, OnHealHint);
        gs.skillSlots[4].gameObject.SetActive(true);
        foreach (RebornPointData rp in monster_Boss)
        {
            if (rp.m_MonsterUIDs.Length < 1) continue;
            rp.m_Monster.SetActive(true);
            m_RegionManager.InitMonster(rp.m_Monster, rp, true, rp.m_MonsterUIDs[0]);
            
        }
    }

    private void OnHealHint(object arg)
    {
        UIHintManager.RemoeKey(healKey);
    }

    /// <summary>
    /// Starts the end story and drops the healing hint if it is still shown.
    /// </summary>
    private void OnBossDead(Health h)
    {
        UIStoryManager.StartStory(EndStroy, OnEndStory);
        UIHintManager.RemoeKey(healKey);
    }

    public string LeaveKey = "0&LeaveCopy&GuderLeave";
    /// <summary>
    /// Shows the leave hint and stores 1 under the Guider PlayerPrefs key.
    /// </summary>
    private void OnEndStory(int endId, object[] args)
    {
        GuiderMainFrame gs = CommonUIManager.Instance.MainFrame as GuiderMainFrame;

        UIHintManager.AddHint(LeaveKey, OnLeaveHint);
        PlayerPrefs.SetInt("Guider", 1);
        
        CommonUIManager.Instance.HideAll(false);
    }

    /// <summary>
    /// Also removes the healing hint in case it is still shown.
    /// </summary>
    private void OnLeaveHint(object arg)
    {
        UIHintManager.RemoeKey(LeaveKey);
        UIHintManager.RemoeKey(healKey);
    }

    /// <summary>
    /// Deactivated in OnSkill2Dead when the boss starts.
    /// </summary>
    public GameObject BeginEndBosSotp;

    public RebornPointData[] skill_Monster;
    public RebornPointData[] tab_Monster;

    public RebornPointData boss;
    /// <summary>
    /// BeginControl is called in OnSkill2Dead, and its OnEnd leads to the boss story.
    /// </summary>
    public BossAppearControl bac;


    private void OnSevenTab(object arg)
    {

    }

    public string OnFiveSkillKey = "0&btn_Main_Skill1&GuiderUseSkill";
    private void OnUseSkill(object arg)
    {
        UIHintManager.RemoeKey(OnFiveSkillKey);
    }

    private int atkNum;
    /// <summary>
    /// Counts the attack group down. With three spawned, deaths leave 2 and then 1 and return
    /// early, and the third reaches 0. It then sets OnSilder as the camera TouchController's slider
    /// callback, shows the slider tip and spawns the slider group, counted in sliderNum.
    /// </summary>
    private void OnDie_Atk(Health h)
    {
        --atkNum;
        if (atkNum > 0)
            return;

        TouchController touch = Camera.main.gameObject.GetComponent<TouchController>();
        touch.OnSkillSlider = OnSilder;

        GuiderMainFrame gs = CommonUIManager.Instance.MainFrame as GuiderMainFrame;
        gs.sliderTip.gameObject.SetActive(true);

        foreach (RebornPointData rp in monster_Slider)
        {
            if (rp.m_MonsterUIDs.Length < 1) continue;
            m_RegionManager.InitMonster(rp.m_Monster, rp, true, rp.m_MonsterUIDs[0]);
            Health health = rp.m_Monster.GetComponent<Health>();
            rp.m_Monster.SetActive(true);

            health.OnDie -= OnDie_Slider;
            health.OnDie += OnDie_Slider;
            ++sliderNum;
        }
    }

    private int sliderNum;
    /// <summary>
    /// After the last slider monster dies, hides the tip, shows the hint leading to OnFourthMove
    /// and deactivates dyStop0.
    /// </summary>
    private void OnDie_Slider(Health h)
    {
        --sliderNum;
        if (sliderNum > 0)
            return;

        GuiderMainFrame gs = CommonUIManager.Instance.MainFrame as GuiderMainFrame;
        gs.sliderTip.gameObject.SetActive(false);
        UIHintManager.AddHint(FouthMoveKey, OnFourthMove);
        dyStop0.gameObject.SetActive(false);
    }

    /// <summary>
    /// Using the slider only hides the tip, and the group must still die before the tutorial moves
    /// on.
    /// </summary>
    private void OnSilder()
    {
        GuiderMainFrame gs = CommonUIManager.Instance.MainFrame as GuiderMainFrame;
        gs.sliderTip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Spawns the attack group with hurt and death handlers, counting each monster in atkNum. It
    /// then shows the attack hint with no callback, since OnHurt_Atk removes it.
    /// </summary>
    private void OnSencondMove(object obj)
    {
        UIHintManager.RemoeKey(SecondMoveKey);
        foreach (RebornPointData rp in monster_atk)
        {
            if (rp.m_MonsterUIDs.Length < 1) continue;
            m_RegionManager.InitMonster(rp.m_Monster, rp, true, rp.m_MonsterUIDs[0]);
            Health health = rp.m_Monster.GetComponent<Health>();
            rp.m_Monster.SetActive(true);

            health.OnHurt -= OnHurt_Atk;
            health.OnHurt += OnHurt_Atk;

            health.OnDie -= OnDie_Atk;
            health.OnDie += OnDie_Atk;
            ++atkNum;
        }

        UIHintManager.AddHint(Third_atk_Key, null, null);
    }

    /// <summary>
    /// While bStart is set, hides the common UI each frame and, once the main frame is a
    /// GuiderMainFrame, hides every skill slot and shows the leave button. Otherwise it returns and
    /// retries next frame. The story starts and bStart clears only when the hero's role data
    /// exists.
    /// </summary>
    void Update()
    {
        if (bStart)
        {
            
            CommonUIManager.Instance.HideAll(false);

            GuiderMainFrame gs = CommonUIManager.Instance.MainFrame as GuiderMainFrame;
            if (null == gs)
                return;

            foreach (UISkillSlot us in gs.skillSlots)
            {
                us.gameObject.SetActive(false);
            }

            gs.btn_Leaver.gameObject.SetActive(true);
            if (Hero.MyHero.myRoleData != null)
            {
                UIStoryManager.StartStory(story, OnFirstStoryEnd);
                bStart = false;
            }
            
        }
    }

   
}
