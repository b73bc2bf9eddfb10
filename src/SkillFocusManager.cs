/*
 * A lazily created singleton holds a focus point total, a selected index starting at -1 and a
 * callback that takes an index; nothing here changes them.
 */
using ExitGames.Client.Photon;
public class SkillFocusManager
{
    private static SkillFocusManager instance;
    public int focustotalpoint = 0;
    public int selectedindex = -1;

    public delegate void ChangeFocusitemBgHandle(int index);
    public ChangeFocusitemBgHandle OnChangeFocusitemBg;


    public static SkillFocusManager MyInstance
    {
        get {CreateInstance(); return instance; }
    }

    static void CreateInstance()
    {
        if (instance == null)
        {
            instance = new SkillFocusManager();
        }
    }
}
