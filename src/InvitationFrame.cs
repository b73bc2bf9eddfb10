/*
 * Invitation popup over CopyManager.invitationList, whose entries are object arrays of name, copy
 * id and invitation id. Accepting takes the oldest entry, removes it and passes it to
 * onReceiveInvitation. The popup hides once the list is empty, when it is closed, or when the
 * manager reports invitationSuccess.
 */
using UnityEngine;

public class InvitationFrame : MonoBehaviour
{

    public UIEventListener btn_invitation;
    public UIEventListener btn_close;

    void Start()
    {
        btn_invitation.onClick += OnClickInvitationBtn;
        btn_close.onClick += OnClickClose;
        CopyManager.MyCopyManager.onInvitationSuccess += invitationSuccess;
    }

    void invitationSuccess()
    {
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        CopyManager.MyCopyManager.onInvitationSuccess -= invitationSuccess;
    }

    void OnClickInvitationBtn(GameObject go)
    {
        if (CopyManager.MyCopyManager.invitationList.Count > 0)
        {
            object[] Temparms = CopyManager.MyCopyManager.invitationList[0];
            // Unboxing needs the exact stored types, in order: string, int and long.
            string invitation_name = (string)Temparms[0];
            int copyID = (int)Temparms[1];
            long invitation_id = (long)Temparms[2];

            CopyManager.MyCopyManager.invitationList.Remove(Temparms);

            if (CopyManager.MyCopyManager.onReceiveInvitation != null)
            {
                CopyManager.MyCopyManager.onReceiveInvitation(invitation_name, copyID, invitation_id);
            }
            if (CopyManager.MyCopyManager.invitationList.Count <= 0)
            {
                gameObject.SetActive(false);
            }
        }
        else if (CopyManager.MyCopyManager.invitationList.Count <= 0)
        {
            // This branch is reached with an empty list, so the popup only hides.
            gameObject.SetActive(false);
        }

    }

    void OnClickClose(GameObject go)
    {
        gameObject.SetActive(false);
        // Closing drops every pending invitation, not just the one shown.
        CopyManager.MyCopyManager.invitationList.Clear();
    }
}
