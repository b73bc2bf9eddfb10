/*
 * Plays chained story dialogue from StoryConfig through one scene instance. StartStory only
 * records the ID, callback and args in statics and activates the object; the next Update hands
 * them to BeginStory. BeginStory shows the frame picked by the entry's anchor and types out its
 * text. A click, or waitForTime seconds without one, first completes the typing and then moves to
 * nextID. A negative nextID fires both callbacks and hides the object on the following Update.
 * Start also hides it on the first Update.
 */
using UnityEngine;

public class UIStoryManager : MonoBehaviour
{
    public delegate void StoryEnd(int endId , object[] args);
    public storyFrame[] frames;

    StoryEnd storyEnd;
    int currentId = -1;

    /// <summary>
    /// Set by the first Awake only; StartStory and Update call through it, so it must exist before
    /// a story starts.
    /// </summary>
    static UIStoryManager instance = null;
    bool beginTohide = false;
    TypewriterEffect typeWriter = null;
    bool m_Prepare = false;
    object[] m_args;
    static public StoryEnd OnStoryEnd;
    /// <summary>
    /// Static and reset by every OnClick; it drives the auto-advance timer.
    /// </summary>
    static public float lastClickTime = 0; 
    public float waitForTime = 5;
    static int s_StartStoryId = -1;
    static StoryEnd s_CallBack;
    static object[] s_Args;
	
	void Start ()
    {	
        beginTohide = true;
        HideFrame();
	}
    void HideFrame()
    {
        foreach (var v in frames)
        {
            v.Hide();
        }
    }

    static public bool IsStroy
    {
        get
        {
            return null != instance && instance.gameObject.activeSelf;
        }
    }

    void Awake()
    {
        if (null == instance)
            instance = this;
    }
	void Update ()
    {
        if (beginTohide)
        {
            gameObject.SetActive(false);
            // Each time the object hides, GameTipManager is asked to show its queued tips.
            GameTipManager.instance.ShowQeque();
            beginTohide = false;
        }
        if (!m_Prepare)
        {
            m_Prepare = true;
        }

        // A pending start is consumed once, then cleared so it does not repeat.
        if (s_StartStoryId >= 0)
        {
            instance.BeginStory(s_StartStoryId, s_CallBack, s_Args);
            s_StartStoryId = -1;
            s_CallBack = null;
            s_Args = null;
        }

        // With waitForTime 5, a line advances on its own five seconds after the last click or
        // automatic step.
        if (Time.time - lastClickTime >= waitForTime)
        {
            OnClick();          
        }    
	}

    static public void HideAll()
    {
        if (null != instance)
        {
            instance.gameObject.SetActive(false);
        }

        // Also drops any pending StartStory, so a story queued before this call never begins.
        s_StartStoryId = -1;
        s_CallBack = null;
        s_Args = null;
    }
  
    void OnClick()
    {
        lastClickTime = Time.time;
        if (!m_Prepare) return;
        if (!StoryConfig.dic.ContainsKey(currentId))
        {
            return;
        }
        // The first click finishes the typewriter text; only a later click moves to the next
        // entry.
        if (typeWriter.Offset < typeWriter.MaxOffset)
        {
            typeWriter.Offset = typeWriter.MaxOffset;
        }
        else
        {
            int nextId = StoryConfig.dic[currentId].nextID;
            if (nextId < 0)
            {
                if (null != storyEnd)
                    storyEnd(currentId , m_args);
                if (null != OnStoryEnd)
                    OnStoryEnd(currentId, m_args);
                beginTohide = true;
            }
            else
            {
                BeginStory(nextId, storyEnd,m_args);
            }            
        }
    }

    static public void StartStory(int id, StoryEnd callBack = null , object[] args = null)
    {
        s_StartStoryId = id;
        s_CallBack = callBack;
        s_Args = args;
        instance.gameObject.SetActive(true);
    }

    void BeginStory(int id , StoryEnd callBack = null , object[] args = null)
    {
        if (!StoryConfig.dic.ContainsKey(id))
        {
            return;
        }
        if (null == Hero.MyHero || null == Hero.MyHero.myRoleData)
        {
            return;
        }
        if (id < 0)
        {
            return;
        }
        m_args = args;
        CommonUIManager.Instance.HideAll(true);
        storyEnd = callBack;
        currentId = id;
        HideFrame();
        storyFrame frame = frames[StoryConfig.dic[id].anchor];
        frame.Show();
        UILocalize lb = frame.key;
        UISprite sp = frame.icon;        
        // The story text gets the hero's role name as its replacement value.
        lb.RepacleText = new string[] { Hero.MyHero.myRoleData.RoleName };
        lb.Key = StoryConfig.dic[id].key;
        // An icon value of "self" means the hero's half icon.
        if (StoryConfig.dic[id].icon != "self")
        {
            frame.SpName = StoryConfig.dic[id].icon;        
        }
        else
        {   
            frame.SpName = Hero.MyHero.HalfIconName;
        }
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        beginTohide = false;
        typeWriter = lb.gameObject.GetComponent<TypewriterEffect>();
        if (null == typeWriter)
        {
            typeWriter = lb.gameObject.AddComponent<TypewriterEffect>();
        }
       
        UILabel lblTest = lb.gameObject.GetComponent<UILabel>();
        // The text moves from the label into the effect and the label is cleared. Typing then
        // restarts at offset 0 at 12 characters a second.
        typeWriter.Text = lblTest.text; 
        lblTest.text = string.Empty;
       
        typeWriter.charsPerSecond = 12; 
        typeWriter.Offset = 0;
    }

}
