/*
 * Drives an in-match arena HUD that shows the local hero and the current opponent side by side,
 * with a countdown and a speed label. Update polls Hero.MyHero and ArenaManager.MyArenaManager
 * every frame to rewrite the bars, names and levels. It asks for an icon atlas only when the
 * sprite name differs. OnActive slides the three panels from their close positions to their open
 * positions over half a second and resets the speed button and the recording flag. The record
 * button flips startRecord through OnOK, asking for confirmation only when starting, and UpdateDes
 * then swaps the button sprite and calls SKBonjour to start or stop.
 */
using System;
using UnityEngine;

public class TournaCopyFrame : IFrame
{
    public UISprite myIcon;
    public UILabel myName;
    public UISlider2 myHp;
    public UISlider2 myMp;
    public UILabel myLv;

    public UISprite EnIcon;
    public UILabel EnName;
    public UISlider2 EnHp;
    public UISlider2 EnMp;
    public UILabel EnLv;
    public UILabel lb_Time;
    public UILabel lb_add;
    public UIEventListener btn;

    public GameObject go_Hero;
    public GameObject go_Enery;
    public GameObject go_Time;

    public UIEventListener btn_on_off;
    public GameObject btn_parent;
    /// <summary>
    /// Open and close values are local positions. OnActive snaps each panel to its close value and
    /// tweens it to its open one, so the hero panel moves from x -300 to 0 and the time panel drops
    /// from y 100 to 0.
    /// </summary>
    private Vector3 heroOpenPos = new Vector3(0, -20, 0);
    private Vector3 EneryOpenPos = new Vector3(-270, -20, 0);
    private Vector3 timeOpenPos = new Vector3(0, 0, 0);
    private Vector3 heroClosePos = new Vector3(-300, -20, 0);
    private Vector3 EneryClosePos = new Vector3(30, -20, 0);
    private Vector3 timeClosePos = new Vector3(0, 100, 0);
    public UIEventListener btn_StartREC;
    public UIEventListener btn_Share;
    private bool startRecord = false;
    
    
    public override void OnLoad()
    {
        base.OnLoad();
        btn.onClick += OnChange;
        btn_StartREC.onClick += OnClickBtnStartREC;
        btn_Share.onClick += OnClickBtnShare;
    }

    private void OnClickBtnStartREC(GameObject go)
    {
        // Starting goes through a message box whose OK callback is OnOK. Stopping calls OnOK
        // directly with null args, which OnOK ignores.
        if (startRecord == false)
        {
            
            MessageBox.Show("tip", "Do not record more than 3 minute!!!", null, null, OnOK, null, false);
        }
        else
        {
            OnOK(null);
        }
    }

    private void OnOK(object[] args)
    {
        // The flag is flipped before UpdateDes so that the sprite and the record call follow the
        // new state.
        startRecord = !startRecord;
        UpdateDes();
    }

    private void UpdateDes()
    {
        if (startRecord == false)
        {
            btn_StartREC.transform.FindChild("sprite").GetComponent<UISprite>().spriteName = "kaishi";
            SKBonjour.StopRecord();
           
        }
        else
        {
            btn_StartREC.transform.FindChild("sprite").GetComponent<UISprite>().spriteName = "tingzhi";
            SKBonjour.StartRecord();
        }
    }

    private void OnClickBtnShare(GameObject go)
    {
        SKBonjour.ShareVideo();
    }

    private void OnChange(GameObject go)
    {
        ArenaManager.MyArenaManager.SetPKTimeScale();
    }

    private void OnMyIconLoaded(UIAtlas atlas, string spName)
    {
        myIcon.atlas = atlas;
        myIcon.spriteName = spName;
    }

    private void UpdateHeroInfor()
    {
        // Comparing names avoids an atlas lookup every frame; the sprite only changes once
        // OnMyIconLoaded is called back.
        if (myIcon.spriteName != Hero.MyHero.IconName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(Hero.MyHero.IconName, OnMyIconLoaded);
        }

        if (myName.text != Hero.MyHero.Name)
        {
            myName.text = Hero.MyHero.Name;
        }
        myHp.Set(Hero.MyHero.HP, Hero.MyHero.MaxHP);
        myMp.Set(Hero.MyHero.MP, Hero.MyHero.MaxMP);
        myLv.text = Hero.MyHero.Level.ToString();
    }

