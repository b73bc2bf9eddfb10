/*
 * Sets up a panel with a pet model, two gift slots, a remaining-count label and a cooldown
 * countdown, all read from SceneDefine coefficients and ArChangeManager state. The search button
 * picks a path from the remaining count and the cooldown: enter directly, pay gems to clear the
 * cooldown and enter, clear the cooldown only, or buy another count. SetArChangeFrame starts a
 * once-per-second UpdateTime chain. That chain counts down ArChangeManager.nCoolingTime itself and
 * hides the timer and reset button once the value drops below zero.
 */
using System;
using UnityEngine;

public class ArchangelFrame : IFrame
{
    public UIEventListener btn_close;
    public UIEventListener btn_reset;
    public UIArchangeGiftSlot[] m_Slot;
    public UIEventListener btn_search;
    public UIEventListener btn_help;
    public UILabel lb_remaing;
    public UILabel lb_datetimes;
    public Transform petParentPosition;
    private GameObject go_IndexCurrentPet;
    public Vector3 vc_PetScale = new Vector3(180f, 180f, 180f);
    private string petNema = string.Empty;

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
    }

    private void Start()
    {
        // The model ID and both gift item IDs come from coefficient tables. If createNewItem
        // returns null for a gift ID, that slot is left unset.
        int modelId = (int) SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Angell_MoXing, 0);
        this.LoadModel(modelId);
        this.btn_close.onClick += delegate (GameObject go) {
            CommonUIManager.Instance.HideAll(false);
        };
        int nID = (int) SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Angell_Gift, 0);
        int num2 = (int) SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Angell_Gift, 1);
        InvGameItem item = InvGameItem.createNewItem(nID, 1, 0);
        if (item != null)
        {
            this.m_Slot[0].Item = item;
        }
        InvGameItem item2 = InvGameItem.createNewItem(num2, 1, 0);
        if (item2 != null)
        {
            this.m_Slot[1].Item = item2;
        }
        this.btn_search.onClick += new UIEventListener.VoidDelegate(this.OnBtnSearch);
        this.btn_reset.onClick += delegate (GameObject go) {
            int num3 = (int) SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Angell_ClearTimeGem, 0);
            // Gems are checked before the confirmation, so the dialog only opens when the clear is
            // affordable; confirming calls OnClearCD.
            if (Hero.MyHero.Gem < num3)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughGem", null);
            }
            else
            {
                MessageBox.Show("tip", "CostGemClearAngellCDTime", new string[] { num3.ToString() }, null, new MessageBox.MessageBoxCallBack(this.OnClearCD), null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6, null, null, null, null, null, null, null, false);
            }
        };
        this.btn_help.onClick += delegate (GameObject go) {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ACTIVITY_RULE_FRAME, new CommonUIManager.VOIDDELEGATE(this.OnCallBack), false);
        };
    }

    private void OnCallBack()
    {
        // Runs after ActivityRuleFrame is shown, then sets its text key and rebuilds it. Nothing
        // happens if the lookup returns null or another type.
        ActivityRuleFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ACTIVITY_RULE_FRAME) as ActivityRuleFrame;
        if (frame != null)
        {
            frame.mKey = "AngelAthleticstxt1";
            frame.SetFrame();
        }
    }

    private void OnClearCD(object[] args)
    {
        ArChangeManager.Instance.ApplyClearCombatTime();
    }

    /// <summary>
    /// Shared by the clear-and-enter and buy-count confirmations. Both end in the same
    /// ApplyGetRoleID request that the no-cooldown path sends directly.
    /// </summary>
    private void OnClearCD_EnterCombat(object[] args)
    {
        ArChangeManager.Instance.ApplyGetRoleID();
    }

    private void OnBtnSearch(GameObject go)
    {
        if (ArChangeManager.Instance.nUseCombatCount > 0)
        {
            if (ArChangeManager.Instance.nCoolingTime > 0)
            {
                int num = (int) SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Angell_ClearTimeGem, 0);
                if (Hero.MyHero.Gem < num)
                {
                    UIFontEffectManager.AddFontEffect("NotEnoughGem", null);
                }
                else
                {
                    MessageBox.Show("tip", "CostGemClearCDandEnter", new string[] { num.ToString() }, null, new MessageBox.MessageBoxCallBack(this.OnClearCD_EnterCombat), null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6, null, null, null, null, null, null, null, false);
                }
            }
            else
            {
                ArChangeManager.Instance.ApplyGetRoleID();
            }
        }
        else if (ArChangeManager.Instance.nCoolingTime > 0)
        {
            int num2 = (int) SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Angell_ClearTimeGem, 0);
            if (Hero.MyHero.Gem < num2)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughGem", null);
            }
            else
            {
                MessageBox.Show("tip", "CostGemClearAngellCDTime", new string[] { num2.ToString() }, null, new MessageBox.MessageBoxCallBack(this.OnClearCD), null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6, null, null, null, null, null, null, null, false);
            }
        }
        else
        {
            // The price of the next count is a quadratic in n = nBuyCombatCount + 1, rounded down
            // to a multiple of 10 by integer division. With coefficients 2, 10 and 5 and two
            // counts already bought: n = 3, 2·9 + 10·3 + 5 = 53, 53 / 10 = 5, so the price is 50.
            int num3 = (int) SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Angell_BuyCountGem, 0);
            int num4 = (int) SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Angell_BuyCountGem, 1);
            int num5 = (int) SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Angell_BuyCountGem, 2);
            int num6 = ArChangeManager.Instance.nBuyCombatCount + 1;
            int num7 = ((((num3 * num6) * num6) + (num4 * num6)) + num5) / 10;
            num7 *= 10;
            if (Hero.MyHero.Gem < num7)
            {
                UIFontEffectManager.AddFontEffect("NotEnoughGem", null);
            }
            else
            {
                MessageBox.Show("tip", "CostGemBuyCombatCount", new string[] { num7.ToString() }, null, new MessageBox.MessageBoxCallBack(this.OnClearCD_EnterCombat), null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6, null, null, null, null, null, null, null, false);
            }
        }
    }

    public void SetArChangeFrame()
    {
        // Only hides the timer and button. UpdateTime shows them again while the cooldown is zero
        // or more.
        if (ArChangeManager.Instance.nCoolingTime <= 0)
        {
            this.lb_datetimes.gameObject.SetActive(false);
            this.btn_reset.gameObject.SetActive(false);
        }
        this.lb_remaing.text = string.Format(Localization.Localize("RemainingTimes"), ArChangeManager.Instance.nUseCombatCount.ToString());
        // Cancelling first keeps a single UpdateTime chain, so repeated calls do not make the
        // countdown tick faster.
        base.CancelInvoke("UpdateTime");
        base.Invoke("UpdateTime", 0f);
    }

    public void SetCoolingTime()
    {
        // Leaves any pending UpdateTime call in place. Its next tick shows the timer and button
        // again if nCoolingTime is still zero or more.
        this.lb_datetimes.gameObject.SetActive(false);
        this.btn_reset.gameObject.SetActive(false);
    }

    private void LoadModel(int nModelID)
    {
        if (PetConfig.dic.ContainsKey(nModelID))
        {
            // petNema is stored once the pet config exists, even if its prefab entry is missing
            // and no model appears.
            this.petNema = PetConfig.dic[nModelID].PetName;
            if (PetPrefabConfig.dic.ContainsKey(PetConfig.dic[nModelID].nPetPrefab))
            {
                string prefabName = PetPrefabConfig.dic[PetConfig.dic[nModelID].nPetPrefab].m_Name;
                this.ShowPetModel(ref this.go_IndexCurrentPet, this.petParentPosition, prefabName);
            }
        }
    }

    private void ShowPetModel(ref GameObject go_currentPet, Transform parentPosition, string prefabName)
    {
        UnityEngine.Object original = Resources.Load("Pet/" + prefabName);
        // A prefab missing under "Pet/" returns without assigning go_currentPet.
        if (null == original)
        {
            return;
        }
        go_currentPet = UnityEngine.Object.Instantiate(original) as GameObject;
        NavMeshAgent componentInChildren = go_currentPet.GetComponentInChildren<NavMeshAgent>();
        if (null != componentInChildren)
        {
            componentInChildren.enabled = false;
        }
        // Only the root and its direct children move to the UI layer; deeper descendants keep
        // theirs.
        go_currentPet.layer = IntDefine.LAYER_UI;
        int childCount = go_currentPet.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            go_currentPet.transform.GetChild(i).gameObject.layer = IntDefine.LAYER_UI;
        }
        go_currentPet.transform.parent = parentPosition;
        go_currentPet.transform.localScale = this.vc_PetScale;
        go_currentPet.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
        go_currentPet.transform.localPosition = Vector3.zero;
        // The Animation is looked up under this frame's hierarchy, not under the pet instance.
        Animation componentInChildren2 = base.GetComponentInChildren<Animation>();
        if (null != componentInChildren2)
        {
            componentInChildren2.wrapMode = WrapMode.Loop;
        }
        go_currentPet.transform.localPosition = Vector3.zero;
    }

    private void UpdateTime()
    {
        if (ArChangeManager.Instance.nCoolingTime >= 0)
        {
            this.lb_datetimes.gameObject.SetActive(true);
            this.btn_reset.gameObject.SetActive(true);
            // Formats nCoolingTime as minutes and seconds: 125 shows "02:05".
            int num = ArChangeManager.Instance.nCoolingTime / 60;
            int num2 = ArChangeManager.Instance.nCoolingTime % 60;
            string str = (num < 10) ? ("0" + num) : num.ToString();
            str = str + ":";
            str = str + ((num2 < 10) ? ("0" + num2) : num2.ToString());
            this.lb_datetimes.text = string.Format(Localization.Localize("CoolingTime"), str);
            // Decrementing the manager's value means this chain is what counts the shared cooldown
            // down. A value of 0 shows "00:00" once, drops to -1 and hides the timer and reset
            // button.
            ArChangeManager.Instance.nCoolingTime--;
            if (ArChangeManager.Instance.nCoolingTime >= 0)
            {
                base.Invoke("UpdateTime", 1f);
            }
            else
            {
                this.lb_datetimes.gameObject.SetActive(false);
                this.btn_reset.gameObject.SetActive(false);
            }
        }
        else
        {
            this.lb_datetimes.gameObject.SetActive(false);
            this.btn_reset.gameObject.SetActive(false);
        }
    }
}
