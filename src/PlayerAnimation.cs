/*
 * Plays a character's legacy Unity animations from a table of AnimationSet entries, each keyed by
 * an integer state. Callers request a state through SetAniState or m_newState. On the next Update
 * the first matching set becomes current, its clip restarts with the set's speed, and any camera
 * shake is applied. LateUpdate turns time since m_BeginTime into scaled animation time, fires
 * keyframe methods by name on every AnimateMsgAccepter in the children, and calls methodWhenEnd
 * while nothing is playing. Clips load asynchronously through ResourceManager and are registered
 * by OnAniLoaded, which may start a clip whose state was requested before it arrived.
 */
using System;
using UnityEngine;

[Serializable]
public class AniKeyStr
{
    /// <summary>
    /// Measured in scaled animation time: LateUpdate compares it against real elapsed time
    /// multiplied by normalspeed and the current speed rate.
    /// </summary>
    public float m_fKeyTime;        //关键帧时间
    /// <summary>
    /// Invoked by name on each AnimateMsgAccepter found under the object, except PlayerAnimation
    /// components.
    /// </summary>
    public string m_MethodToDo; //方法名
}

[Serializable]
public class JumpArg
{
    public enum JumpType
    {
        SIN,
        LINE,
        /// <summary>
        /// The sine arc that SIN names; CharacterMovementMotor calls it PARABOLA.
        /// </summary>
        PARABOLA = SIN,
    }

    public int AudioClipId;
    public JumpType m_JumpType;
    public float speed = 1.0f;
    public float maxDistance = 10.0f;
    public int jumpAni = 1;
}

[Serializable]
public class EffectSet
{
    public int m_effectId;
    public string m_bindNode;
}

[Serializable]
public class PlaySoundSet
{
    /// <summary>
    /// PlaySound only requests audio when this is greater than zero, so the default -1 and also 0
    /// mean no sound.
    /// </summary>
    public int sound = -1;
    public float volume = 1;
}

//角色动画设置
[Serializable]
public class AnimationSet
{
    public bool bLoop;					//是否循环
    /// <summary>
    /// Update and the other lookups take the first set with a matching state, so only the first of
    /// any duplicate states is ever played.
    /// </summary>
    public int nState;					//对应状态
    public string m_szAniClipName;		//动画名
    public int nAniLayer = 1;			//动画层次
	/// <summary>
	/// LateUpdate invokes this on every frame while the Animation is not playing, not once. The
	/// name "BossWaitAniEnd" is sent only to PlayerAnimation components, and every other name to
	/// all components except them.
	/// </summary>
	public string methodWhenEnd;        //动画播完时调用的方法
    /// <summary>
    /// Multiplied by the speed rate from SetAniState, both for the clip's playback speed and for
    /// the keyframe clock.
    /// </summary>
    public float normalspeed = 1.0f;    //正常速度
    /// <summary>
    /// A value of zero counts as unset, and GetLastAniWalkSpeedFactor then returns 1.
    /// </summary>
    public float m_WalkSpeedFactor;//走动速度因子
    //关键帧设置
    public AniKeyStr[] m_KeyFrame;
    /// <summary>
    /// When true, the five shake values below are copied onto the main camera's CameraShake at the
    /// moment this state is entered.
    /// </summary>
    public bool isShake=false;//是否在当前状态下播放震屏动作
    public float shakeWidth = 0;
    public float shakeHeight = 0;
    public float shakeDepth = 0;
    public float shakeLastTime = 0.5f;
    public int shakeTime = 1;//震屏在冲量作用下摇晃的次数

    public float m_WalkFriction = 4.8f;//减速时的摩擦速度


	public JumpArg jumpArg;

    public EffectSet[] m_efSet;
    public PlaySoundSet m_playSound;

};

/// <summary>
/// Because it derives from AnimateMsgAccepter, it appears in its own GetComponentsInChildren
/// result, which is why the dispatch loops skip PlayerAnimation entries.
/// </summary>
public class PlayerAnimation : AnimateMsgAccepter
{
    public Animation m_animation;  // the animation component
    /// <summary>
    /// Gathered once in Start, so accepters added to the hierarchy later never receive keyframe or
    /// end calls.
    /// </summary>
    AnimateMsgAccepter[] scriptWithMethodWhenEnd = null;

