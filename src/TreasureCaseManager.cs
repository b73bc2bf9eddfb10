using System;
using UnityEngine;


[Serializable]
public class Case
{
    public bool m_bActive;
    public GameObject m_Obj;
    public int m_nPercent;

    public Case()
    {
        m_bActive = false;
        m_Obj = null;
        m_nPercent = 100;
    }
}

public class TreasureCaseManager : MonoBehaviour
{
    public Case[] TreasureCases;
    public int MinCaseNum;
    public int MaxCaseNum;

    void Start()
    {
        // Passes repeat until at least MinCaseNum are active, or as many as MaxCaseNum and the
        // array allow; each pass counts the active cases afresh.
        int Activenum = 0;
        int target = Mathf.Min(MinCaseNum, Mathf.Min(MaxCaseNum, TreasureCases.Length));
        while (Activenum < target)
        {
            Activenum = 0;
            for (int i = 0; i < TreasureCases.Length; i++)
            {
                // Counting stops once MaxCaseNum cases are active.
                if(Activenum>=MaxCaseNum)
                {
                    break;
                }

                if(TreasureCases[i].m_bActive)
                {
                    Activenum++;
                    continue;
                }

                // Range(0, 100) gives 0 to 99, and the check uses <=, so a percent of 99 or more
                // always activates and a percent of 0 still activates about 1 time in 100.
                int num = UnityEngine.Random.Range(0, 100);

                if (num <= TreasureCases[i].m_nPercent)
                {
                    TreasureCases[i].m_bActive = true;
                    Activenum++;
                }
            }
        }

        // Cases that stay inactive have their scene objects destroyed.
        for (int i = 0; i < TreasureCases.Length; i++)
        {
            if (!TreasureCases[i].m_bActive)
            {
                GameObject.Destroy(TreasureCases[i].m_Obj);
            }
        }
    }
}
