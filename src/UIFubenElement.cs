/*
 * A card for one copy in a group of single-player copies. SetFubenElem reads the hero's status
 * record for the copy and fills in stars, icon, name, the open-level or entry-count label, the
 * gray state and the guide arrow. It then sets the gift marker through SetGiftGetStatus, registers
 * guide hints and shows the mission tip. The record is kept in temp. The enter button ignores
 * clicks until a record has been found, and otherwise opens the copy frame and hands it temp once
 * the frame is shown.
 */
using UnityEngine;

public class UIFubenElement : MonoBehaviour
{
    public UIEventListener btn_enter;
    public UISprite[] sp_stars;
    public UILabel lb_openlevel;

    int nGroupID;
    int nCopyID;

    public UISprite sp_Icon;
    public GameObject obj_Star;

    /// <summary>
    /// Filled by SetFubenElem through TryGetValue; the enter button and SetGiftGetStatus read it.
    /// </summary>
    private CopyStatus temp;

    public UILocalize lb_CopyName;
    public UISprite sp_Sub;
    public GameObject tips;
    public GameObject arrow;
    public GameObject go_Fx;
    
    /// <summary>
    /// Copy ids that the arrow logic checks. Ids missing from CopyConfig.dic are skipped.
    /// </summary>
    int[] expCopyIDs = new int[] { 6,12,18,24,33,39,45,51,57,63,69 };

