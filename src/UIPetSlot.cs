/*
 * Pet summon button on the HUD. It switches between summon and recall sprites depending on whether
 * the hero's controller has a pet outside, and on click sends the matching request for the first
 * pet. After PetManager's onPetBack event it disables its collider for a cooldown that
 * InvokeRepeating counts down once per second. FixedUpdate keeps the pet HP bar in step with
 * PetManager's pet health.
 */
using UnityEngine;

public class UIPetSlot : MonoBehaviour
{
    public BoxCollider2D m_Box;
    public UISprite sp_SummonPet;
    public UISprite sp_UnSummonPet;
	public UIFilledSprite cdSprite;
	public UILabel lb_cdText;
	public UIEventListener btn_Hint;
	/// <summary>
	/// Static, so the countdown flag and remaining seconds are shared by every instance of this
	/// slot.
	/// </summary>
	private static bool begin=false;
	private static float currentLeftTime=0;
	
	public UISprite petHP;
	public UISprite petHpBk;
	private float clicktime;
	
	void Start()
	{
        UpdateUI();

		// Only when there is a first pet does the slot listen for onPetBack and register the hint
		// button; otherwise all summon visuals are hidden and the hint is removed.
		if(Hero.MyHero.myRoleData.m_Pets[0] != null)
		{
			PetManager.MyPetManager.onPetBack += BeginForty;
			lb_cdText.text = string.Empty;
			cdSprite.fillAmount = 0;
			if (null != btn_Hint)
			{
				UIHintManager.AddHintBtn("Summonpet", btn_Hint);
			}
            
		}
		else
		{
            sp_SummonPet.gameObject.SetActive(false);
			sp_UnSummonPet.gameObject.SetActive(false);
			cdSprite.gameObject.SetActive(false);
			lb_cdText.gameObject.SetActive(false);
			UIHintManager.RemoveHintBtn("Summonpet");
		}
        PetManager.MyPetManager.onRefreshPetOutOrInside += UpdateUI;
	}

    /// <summary>
    /// Unsubscribes both events so PetManager does not keep calling a destroyed slot.
    /// </summary>
    private void OnDestroy()
    {
        PetManager.MyPetManager.onRefreshPetOutOrInside -= UpdateUI;
        if (null != PetManager.MyPetManager.onPetBack)
        {
            PetManager.MyPetManager.onPetBack -= BeginForty;
        } 
    }

    private void UpdateUI()
    {
        if (Hero.MyHero.m_Controller != null)
        {
            if (Hero.MyHero.m_Controller.PetOutside == null)
            {
                sp_SummonPet.gameObject.SetActive(true);
                sp_UnSummonPet.gameObject.SetActive(false);
                NGUITools.GrayGameObject(sp_SummonPet.gameObject, true);
                NGUITools.GrayGameObject(petHP.gameObject, true);
                NGUITools.GrayGameObject(petHpBk.gameObject, true);
            }
            else
            {
                sp_SummonPet.gameObject.SetActive(false);
                sp_UnSummonPet.gameObject.SetActive(true);
                NGUITools.GrayGameObject(petHP.gameObject, false);
                NGUITools.GrayGameObject(petHpBk.gameObject, false);
            }
        }
    }
    
    void OnClick()
    {
        if (sp_SummonPet.gameObject.activeSelf)
        {
            Hero.MyHero.myRoleData.m_Pets[0].ApplySummonPet((int)Pet.OPERATYPE.SUMMON);
        }
        else if (sp_UnSummonPet.gameObject.activeSelf)
        {
            Hero.MyHero.myRoleData.m_Pets[0].ApplySummonPet((int)Pet.OPERATYPE.BACK);
        }
    }
    
	/// <summary>
	/// Starts the cooldown. With true it runs a 40-second countdown with the fill sprite and number
	/// shown. With false the visuals stay hidden and the time starts at 0, so the first tick a
	/// second later takes it to -1 and ends the wait. Both paths disable the collider, blocking
	/// clicks until the tick method re-enables it.
	/// </summary>
	void BeginForty(bool isForty)
	{
		if(isForty)
		{
			currentLeftTime = 40;
			begin=true;
			m_Box.enabled = false;
            UpdateUI();

            NGUITools.GrayGameObject(sp_SummonPet.gameObject, true);
			cdSprite.gameObject.SetActive(true);
			lb_cdText.gameObject.SetActive(true);
			lb_cdText.text=40+string.Empty;
			cdSprite.fillAmount = 1;
			InvokeRepeating("ChangecurrentLeftTime40",1,1);
		}
		else
		{
			currentLeftTime = 0;
			begin=true;
			m_Box.enabled = false;
            UpdateUI();

            NGUITools.GrayGameObject(sp_SummonPet.gameObject, true);
			cdSprite.gameObject.SetActive(false);
			lb_cdText.gameObject.SetActive(false);
			lb_cdText.text=(5)+string.Empty;
			cdSprite.fillAmount = 0;
			InvokeRepeating("ChangecurrentLeftTime5",1,1);
		}
	}

	void ChangecurrentLeftTime40()
	{
		if(!begin) return;
		// Each tick removes 1/(PetCD - PetTime) of the fill. Starting from 40, currentLeftTime
		// reaches 0 after 40 ticks, and then the collider, sprite state and repeating call are
		// reset.
		cdSprite.fillAmount -= 1 / (Hero.MyHero.m_Controller.PetCD-Hero.MyHero.m_Controller.PetTime);
		currentLeftTime--;
		lb_cdText.text=currentLeftTime.ToString();
		if(currentLeftTime == 0 || currentLeftTime<0.001f)
		{
			m_Box.enabled = true;
            UpdateUI();

            NGUITools.GrayGameObject(sp_SummonPet.gameObject, false);
			cdSprite.gameObject.SetActive(false);
			lb_cdText.gameObject.SetActive(false);
			begin=false;
			// Refills the hidden sprite so the next cooldown starts from full.
			if(cdSprite.fillAmount < 0.001f || cdSprite.fillAmount == 0)
			{
				cdSprite.fillAmount = 1;
			}
			CancelInvoke("ChangecurrentLeftTime40");
		}
	}

	void ChangecurrentLeftTime5()
	{
		if(!begin) return;
		cdSprite.fillAmount -= 1 / (Hero.MyHero.m_Controller.PetCD-Hero.MyHero.m_Controller.PetTime);
		currentLeftTime--;
		lb_cdText.text=currentLeftTime.ToString();
		if(currentLeftTime == 0 || currentLeftTime<0.001f)
		{
			m_Box.enabled = true;
            UpdateUI();

			cdSprite.gameObject.SetActive(false);
			lb_cdText.gameObject.SetActive(false);
			begin=false;
			if(cdSprite.fillAmount < 0.001f || cdSprite.fillAmount == 0)
			{
				cdSprite.fillAmount = 1;
			}
			CancelInvoke("ChangecurrentLeftTime5");
		}
	}

	private void FixedUpdate()
	{
		if(PetManager.MyPetManager.petApear && PetManager.MyPetManager.petHealth.health > 0)
		{
			if(petHP)
			{
				petHP.gameObject.SetActive(true);
				// Multiplying by 1.0f forces floating division even if both values are integers,
				// so health 30 of 120 gives 0.25.
				petHP.fillAmount = 1.0f*PetManager.MyPetManager.petHealth.health/PetManager.MyPetManager.petHealth.maxHealth;
			}
		}
		else
		{
			if(petHP)
			{
				petHP.gameObject.SetActive(false);
			}
		}
	}
}
