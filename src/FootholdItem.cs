/*
 * Shows one guild castle entry: ResetItem copies the castle's guild name into its label when
 * GuildCastle is set, and clicking the button only writes a debug log message.
 */
using UnityEngine;

public class FootholdItem : MonoBehaviour
{

    public UILabel lb_minename;
    public UILabel lb_guildname;
    public UILabel lb_award;
    public UIEventListener btn;
    
    public UISprite sp_award;
    public GuildCastle GuildCastle;
    // Use this for initialization
    void Start()
    {
        btn.onClick = OnOpenMine;
    }

    public void ResetItem()
    {
        if (this.GuildCastle != null)
        {
            lb_guildname.text = GuildCastle.m_GuildName;
        }
    }

    private void OnOpenMine(GameObject go)
    {
        Debug.Log("i open the mine ");
    }
}
