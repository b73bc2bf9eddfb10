/*
 * Renders one guild PK history entry as a localized sentence in a single label. Start renders it
 * once; call Refresh again after assigning a new info.
 */
using UnityEngine;
using Lite.Manager;

public class UIGuildCombatInfo : MonoBehaviour
{
    public UILabel lb_combatinfo;

    public GuildPKHistory info;

    // Use this for initialization
    void Start()
    {
        Refresh();
    }

    public void Refresh()
    {
        string content = string.Empty;
        // A null info writes an empty label. A null m_ToGuildName returns early and leaves the
        // label untouched.
        if (info != null)
        {
            if (info.m_ToGuildName == null)
                return;
            string isWin = string.Empty;
            // Only eCombatOver.Win counts as a win; every other value shows Failure.
            if (info.m_IsWin == (int)eCombatOver.Win)
            {
                isWin = Localization.Localize("Success");
            }
            else
            {
                isWin = Localization.Localize("Failure");
            }
            // The two templates take the role names in different orders. Flag 1 passes own role,
            // then target guild and target role. Any other value passes target guild and target
            // role first, then own role. A positive score gains a sign: 5 becomes "+5", while 0
            // and -3 print as is.
            if (info.m_IsCombat == 1)
            {
                content = string.Format(Localization.Localize("GuildCombatHistory"), info.m_RoleName, info.m_ToGuildName, info.m_ToRoleName, isWin, ((info.m_GuildScore > 0) ? ("+" + info.m_GuildScore) : info.m_GuildScore.ToString()));
            }
            else
            {
                content = string.Format(Localization.Localize("GuildCombatHistory2"), info.m_ToGuildName, info.m_ToRoleName, info.m_RoleName, isWin, ((info.m_GuildScore > 0) ? ("+" + info.m_GuildScore) : info.m_GuildScore.ToString()));
            }
        }
        lb_combatinfo.text = content;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
