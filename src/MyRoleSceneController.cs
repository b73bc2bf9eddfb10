/*
 * Sets up the role-view scene on Start by resetting the camera, localization, prefabs, UI and
 * common UI state, then shows the role frame and builds the hero's model. The model prefab is
 * picked from a list by role type and sex. It is dressed with model, weapon and wing IDs and
 * parented under myRoleGo. Once dressing finishes, its local transform is reset to identity.
 */
using UnityEngine;
public class MyRoleSceneController : MonoBehaviour
{
    public Transform myRoleGo;
    private GameObject mChild;
    private void Start()
    {
        Camera.main.name = "Main Camera";
        Camera.main.gameObject.AddComponent<SKCameraController>();
        Localization.instance.Init();
        PrefabManager.Init();
        UIManager.Instance.LoadAllUI();
        GameConfig.Instance.Start();
        MessageBox.ClearAll();
        ToolTipManager.instance.HideTooltip();
        RoleSelectScript.s_Select = null;
        UICamera.FindCameraForLayer(10).camera.clearFlags = CameraClearFlags.Depth;
        CommonUIManager.Instance.HideAll(true);
        CommonUIManager.Instance.HideTop();
        CommonUIManager.Instance.SwitchStatus = false;
        CommonUIManager.Instance.resetMusic = true;
        UIManager.Instance.Enable = true;
        Init();
    }
    private void Init()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_MYROLE_FRAME, null, false);
        usePhoton.InitCharacterTransform();
        int wingId = -1;
        // A wing ID above zero is mapped through itemconfig to its equipment part ID; otherwise -1
        // is passed on.
        if (Hero.MyHero.RoleLoginData.mLoginData_WingID > 0)
        {
            wingId = (int)itemconfig.dic[Hero.MyHero.RoleLoginData.mLoginData_WingID].eqpartID;
        }
        SetRoleData(Hero.MyHero.RoleLoginData.RoleType, Hero.MyHero.RoleLoginData.Sex, Hero.MyHero.RoleLoginData.LoginModelIDs, Hero.MyHero.RoleLoginData.mLoginData_WeaponID, wingId);
    }
    void Clear()
    {
        if (null == myRoleGo)
            return;

        if (myRoleGo.GetChildCount() < 1) 
            return;
        
        GameObject child = myRoleGo.GetChild(0).gameObject;
        Destroy(child);
    }
    void OnFinishLoad(object sender)
    {
        mChild.transform.localPosition = Vector3.zero;
        mChild.transform.localScale = Vector3.one;
        mChild.transform.localRotation = Quaternion.identity;
    }
    public void SetRoleData(int nRoleType, int nSex, int[] ModelIDs, int WeaponID, int wingId = -1)
    {
        // Nothing is built while a scene load is in progress.
        if (GameSceneManager.s_LoadScene)
            return;

        // There are two prefabs per role type, chosen by sex; for example, role type 2 with sex 1
        // gives (2-1)*2+1 = 3.
        int nIndex = (nRoleType - 1) * 2 + nSex;
        Transform t = Instantiate(usePhoton.PlayerModels[nIndex]) as Transform;
        mChild = t.gameObject;
        PlayerDress pd = mChild.GetComponent(typeof(PlayerDress)) as PlayerDress;
        // Removing the handler before adding it keeps it from being registered twice on the same
        // PlayerDress.
        pd.onFinishLoad -= OnFinishLoad;
        pd.onFinishLoad += OnFinishLoad;
        pd.UpdateModels(ModelIDs, WeaponID, wingId);
        mChild.transform.parent = myRoleGo;
        MyRoleFrame.myRoleAnchor = mChild;
    }
}
