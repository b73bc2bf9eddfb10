/*
 * Drives one HUD skill button. It picks its sprites from the hero's role type and SkillImage, and
 * sends presses or clicks to the local PlayerController. Every fifth frame it draws the remaining
 * cooldown as text and as a slider. The controller is looked up lazily, and Refresh reruns
 * whenever the hero's MP changes.
 */
using UnityEngine;

public class UIPlayerSkillSlot : MonoBehaviour 
{
	UIImageButton m_imageButton;
	public int SkillImage=0;
	public int SkillIndex=0;
	
	public TextMesh txtCDMS;
	
	public UISlider sliderCD;
	
	PlayerController m_pcl;
	public GameObject disableField;	
	int nFrame = 0 ;
	void Start()
	{
		m_imageButton = (UIImageButton)GetComponent(typeof(UIImageButton));
		txtCDMS.renderer.enabled=false;
		sliderCD.sliderValue = 0;
		
		{
			string skillIcon = string.Format("CH000{0}_SK0{1}_icon",Hero.MyHero.RoleType,SkillImage);
			m_imageButton.target.spriteName = m_imageButton.normalSprite = m_imageButton.hoverSprite =  skillIcon;
			skillIcon +="_down";
			m_imageButton.pressedSprite = skillIcon;
		}
		Refresh();
	}

	
	void OnEnable()
	{
		Hero.onAttrDataChanged += new Hero.OnAttrDataChanged(OnHeroAttrChanged);
		
		// On first activation OnEnable runs before Start, while m_imageButton is still unset, so
		// Refresh waits for Start to call it.
		if(null==m_imageButton)
		{
			return;
		}
		
		
	
		
		Refresh();
	}
	void OnDisable()
	{
		Hero.onAttrDataChanged -= new Hero.OnAttrDataChanged(OnHeroAttrChanged);
	}
	void OnHeroAttrChanged(Hero.E_ATTR_DATA type)
	{
		switch(type)
		{
		 

		
		case Hero.E_ATTR_DATA.MP: 
		{
			
			
			
				Refresh();
		}
			break;
			
			default: break;
		}
	}
	
	void OnPress(bool isPressed)
	{
		// Slot 0 casts on press and ends the skill on release; every other index is handled by
		// OnClick instead.
		if(SkillIndex!=0)return;
		
		if( m_pcl==null&&RoleTransformDict.Instance.m_LocalPlayerTrans){
				m_pcl = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerController>();
			}
		if( m_pcl){
	
				if(isPressed)
				{
			
                    m_pcl.CmdSkillsByIdx(SkillIndex);
				}
				else
				{
					m_pcl.OnSkillsMouseUp();
				}
			}
	
	}
	void OnClick()
	{
		
		if(SkillIndex ==0 )return;
		if( m_pcl==null&&RoleTransformDict.Instance.m_LocalPlayerTrans){
				m_pcl = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerController>();
			}
		if( m_pcl){
				m_pcl.CmdSkillsByIdx(SkillIndex);
			}
	}
	
	void Update()
	{
		 // The post-increment counter makes FlashCDEffect run on frames 0, 5, 10 and so on.
		 if( nFrame++ %5 == 0 )
		 FlashCDEffect();
	}

	
	public void Refresh()
	{
		if( m_pcl==null&&RoleTransformDict.Instance.m_LocalPlayerTrans){
			m_pcl = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerController>();
		}
		
		if(m_pcl==null)
		{
			return ;
		}
		
		
		
			// When IsMPEnoughByIdx returns true, the button gets a separate _down pressed sprite
			// and disableField is hidden; otherwise the pressed sprite is the normal one and
			// disableField is shown.
			bool bMpNotEnough = m_pcl.IsMPEnoughByIdx(SkillIndex);

			string skillIcon = string.Format("CH000{0}_SK0{1}_icon",Hero.MyHero.RoleType, SkillImage);
		if(bMpNotEnough )
			{
			

		
				m_imageButton.target.spriteName = m_imageButton.normalSprite = m_imageButton.hoverSprite =  skillIcon;
				skillIcon +="_down";
				m_imageButton.pressedSprite = skillIcon;
			
				disableField.SetActive(false);

			}
			else
			{
				m_imageButton.target.spriteName = m_imageButton.normalSprite = m_imageButton.hoverSprite =  skillIcon;
				
				m_imageButton.pressedSprite = skillIcon;
				disableField.SetActive(true);
			}
			
		
	}
	
	public void FlashCDEffect()
	{
		if(m_pcl==null)return;
		int nLeftTime = m_pcl.GetLeftCDTimeBySkillID(SkillIndex);
		if(nLeftTime==0)
			{
				txtCDMS.renderer.enabled=false;
				sliderCD.sliderValue = 0;
				return;
			}
			
			
			int fullTime = m_pcl.GetFullCDTimeBySkillID(SkillIndex);
			// Whole seconds from 1000 ms up, tenths below that: 2500 shows 2s and 450 shows 0.4s,
			// and the slider gets 450/3000 = 0.15.
			if(nLeftTime>=1000)
			txtCDMS.text = string.Format("{0}s",nLeftTime/1000);
			else
			txtCDMS.text = string.Format("0.{0}s",nLeftTime/100);
			

		

			sliderCD.sliderValue =(float)nLeftTime/fullTime;
			txtCDMS.renderer.enabled=true;
			
		}
}
