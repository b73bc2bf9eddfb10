/*
 * Runs the disenchant screen, where slots hold items to break down. The split button asks
 * RefreshManager to disenchant and then plays each filled slot's effect. StoreFireSlot counts
 * filled slots into fireNum and sums their power gain into fireEnergy. Each slot calls OnFXEnd
 * when its effect ends, and the last one shows the summed gain as floating text by the energy
 * label. Update keeps the power preview and energy labels current.
 */
using UnityEngine;

public class SplitFrame : IFrame 
{
	public UIEventListener btn_split;
    public GameObject inforRoot;
    public UILabel powNum;
    private UISplitSlot[] m_slots;
    public UILabel energyNum;
    protected int fireNum = 0;
    protected int fireEnergy = 0;
    public GameObject go_Fx;
    public UIEventListener btn_keyPut;
    public float fx_HideTime = 0.3f;
	protected override void Start () 
	{
		if(null != btn_split)
		{
			btn_split.onClick += OnSplit;
        }

        go_Fx.SetActive(false);
        if (null != btn_keyPut)
        {
            btn_keyPut.onClick += OnKeyPut;
        }
		Init();
		base.Start();
    }
    void OnKeyPut(GameObject go)
    {
        RefreshManager.MyRefreshManager.AutoInput();
    }
    void OnSplit(GameObject go)
    {
        if (RefreshManager.MyRefreshManager.DisenchantItem())
        {
            // Slots are marked and counted before Fire, because Fire only plays slots with
            // splitBegin set and OnFXEnd counts down from fireNum.
            Init();
            StoreFireSlot();
            Fire();
        }
        else
        { 
            //提示
            UIFontEffectManager.AddFontEffect("PutDisenchantItem", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
        }
    }
    void StoreFireSlot()
    {
        fireNum = 0;
        fireEnergy = 0;
        foreach(UISplitSlot cell in m_slots)
        {
            if (cell.ObservedItem != null)
            {
                fireNum++;
                cell.splitBegin = true;
                cell.addNum = RefreshManager.MyRefreshManager.PowerAfterDisenchant(cell.ObservedItem);
                fireEnergy += cell.addNum;
            }
            else
            {
                cell.splitBegin = false;
            }
        }
    }
    void Fire()
    {
        foreach (UISplitSlot cell in m_slots)
        {
            if (cell.splitBegin)
            {
                cell.Fire();
            }
        }
        go_Fx.SetActive(true);
        NGUITools.ReSetGo(go_Fx);
    }

    void OnFXEnd()
    {
        // Example: three filled slots adding 5, 7 and 8 give fireNum 3 and fireEnergy 20; the
        // third callback drops fireNum to 0 and shows +20.
        fireNum--;
        if (fireNum <= 0)
        {
            UIFontEffectManager.AddFontEffect("+"+fireEnergy.ToString(), null, energyNum.transform.position, 3f, 0.2f, 0f, 0.3f, 20f, 20f);
        }
    }
	
	void Init()
	{
		// Slots are collected and wired only once; later calls return at once.
		if (m_slots != null) return;
		m_slots = GetComponentsInChildren<UISplitSlot>();
		for (int i = 0; i < m_slots.Length; i++) 
		{
			m_slots[i].slot = i;
			m_slots[i].frame = this;
            m_slots[i].fxEnd = OnFXEnd;
		}
	}
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if(active)
		{
            go_Fx.SetActive(false);
            Init();
            // Each activation starts with the effect hidden and the temporary disenchant bag
            // emptied.
            RefreshManager.MyRefreshManager.m_HeroDisenchantTempPack.ClearBag();
        }
	}
    public void RefreshInfor()
    {
        int power = RefreshManager.MyRefreshManager.TotalPowerAfterDisenchant();
        if (powNum.text != power.ToString())
        {
            powNum.text = power.ToString();
        }

        energyNum.text = Hero.MyHero.Energy.ToString();
    }
    protected override void Update()
    {
        base.Update();
        RefreshInfor();
    }
}