    public AnimationSet[] AniSets;  //角色动画set
    /// <summary>
    /// -1 means no state has been applied. Update acts only when m_newState differs from this, so
    /// resetting it to -1 forces the same state to replay.
    /// </summary>
    int m_curState = -1;       //动画状态，当只需要播动画的时候，由播动画的脚本设置该值
    /// <summary>
    /// While this is negative, Update returns before doing any state handling.
    /// </summary>
    int newState;       //新动画状态，在下一次播动画时赋值给m_curState。角色状态逻辑脚本会设置该值
    public int m_newState
    {
        get { return newState; }
        set { newState = value; }
    }
    /// <summary>
    /// The set whose clip and timing are current. It stays unchanged when a requested state has no
    /// matching set.
    /// </summary>
    private AnimationSet m_lastAniSet;
    public bool m_bIsOpponent = false;
    /// <summary>
    /// Scaled time seen at the previous LateUpdate. A keyframe fires when time crosses it from
    /// below, e.g. previous 0.48 and now 0.52 fires a key at 0.5 exactly once. Setting it to -1 on
    /// a state change lets keys at 0 fire.
    /// </summary>
    float m_fPreAniTime;//用于判断是否可以触发AnimationSet.KeyFrame.KeyValue所作用的对象的方法
    int m_fori;//判断是否可以调用之前KeyValue中所存储的方法
    /// <summary>
    /// Set by Stop and cleared by SetAniState. Update is skipped while it is set, but LateUpdate
    /// still runs.
    /// </summary>
    bool m_bStop = false;//使用此字段判断角色是否停止

    public float BeginTime
    {
        get { return m_BeginTime; }
    }
    float m_BeginTime = 0;
    float m_tt;

    /// <summary>
    /// 保存与该动画相关的内容
    /// </summary>
    void OnAniLoaded(UnityEngine.Object asset, object arg)
    {
        if (null == m_animation)
        {
            return;
        }
        if (null == asset)
        {
            return;
        }
        int a_nAniIndex = -1;
        // Get the animation.
        AnimationClip clip = (AnimationClip)asset;
        // A clip already registered under this name is left as it is, so repeated load callbacks
        // don't reset its settings.
        if (m_animation[clip.name] != null)
        {
            return;
        }

        // When several sets share a clip name, the loop mode, layer and speed come from the first
        // of them only.
        for (int i = 0; i < AniSets.Length; ++i)
        {
            if (clip.name == AniSets[i].m_szAniClipName)
            {
                a_nAniIndex = i;
                break;
            }
        }
        if (a_nAniIndex < 0)
        {
            return;
        }

        m_animation.AddClip(clip, clip.name);
        if (AniSets[a_nAniIndex].bLoop)
        {
            m_animation[AniSets[a_nAniIndex].m_szAniClipName].wrapMode = WrapMode.Loop;
        }
        else
        {
            m_animation[AniSets[a_nAniIndex].m_szAniClipName].wrapMode = WrapMode.Once;
        }
        m_animation[AniSets[a_nAniIndex].m_szAniClipName].layer = AniSets[a_nAniIndex].nAniLayer;
        // Uses the speed rate in effect when loading finishes, not when the request was made.
        m_animation[AniSets[a_nAniIndex].m_szAniClipName].speed = AniSets[a_nAniIndex].normalspeed * m_newSpeedRate;

        // The state was switched to before its clip existed, so Update could not crossfade to it.
        // The clip is started here instead.
        if (m_lastAniSet == AniSets[a_nAniIndex])
        {
            m_animation.clip = clip;
            m_animation.CrossFade(m_lastAniSet.m_szAniClipName);
        }

        m_animation.SyncLayer(AniSets[a_nAniIndex].nAniLayer);
    }

    bool m_BossWaitEnd = false;
    public bool BossWaitEnd
    {
        get { return m_BossWaitEnd; }
    }
    void BossWaitAniEnd()
    {
        m_BossWaitEnd = true;
    }

