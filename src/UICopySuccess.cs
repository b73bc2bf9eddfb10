/*
 * Victory banner for an instance: the victory event plays a sound and shows it for ExistTime
 * seconds, then Update hides it and, for a PVE copy, schedules LeaveCopy on the hero controller
 * one second later.
 */
using UnityEngine;

public class UICopySuccess : MonoBehaviour {

    private float mCurTime = 0.0f;
    public float ExistTime = 2.0f;

	// Use this for initialization
	void Start () 
    {
        CopyManager.MyCopyManager.onShowVictory += OnSuccess;
        gameObject.SetActive(false);
	}

    void OnSuccess()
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
            gameObject.SetActive(false);
            if (CopyManager.MyCopyManager.m_nCurrentCopyType == (int)COPY_TYPE.COPY_TYPE_PVE)
            {
                Hero.MyHero.m_Controller.Invoke("LeaveCopy", 1.0f);
            }
        }
        else
        {
            mCurTime -= Time.deltaTime;
        }
	}
}
