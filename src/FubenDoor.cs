/*
 * Handles interaction with a door according to its m_type. Speak opens the matching UI frame,
 * shows a refusal message when the hero lacks access, asks for confirmation before leaving or
 * changing floor, or moves the hero on to the next wave. Frames open through
 * CommonUIManager.ShowUI with a private callback that fetches the same frame and sets its type or
 * data. Wave and floor moves use pos as the destination, consume it and destroy the door. Start
 * registers the door with NpcManager.
 */
using UnityEngine;
using ExitGames.Client.Photon.Lite;

public class FubenDoor : AnimateMsgAccepter
{
    public FUBEN_DOOR_TYPE m_type;
    /// <summary>
    /// Destination for NEXT_WAVE and NEXT_FLOOR; it is cleared once used, so the move happens only
    /// once, even before Destroy takes effect at the end of the frame.
    /// </summary>
    public Transform pos;

    private void OnSingleNormalBack()
    {
        // The cast yields null if the frame ID maps to another frame class, and the type is then
        // left unset, so each callback must pair its ID with the matching class.
        FuBenFrameNew ui = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_NEW_FUBEN_FRAME) as FuBenFrameNew;
        if(ui != null)
            ui.SetType(FubenFrameType.SINGLE_MAN);
    }

    private void OnDemonGallerylBack()
    {
        FubenFrame ui = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FUBEN_FRAME) as FubenFrame;
        if (ui != null)
            ui.SetType(FubenFrameType.DEMON_GALLERY);
    }

    private void OnHeroCallBack()
    {
        FuBenFrameNew ui = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_NEW_FUBEN_FRAME) as FuBenFrameNew;
        if (ui != null)
            ui.SetType(FubenFrameType.SINGLE_HERO);
    }

    private void OnMutiManCallBack()
    {
        FubenFrame ui = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FUBEN_FRAME) as FubenFrame;
        if (ui != null)
            ui.SetType(FubenFrameType.Muti_MAN);
    }

    private void OnLimitCallBack()
    {
        FubenFrame ui = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FUBEN_FRAME) as FubenFrame;
        if (ui != null)
            ui.SetType(FubenFrameType.LIMIT_COPY);
    }

    private void OnCallBack()
    {
        CopyStatus tmpCpStatus = null;
        // The element frame is left unfilled when the hero has no stored status for the current
        // m_nWayCopyID.
        if (!Hero.MyHero.myRoleData.m_SingleCopyStatus.TryGetValue(ItemProduceManager.MyItemProduceManager.m_nWayCopyID, out tmpCpStatus))
        {
            return;
        }

        UINewFuBenFrame ui = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_NEW_FUBEN_FRAME_ELEM) as UINewFuBenFrame;
        if (ui != null)
            ui.SetFubenFrame(tmpCpStatus);
    }

    public override bool AutoRoadReq
    {
        get
        {
            return false;
        }
    }

    public override void Speak()
    {
        switch(m_type)
        {
            case FUBEN_DOOR_TYPE.NORMAL:
                // A positive m_nWayCopyID opens the element frame for that ID instead of the
                // general single-player frame.
                if (ItemProduceManager.MyItemProduceManager.m_nWayCopyID > 0)
                {
                    CommonUIManager.Instance.ShowUI(ID_FRAME.ID_NEW_FUBEN_FRAME_ELEM, OnCallBack);
                    CommonUIManager.Instance.HideTop();
                }
                else
                {
                    CommonUIManager.Instance.ShowUI(ID_FRAME.ID_NEW_FUBEN_FRAME, OnSingleNormalBack);
                    CommonUIManager.Instance.HideTop();
                }
                break;
            case FUBEN_DOOR_TYPE.MUTI_MAN:
                if (Hero.MyHero.EnableMultiCopy())
                {
                    CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FUBEN_FRAME, OnMutiManCallBack);
                    CommonUIManager.Instance.HideTop();
                }
                else
                {
                    // An access failure posts a UI_ONFONTEFFECT event carrying a message key
                    // instead of opening the frame.
                    object[] args4 = new object[] { "CantGoInto", null, true };
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, args4);
                }
                break;
            case FUBEN_DOOR_TYPE.LimitCopy:
                // Unlike the other frame types, this one has no access check.
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FUBEN_FRAME, OnLimitCallBack);
                CommonUIManager.Instance.HideTop();
                break;
            case FUBEN_DOOR_TYPE.DEMON_GAllERY:
                if (Hero.MyHero.EnableDemonGallery())
                {
                    CommonUIManager.Instance.ShowUI(ID_FRAME.ID_FUBEN_FRAME, OnDemonGallerylBack);
                    CommonUIManager.Instance.HideTop();
                }
                else
                {
                    object[] args5 = new object[] { "BLZDCantGoInto", null, true };
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, args5);
                }
                break;
            case FUBEN_DOOR_TYPE.HERO:
                if (Hero.MyHero.EnableEliteCopy())
                {
                    CommonUIManager.Instance.ShowUI(ID_FRAME.ID_NEW_FUBEN_FRAME, OnHeroCallBack);
                    CommonUIManager.Instance.HideTop();
                }
                else
                {
                    object[] args3 = new object[] { "CantGoInto", null, true };
                    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, args3);
                }
                break;
            case FUBEN_DOOR_TYPE.EXIT:
                MessageBox.Show("tip", "LeaveCopyTip", null, null, OnLeave, null, 
                    false, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6);
                break;
            case FUBEN_DOOR_TYPE.NEXT_WAVE:
                // A door whose pos is already used does nothing, so repeated interaction cannot
                // spawn extra waves.
                if (pos != null)
                {
                    if (CopyManager.MyCopyManager.m_MonsterCreator != null)
                    {
                        CopyManager.MyCopyManager.m_MonsterCreator.CreateWave();
                    }
                    Hero.MyHero.heroObj.transform.position = pos.position;
                    Hero.MyHero.m_Controller.SidekickTransform();
                    pos = null;
                    Destroy(gameObject);
                }
                break;
            case FUBEN_DOOR_TYPE.NEXT_FLOOR:
                // Once m_nCurrentFloor has reached m_nTotalFloor, no prompt is shown.
                if (CopyManager.MyCopyManager.m_nCurrentFloor < CopyManager.MyCopyManager.m_nTotalFloor)
                {
                    MessageBox.Show("tip", "NextFloorTip", null, null, OnNextFloor, null,
                        false, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6);
                }
                break;
        }
    }

    void Start()
    {
        NpcManager.Instance().registerFubenDoor(this);
    }

    private void OnLeave(object[] args)
    {
        CopyManager.MyCopyManager.LeaveCopy();
    }

    private void OnNextFloor(object[] args)
    {
        // Checked again here because the message box is answered later, when pos may already be
        // consumed or the copy manager may no longer allow entry.
        if (pos != null && CopyManager.MyCopyManager.m_bCanEnterNextFloor)
        {
            Hero.MyHero.heroObj.transform.position = pos.position;
            pos = null;
            Hero.MyHero.m_Controller.ReVictory();
            Hero.MyHero.m_Controller.SidekickBack();
            CopyManager.MyCopyManager.StartRound();
            Destroy(gameObject);

            // Runs after Destroy because Unity destroys the object only at the end of the frame,
            // so this method still completes.
            if (CopyManager.MyCopyManager.OnRefreshFloor != null)
            {
                CopyManager.MyCopyManager.OnRefreshFloor();
            }
        }
    }
}