    /// <summary>
    /// 请求动画组件
    /// </summary>
    void RequestAnimation()
    {
        // Add the component and make that the animation.
        m_animation = gameObject.GetComponent(typeof(Animation)) as Animation;
        if (null == m_animation)
        {
            m_animation = gameObject.AddComponent(typeof(Animation)) as Animation;
        }
        // Loop is the component default. OnAniLoaded overrides it per clip.
        m_animation.wrapMode = WrapMode.Loop;
        //没有设置动画集直接返回
        if (AniSets.Length <= 0)
            return;

        m_Pctr = gameObject.GetComponent<PlayerController>();
        // && binds tighter than ||, so AlwaysAnimate applies to monsters, to a controlled player
        // outside the city, to copy types 3 or 11, or to opponents. Everything else stops
        // animating when it is off-screen.
        if (m_Monster != null || (null != m_Pctr && !Hero.MyHero.InCity
            || (CopyManager.MyCopyManager.m_nCurrentCopyType == 3
            || CopyManager.MyCopyManager.m_nCurrentCopyType == 11)
            || m_bIsOpponent))
        {
            m_animation.cullingType = AnimationCullingType.AlwaysAnimate;
        }
        else
        {
            m_animation.cullingType = AnimationCullingType.BasedOnRenderers;
        }
        m_animation.playAutomatically = true;

        foreach (AnimationSet aSet in AniSets)
        {
            if (!string.IsNullOrEmpty(aSet.m_szAniClipName))
            {
				// Each completed load calls OnAniLoaded. Sets that share a clip name issue
				// repeated requests, and the later ones return at its name check.
				ResourceManager.MyResMgr.AddRequest(aSet.m_szAniClipName, "AnimationClip", OnAniLoaded, null, false, true);
            }
        }
    }
    /// <summary>
    /// If the first set loops, it is made current with m_newState equal to m_curState. Update then
    /// skips its switch branch and starts the clip through its loop-restart check instead.
    /// </summary>
    public void Start()
    {
        scriptWithMethodWhenEnd = gameObject.GetComponentsInChildren<AnimateMsgAccepter>();
        m_fPreAniTime = -1;
        if (AniSets != null && AniSets.Length >= 1 && AniSets[0].bLoop)
        {
            m_BeginTime = Time.time;
            m_lastAniSet = AniSets[0];
            m_curState = m_lastAniSet.nState;
            m_newState = m_curState;
        }
    }
    public void OnEnable()
    {
        // Runs before Start and on every re-enable, refreshing the cached controller and monster
        // references that the culling choice depends on.
        m_Pctr = gameObject.GetComponent<PlayerController>();
        m_Monster = gameObject.GetComponent<MonsterAI>();
    }

    float m_fTmpSpeed = 0.0f;//用于保存AniMationSet.NormalSpeed的值
    AnimationSet m_pausedAniSet = null;
    PlayerController m_Pctr = null;
    MonsterAI m_Monster = null;


    void PlaySound()
    {
        // m_lastAniSet must already be set. The configured volume travels as the request argument
        // to OnPlaySound.
        if (m_lastAniSet.m_playSound != null && m_lastAniSet.m_playSound.sound > 0)
        {
            var cfg = AudioConfig.dic[m_lastAniSet.m_playSound.sound];
            ResourceManager.MyResMgr.AddRequest(cfg.m_Name, "Audio", OnPlaySound, cfg.m_Volume, false, true);
        }
    }
    void OnPlaySound(UnityEngine.Object clip, object arg)
    {
        if (null != gameObject)
        {
            NGUITools.PlaySound((AudioClip)clip, (float)arg, gameObject);
        }
    }

    bool canShow = false;
    //墙边模型渐消 不需要修改动画播放进程
    void CheckCanShow()
    {
        // Only objects with a PlayerController take part. If no SkinnedMeshRenderer is found, the
        // lookup repeats every frame.
        if (null != m_Pctr && null != m_animation)
        {
            if (skin == null)
            {
                skin = gameObject.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
            }

            if (m_animation.isPlaying)
            {
                if (null != skin && !skin.enabled)
                {
                    skin.enabled = true;
                }
            }
        }
    }

    #region 置动画

    private SkinnedMeshRenderer skin;//墙边模型渐消

    float m_newSpeedRate = 1.0f;

