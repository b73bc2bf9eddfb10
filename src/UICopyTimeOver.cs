/*
 * Time-over banner for an instance, shown for ExistTime seconds on the time-over event. When the
 * countdown ends, a guild copy shows a box with the guild's total damage and leaves only on OK;
 * any other copy schedules LeaveCopy one second later.
 */
using UnityEngine;

public class UICopyTimeOver : MonoBehaviour {

    private float mCurTime = 0.0f;
    public float ExistTime = 2.0f;

	// Use this for initialization
	void Start () 
    {
        CopyManager.MyCopyManager.onShowTimeOver += OnTimeOver;
        gameObject.SetActive(false);
	}

    void OnTimeOver()
    {   
         Hero.PlaySound(212);
        mCurTime = ExistTime;
        gameObject.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (mCurTime <= 0.0f)
        {
            // With no controller yet, the banner stays active and this check repeats every frame
            // until one exists.
            if (Hero.MyHero.m_Controller == null)
            {
                return;
            }
            if (CopyManager.MyCopyManager.m_nCurrentCopyType == (int)COPY_TYPE.COPY_TYPE_GUILD)
            {
                long tempNum = GuildManager.Instance.totalDamage;
                string[] temp = new string[] { tempNum.ToString() };
                MessageBox.Show("tip", "GuildMonsterTimeOver", temp, null, onClickOK, null, true, MessageBox.MESSAGE_BOX_TYPE.ONLY_OK);
            }
            else
            {
                Hero.MyHero.m_Controller.Invoke("LeaveCopy", 1.0f);
            }
            gameObject.SetActive(false);
        }
        else
        {
            mCurTime -= Time.deltaTime;
        }
	}

    void onClickOK(object[] arg)
    {
        Hero.MyHero.m_Controller.Invoke("LeaveCopy", 1.0f);
    }
}