    private void OnEnIconLoaded(UIAtlas atlas, string spName)
    {
        EnIcon.atlas = atlas;
        EnIcon.spriteName = spName;
    }

    private void UpdateEneryInfor()
    {
        // With no opponent yet, the enemy panel keeps whatever it last showed.
        if (ArenaManager.MyArenaManager.m_Opponent == null)
            return;
        if (EnIcon.spriteName != ArenaManager.MyArenaManager.m_Opponent.IconName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(ArenaManager.MyArenaManager.m_Opponent.IconName, OnEnIconLoaded);
        }

        if (EnName.text != ArenaManager.MyArenaManager.m_Opponent.RoleName)
        {
            EnName.text = ArenaManager.MyArenaManager.m_Opponent.RoleName;
        }
        // The opponent's maximums come from m_AttrData, not from MaxHP/MaxMP as for the hero.
        EnHp.Set(ArenaManager.MyArenaManager.m_Opponent.HP, ArenaManager.MyArenaManager.m_Opponent.m_AttrData.GetHeroMaxHp());
        EnMp.Set(ArenaManager.MyArenaManager.m_Opponent.MP, ArenaManager.MyArenaManager.m_Opponent.m_AttrData.GetHeroMaxSp());
        EnLv.text = ArenaManager.MyArenaManager.m_Opponent.Level.ToString();
    }

    
    void UpdateOther()
    {
        if ((int)ArenaManager.MyArenaManager.m_fPKLeftTime < 0)
        {
            lb_Time.text = "01:40";
        }
        else
        {
            // Seconds are truncated, so 75.9 gives 75. TimeSpan prints "00:01:15", which is parsed
            // as a time of day and formatted as "01:15".
            System.TimeSpan lefttime = new System.TimeSpan(0,0,(int)ArenaManager.MyArenaManager.m_fPKLeftTime);
            lb_Time.text = System.Convert.ToDateTime(lefttime.ToString()).ToString("mm:ss");

            // The int cast truncates the time scale, so 1.5 shows as 1.
            int speed = (int)Time.timeScale;
            // Two publish versions put the speed into a localized format string; all others show
            // the bare number.
            if (Game.Instance.m_Publish == PUBLISH_VERSION.SELTENOR_KORA 
                || Game.Instance.m_Publish == PUBLISH_VERSION.SELTENOR_KORA_ANDROID)
            {
                lb_add.text = string.Format(Localization.Localize("Speed"), speed.ToString());
            }
            else
            {
                lb_add.text = speed.ToString();
            }
        }
    }

    void Update()
    {
        UpdateHeroInfor();
        UpdateEneryInfor();
        UpdateOther();
    }

    /// <summary>
    /// Write-only; it shows or hides the speed button, whose click calls SetPKTimeScale.
    /// </summary>
    public bool EnbaleSpeed
    {
        set
        {
            btn.gameObject.SetActive(value);
        }
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active == true)
        {
            if (GlobalTools.Instance.onShaLou != null)
            {
                // TournamentFrame calls this with true before it requests arena info; the HUD
                // passes false when it opens.
                GlobalTools.Instance.onShaLou.Invoke(false);
            }

            go_Hero.transform.localPosition = heroClosePos;
            go_Enery.transform.localPosition = EneryClosePos;
            go_Time.transform.localPosition = timeClosePos;

            TweenPosition.Begin(go_Hero, 0.5f, heroOpenPos);
            TweenPosition.Begin(go_Enery, 0.5f, EneryOpenPos);
            TweenPosition.Begin(go_Time, 0.5f, timeOpenPos);

            // Each activation starts with the speed and record buttons hidden and the recording
            // flag off.
            EnbaleSpeed = false;
            startRecord = false;
            btn_StartREC.gameObject.SetActive(false);
        }
    }
}
