/*
 * Orders players by ascending m_nRank, so a sort puts lower ranks first.
 */
using System.Collections.Generic;
using UnityEngine;

class SortPlayer : IComparer<PKPlayerInfo>
{    
    #region IComparer Members

    public int Compare(PKPlayerInfo x, PKPlayerInfo y)
    {
        return x.m_nRank.CompareTo(y.m_nRank);
    }
    #endregion
}