    public void SetFubenElem(int nGroupId, int nCopyId)
    {
        // All three stars are grayed before the lookup, so a card whose copy has no status record
        // still shows three gray stars.
        for (int i = 0; i < 3; i++)
        {
            sp_stars[i].spriteName = "P2graystar";
        }
        nGroupID = nGroupId;
        nCopyID = nCopyId;

        // Without a status record, the method returns here and skips the icon, name, type labels,
        // gift marker, guide hint and mission tip.
        if (false == Hero.MyHero.myRoleData.m_SingleCopyStatus.TryGetValue(nCopyId, out temp))
        {
            return;
        }

        // Lights the first m_nStar stars. For example, 2 stars gives two lit stars and one gray
        // star. A count above the length of sp_stars would go out of range.
        for (int i = 0; i < temp.m_nStar; i++)
        {
            sp_stars[i].spriteName = "activity_14";
        }

        string icon_name = CopyManager.MyCopyManager.GetIconName(temp.m_nCopyID);
        // The atlas is loaded only for a non-empty name that differs from the current sprite.
        // OnIconLoaded applies it when loading finishes.
        if (false == string.IsNullOrEmpty(icon_name) && icon_name != sp_Icon.spriteName)
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(icon_name, new IconSet.AtlasLoaded(OnIconLoaded));

        lb_CopyName.Key = CopyManager.MyCopyManager.GetCopyName(nCopyId);

        switch ((FubenFrameType)temp.m_nCopyType)
        {
            case FubenFrameType.SINGLE_MAN:
                // Exp copies replace the stars with a remaining-entries label built from the
                // "HeroCopyEnterTimes" format.
                if (temp.m_bIsExpFuben == 1)
                {
                    obj_Star.SetActive(false);
                    lb_openlevel.gameObject.SetActive(true);
                    lb_openlevel.text = string.Format(Localization.Localize("HeroCopyEnterTimes"),temp.m_nLeftTime.ToString());
                }
                else
                {
                    obj_Star.SetActive(true);
                    lb_openlevel.gameObject.SetActive(false);
                }
                // A copy that cannot be entered has its whole card grayed and its arrow hidden.
                if (CopyManager.MyCopyManager.IsCanEnterSingeManCopy(nGroupID,nCopyID) == false)
                {
                    arrow.SetActive(false);
                    NGUITools.GrayGameObject(gameObject, true);
                }
                else
                {
                    int m = Hero.MyHero.myRoleData.getCurrMission();
                    if (temp.m_nStar == 0 && temp.m_bIsExpFuben == 0 && Hero.MyHero.myRoleData.getCurrMission() > 2201)
                    {
                                // These checks read the status of the copy whose id is the
                                // config's m_nNeedCopy plus one, and those indexer reads expect
                                // that record to exist. Whichever branch runs, the arrow ends up
                                // inactive.
                                if (Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyConfig.dic[temp.m_nCopyID].m_nNeedCopy + 1].m_bIsExpFuben == 1
                                && Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyConfig.dic[temp.m_nCopyID].m_nNeedCopy + 1].m_nCopyLevel[0] == -1)
                                {
                                    arrow.SetActive(false);
                                }
                                else if(Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyConfig.dic[temp.m_nCopyID].m_nNeedCopy + 1].m_bIsExpFuben == 1
                                && Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyConfig.dic[temp.m_nCopyID].m_nNeedCopy+1].m_nCopyLevel[0]!= - 1)
                                {
                                    arrow.SetActive(false);
                                }
                                else if(Hero.MyHero.myRoleData.m_SingleCopyStatus[CopyConfig.dic[temp.m_nCopyID].m_nNeedCopy + 1].m_bIsExpFuben != 1)
                                {
                                    for (int i = 0; i < expCopyIDs.Length; i++)
                                    {
                                        if (CopyConfig.dic.ContainsKey(expCopyIDs[i]))
                                        {
                                            // For each listed exp copy below this copy's id, its
                                            // m_nCopyLevel[0] is compared with -1, and the loop
                                            // stops at the first match.
                                            if (temp.m_nCopyID > expCopyIDs[i] && Hero.MyHero.myRoleData.m_SingleCopyStatus[expCopyIDs[i]].m_nCopyLevel[0] == -1)
                                            {
                                                arrow.SetActive(false);
                                                break;
                                            }
                                            else
                                            {
                                                arrow.SetActive(false);
                                            }
                                        }
                                    }
                                }
					}
                    else if (temp.m_bIsExpFuben == 1 && temp.m_nCopyLevel[0] == -1 && Hero.MyHero.myRoleData.getCurrMission() > 2201)
                    {
                        for (int i = 0; i < expCopyIDs.Length; i++)
                        {
                            if (CopyConfig.dic.ContainsKey(expCopyIDs[i]))
                            {
                                if (temp.m_nCopyID > expCopyIDs[i] && Hero.MyHero.myRoleData.m_SingleCopyStatus[expCopyIDs[i]].m_nCopyLevel[0] == -1)
                                {
                                    arrow.SetActive(false);
                                    break;
                                }
                                else
                                {
                                    arrow.SetActive(false);
                                }
                            }
                        }
                    }
                    else
                    {
                        arrow.SetActive(false);
                    }
                    // Any copy that can be entered is ungrayed, whatever happened to the arrow.
                    NGUITools.GrayGameObject(gameObject, false);
                }
                break;
            case FubenFrameType.SINGLE_HERO:
                obj_Star.SetActive(false);
                // Hero copies always show the open-level label. The green format is used once the
                // hero's level has reached m_nCurrentCopyLevel, and the plain format below it.
                if ( Hero.MyHero.Level >= temp.m_nCurrentCopyLevel)
                {
                    lb_openlevel.gameObject.SetActive(true);
                    lb_openlevel.text = string.Format(Localization.Localize("HeroCopyOpenLevelGreen"), temp.m_nCurrentCopyLevel.ToString());
                }
                else
                {
                    lb_openlevel.gameObject.SetActive(true);
                    lb_openlevel.text = string.Format(Localization.Localize("HeroCopyOpenLevel"), temp.m_nCurrentCopyLevel.ToString());
                }
                break;
            default:
                obj_Star.SetActive(false);
                lb_openlevel.gameObject.SetActive(false);
                break;
        }

        // Filled through ref by MissionPlane.MissionCopyInfo further down.
        int currSingleGroupID = -1;
        SetGiftGetStatus();

        // Same guide-hint registration as UIFuben: ids 1 to 8, or 101, under "FirstFuben" followed
        // by the id.
        if (nCopyID > 0 && nCopyID < 9 || nCopyID == 101)
        {
            UIEventListener handle = this.gameObject.GetComponent<UIEventListener>();
            if (handle == null)
            {
                handle = this.gameObject.AddComponent<UIEventListener>();
            }
            string field = "FirstFuben" + nCopyID;
            UIHintManager.AddHintBtn(field, handle);
        }

        // When MissionCopyInfo returns false, the tip keeps its previous state. Otherwise it shows
        // only when no copy mission is reported and the returned id equals this card's copy id.
        if (MissionPlane.Instance.MissionCopyInfo(ref currSingleGroupID))
        {
            if (UIHintManager.IsCopyMission())
            {
                tips.SetActive(false);
            }
            else if (currSingleGroupID == nCopyID)
            {
                tips.SetActive(true);
            }
            else
            {
                tips.SetActive(false);
            }
        }
    }

    void OnIconLoaded(UIAtlas atlas, string spName)
    {
        sp_Icon.atlas = atlas;
        sp_Icon.spriteName = spName;
    }

    void Start()
    {
        btn_enter.onClick += delegate(GameObject go)
        {
            // A card whose lookup failed cannot be entered.
            if (temp == null)
                return;
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_NEW_FUBEN_FRAME_ELEM, this.onCallBack, false);
        };
    }

    void onCallBack()
    {
        // The "as" cast gives null if the registered frame is not a UINewFuBenFrame, and in that
        // case nothing is passed.
        UINewFuBenFrame frame = (CommonUIManager.Instance.GetFrame(ID_FRAME.ID_NEW_FUBEN_FRAME_ELEM) as UINewFuBenFrame);
        if (frame != null)
        {
            frame.SetFubenFrame(temp);
        }
    }

    void SetGiftGetStatus()
    {
        if (temp == null)
        {
            sp_Sub.gameObject.SetActive(false);
            go_Fx.SetActive(false);
            return;
        }

        bool bGetGift = false;
        // Reward flags equal to 1 mark a gift ready to claim. Exp single-player copies check only
        // slot 0, other single-player copies check any of slots 0 to 2, and hero copies check slot
        // 0. Other types never show the marker.
        switch ((FubenFrameType)temp.m_nCopyType)
        {
            case FubenFrameType.SINGLE_MAN:
                {
                    if (temp.m_bIsExpFuben == 1)
                    {
                        if (temp.m_nRewardStatus[0] == 1)
                        {
                            bGetGift = true;
                        }
                    }
                    else if (temp.m_nRewardStatus[0] == 1 || temp.m_nRewardStatus[1] == 1 || temp.m_nRewardStatus[2] == 1)
                    {
                        bGetGift = true;
                    }
                }
                break;
            case FubenFrameType.SINGLE_HERO:
                {
                    if (temp.m_nRewardStatus[0] == 1)
                    {
                        bGetGift = true;
                    }
                }
                break;
        }
        //是否有礼包领取
        sp_Sub.gameObject.SetActive(false);
        if (null != go_Fx)
        {
            go_Fx.SetActive(bGetGift);
        }
        if (bGetGift)
        {
            NGUITools.GrayGameObject(sp_Sub.gameObject, false);
        }
    }
}