    public void Update()
    {
        if (m_bStop)
            return;
        if (null == m_animation)
        {
            RequestAnimation();
        }
        if (m_newState < 0)
            return;
        // Only a change of requested state is handled here. Replaying the same state needs
        // SetAniState with bResetCurState.
        if (m_newState != m_curState)
        {
            int a_nFindAni = -1;
            bool flag = false;
            for (int a_nFori = 0; a_nFori < AniSets.Length; ++a_nFori)
            {
                if (AniSets[a_nFori].nState == m_newState)
                {
                    flag = true;
                    a_nFindAni = a_nFori;
                    break;
                }
            }

            if (flag)
            {
                m_BeginTime = Time.time;

                if (m_newState != m_curState)
                {
                    // Stopping and rewinding clears the previous clip, so the new one starts from
                    // its beginning.
                    m_animation.Stop();
                    m_animation.Rewind();
                }

                m_lastAniSet = AniSets[a_nFindAni];
                m_curState = m_newState;
                m_fPreAniTime = -1;

                // The clip may still be loading. OnAniLoaded applies the speed when it arrives.
                if (m_animation[AniSets[a_nFindAni].m_szAniClipName] != null)
                {
                    m_animation[AniSets[a_nFindAni].m_szAniClipName].speed = AniSets[a_nFindAni].normalspeed * m_newSpeedRate;
                }

                if (AniSets[a_nFindAni].isShake && Camera.main != null)
                {
                    var camShake = Camera.main.gameObject.GetComponent<CameraShake>();
                    if (camShake != null)
                    {
                        camShake.shakeLastTime = AniSets[a_nFindAni].shakeLastTime;
                        camShake.shakeWidth = AniSets[a_nFindAni].shakeWidth;
                        camShake.shakeHeight = AniSets[a_nFindAni].shakeHeight;
                        camShake.shakeDepth = AniSets[a_nFindAni].shakeDepth;
                        camShake.shakeTime = AniSets[a_nFindAni].shakeTime;
                    }
                }

                // Non-looping sets are started once here. Looping sets are started by the check
                // below because Stop left nothing playing.
                if (!m_lastAniSet.bLoop)
                {
                    if (m_animation[m_lastAniSet.m_szAniClipName] != null)
                    {
                        m_animation.CrossFade(m_lastAniSet.m_szAniClipName);
                    }
                }
            }
            else
            {
                // The unmatched state is recorded so the search doesn't repeat every frame. The
                // previous set and its clip stay current.
                m_curState = m_newState;
            }
        }
        // Restarts a looping clip whenever playback has ended, including right after a switch in
        // the same frame.
        if (m_lastAniSet != null && m_lastAniSet.bLoop && m_animation[m_lastAniSet.m_szAniClipName] != null)
        {
            if (!m_animation.isPlaying)
            {
                m_animation.CrossFade(m_lastAniSet.m_szAniClipName);
            }
        }
    }
    #endregion

    /// <summary>
    /// Jumps the current clip to a fraction of its length: a 2-second clip with scale 0.25 goes to
    /// 0.5 s. m_BeginTime is not moved, so the keyframe clock keeps its own time.
    /// </summary>
    public void SetLastAniTime(int state, float scale)
    {
        if (m_lastAniSet.nState != state)
        {
            return;
        }
        m_animation[m_lastAniSet.m_szAniClipName].time = m_animation[m_lastAniSet.m_szAniClipName].length * scale;
    }

    private AnimationSet FindAniSetByState(int ns)
    {
        for (int i = 0; i < AniSets.Length; i++)
        {
            if (AniSets[i].nState == ns)
            {
                return AniSets[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Only records the request. The switch, the speed and the stop-flag effects take place in the
    /// next Update.
    /// </summary>
    public void SetAniState(int nState, bool bStop = false, bool bResetCurState = false, float speedrate = 1)
    {
        m_bStop = false;
        if (bStop && m_animation != null)
        {
            m_animation.Stop(); //立即停止
            m_animation.Rewind();
        }
        if (bResetCurState)
        {
            m_curState = -1;
        }
        m_newState = nState;
        m_newSpeedRate = speedrate;
    }

    /// <summary>
    /// Only acts when state is the current one, and it sets the clip speed to normalspeed × speed
    /// (e.g. 1.2 × 0.5 = 0.6). m_newSpeedRate is unchanged, so the keyframe clock keeps its old
    /// rate.
    /// </summary>
    public void UpdateAniSpeed(int state, float speed)
    {
        int a_nFindAni = -1;
        bool flag = false;
        for (int a_nFori = 0; a_nFori < AniSets.Length; ++a_nFori)
        {
            if (AniSets[a_nFori].nState == m_curState)
            {
                flag = true;
                a_nFindAni = a_nFori;
                break;
            }
        }
        if (flag)
        {
            if (m_curState == state && m_animation[AniSets[a_nFindAni].m_szAniClipName] != null)
            {
                m_animation[AniSets[a_nFindAni].m_szAniClipName].speed = AniSets[a_nFindAni].normalspeed * speed;
            }
        }
    }

    public int GetAniState()
    {
        return m_curState;
    }

    /// <summary>
    /// Indexes the current set's effect list. An id equal to or beyond its length gives null.
    /// </summary>
    public EffectSet GetEffectSetById(int id)
    {
        if (m_lastAniSet.m_efSet.Length <= id)
        {
            return null;
        }

        return m_lastAniSet.m_efSet[id];
    }

    //获取当前动画状态的走动速度因子
    public float GetLastAniWalkSpeedFactor()
    {
        if (m_lastAniSet != null && m_lastAniSet.m_WalkSpeedFactor != 0)
        {
            return m_lastAniSet.m_WalkSpeedFactor;
        }
        else
        {
            return 1;
        }
    }

    public float GetLastAniWalkFriction()
    {
        if (m_lastAniSet != null && m_lastAniSet.m_WalkSpeedFactor != 0)
        {
            return m_lastAniSet.m_WalkFriction;
        }
        else
        {
            return 4.8f;
        }
    }

    public JumpArg LastAniJumpArgs
    {
        get
        {
            if (m_lastAniSet != null)
                return m_lastAniSet.jumpArg;
            return null;
        }
    }

    /// <summary>
    /// 立即将动画停止?
    /// </summary>
    public void Stop()
    {
        // Update stays blocked until SetAniState. LateUpdate keeps running, so methodWhenEnd is
        // invoked every frame while stopped.
        m_animation.Stop();
        m_bStop = true;
    }

    public AnimationSet LastAniSet
    {
        get
        {
            return m_lastAniSet;
        }
    }

    public void LateUpdate()
    {
        CheckCanShow();

        if (m_lastAniSet != null)
        {
            // For example, begin 10, now 11.5, normalspeed 2 and rate 1 give m_tt = 3.
            m_tt = (Time.time - m_BeginTime) * m_lastAniSet.normalspeed * m_newSpeedRate;

            //执行Keyframe处的方法
            for (m_fori = 0; m_fori < m_lastAniSet.m_KeyFrame.Length; ++m_fori)
            {
                if (m_fPreAniTime < m_lastAniSet.m_KeyFrame[m_fori].m_fKeyTime && m_tt >= m_lastAniSet.m_KeyFrame[m_fori].m_fKeyTime)
                {
                    if (scriptWithMethodWhenEnd != null)
                    {
                        for (int k = 0; k < scriptWithMethodWhenEnd.Length; ++k)
                        {
                            if (scriptWithMethodWhenEnd[k] is PlayerAnimation)
                                continue;
                            scriptWithMethodWhenEnd[k].Invoke(m_lastAniSet.m_KeyFrame[m_fori].m_MethodToDo, 0);
                        }
                    }
                }
            }

            //播动画动作当动画完成后执行绑定的方法
            if (m_animation != null && !m_animation.isPlaying)
            {
                if (scriptWithMethodWhenEnd != null && m_lastAniSet.methodWhenEnd != string.Empty)
                {
                    for (int k = 0; k < scriptWithMethodWhenEnd.Length; ++k)
                    {
                        if (scriptWithMethodWhenEnd[k] != null)
                        {
                            // BossWaitAniEnd goes only to PlayerAnimation, which sets BossWaitEnd.
                            if (m_lastAniSet.methodWhenEnd == "BossWaitAniEnd")
                            {
                                if (scriptWithMethodWhenEnd[k] is PlayerAnimation)
                                {
                                    scriptWithMethodWhenEnd[k].Invoke(m_lastAniSet.methodWhenEnd, 0);
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (scriptWithMethodWhenEnd[k] is PlayerAnimation)
                                    continue;
                                scriptWithMethodWhenEnd[k].Invoke(m_lastAniSet.methodWhenEnd, 0);
                            }
                        }
                    }
                }
            }
            m_fPreAniTime = m_tt;
        }
    }

    /// <summary>
    /// Slows the set by a factor of 100 while keeping the keyframe clock continuous. With begin 10,
    /// now 12 and normalspeed 1, begin becomes -188 and speed 0.01, so m_tt stays 200 × 0.01 = 2.
    /// The m_fTmpSpeed guard keeps repeated calls from compounding.
    /// </summary>
    public void Pause()
    {
        if (m_fTmpSpeed == 0)
        {
            m_fTmpSpeed = m_lastAniSet.normalspeed;
            m_pausedAniSet = m_lastAniSet;
            m_BeginTime = Time.time - (Time.time - m_BeginTime) * 100;
            m_lastAniSet.normalspeed = m_fTmpSpeed / 100;
        }
        m_animation[m_lastAniSet.m_szAniClipName].speed = m_lastAniSet.normalspeed;
    }
    /// <summary>
    /// The original speed goes back to the set that was paused. The clock is rescaled only if that
    /// set is still current, since a state change already reset m_BeginTime. With the values above,
    /// begin goes from -188 back to 12 - 200/100 = 10.
    /// </summary>
    public void Continue()
    {
        if (m_fTmpSpeed != 0)
        {
            m_pausedAniSet.normalspeed = m_fTmpSpeed;
            if (m_pausedAniSet == m_lastAniSet)
            {
                m_BeginTime = Time.time - (Time.time - m_BeginTime) / 100;
            }
            m_animation[m_lastAniSet.m_szAniClipName].speed = m_lastAniSet.normalspeed * m_newSpeedRate;
            m_fTmpSpeed = 0;
        }
    }
    /// <summary>
    /// The integer Range gives 1 to 99, and 51 to 99 yields 1, so 1 comes up 49 times in 99.
    /// </summary>
    public int GetRandomIdleAction()
    {
        return UnityEngine.Random.Range(1, 100) > 50 ? 1 : 0;
    }
    /// <summary>
    /// Requires at least two sets. It makes set 0 or 1 current and crossfades to it, then forces
    /// the next Update to re-enter that state with its stop, rewind, speed and shake.
    /// </summary>
    public void RandomIdleAction()
    {
        int a_index = UnityEngine.Random.Range(1, 100) > 50 ? 1 : 0;
        m_BeginTime = Time.time;
        m_lastAniSet = AniSets[a_index];

        if (m_animation[AniSets[a_index].m_szAniClipName] != null)
        {
            m_animation.CrossFade(AniSets[a_index].m_szAniClipName);
        }
        m_curState = -1;
        m_newState = AniSets[a_index].nState;
    }

    bool m_AniPlaying = false;

    public void AniPlay()
    {
        m_AniPlaying = true;
    }
}

/// <summary>
/// Forwards pause and resume to the local player's controller, but only while its command is an
/// attack. It does nothing when no local player transform is registered.
/// </summary>
public class PlayerAnimationPause : MonoBehaviour
{
    void Start()
    {

    }

    public void Pause()
    {
        if (RoleTransformDict.Instance.m_LocalPlayerTrans == null)
        {
            return;
        }
        PlayerController pCtrl = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerController>() as PlayerController;
        if (pCtrl.m_Cmd == PlayerCommond.ePC_attack)
        {
            pCtrl.AttackAniBeginPause();
        }
    }
    public void Continue()
    {
        if (RoleTransformDict.Instance.m_LocalPlayerTrans == null)
        {
            return;
        }
        PlayerController pCtrl = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerController>() as PlayerController;
        if (pCtrl.m_Cmd == PlayerCommond.ePC_attack)
        {
            pCtrl.AttackAniEndPause();
        }
    }
}

/// <summary>
/// Serializable data for one skill, holding three action animation ids, three hit effect ids and
/// the bullet prefab with its launch point.
/// </summary>
[Serializable]
public class SkillInfo
{
    public int m_nSkId;
    //本技能的技能动作1id(共三段)
    public int m_Ani0Id;
    public int m_Ani1Id;
    public int m_Ani2Id;
    //本技能的HitEffect的id(共3个)
    public int m_HitEId1;
    public int m_HitEId2;
    public int m_HitEId3;
    //本技能飞行到目标对象身上的子弹对应的id(缓存预设体) 
    public bool m_BulletIsObj;//子弹形式:模型(通过该bool值加以区别) 
    public GameObject m_preBullet;//id对应的预设体
    public Transform m_BulletPos;//子弹飞行起始位置 
    public GameObject m_ObjSelectShadow;//放到预设里面
    //该技能需要配置的收集姿态的特效Id（放到预设里面）
    public int m_ShoujiEffectID;
}

[Serializable]
public class KeyParticleInfo
{
    //按键特效的id与类型
    public int m_nId;
    public bool m_IsObj;
    //角色武器上的按键特效的编号，0为左手，1为右手
    public int m_wpEfid;
    //按键特效预设对象数组，分别对应上边两个数组保存的内容
    public GameObject m_preEffect;
    //创建特效的时候从这里取得位置
    public Transform m_ShowPos;
}

class OnWatchTarget
{
    public float OnWatchTime;
    public float DoHurtTime;

    public GameObject TargetObj;
}
