/*
 * Shows a panel for the character the local hero has selected, with its level, name, health bar
 * and icon, and keeps them current through the target's role data events. A selection arrives
 * through the hero's onSelect callback, or through onTab, which picks a random nearby player while
 * in a city. The selected object is held in a static field, so every instance shares it. Switching
 * targets removes the old target's ring and handlers before adding them to the new one. Init hooks
 * the callbacks, and OnDestroy unhooks them.
 */
using UnityEngine;

public class TargetInfor : IFrame
{
    public UILabel levelLabel;
    public UILabel nameLabel;

    public UISlider2 hpSlider;
    public UISprite icon;

    /// <summary>
    /// Null means nothing is selected, and Update then hides the panel.
    /// </summary>
    static GameObject s_Target = null;


	void OnDestroy() 
    {
		Hero.MyHero.onSelect -= OnSelectTarget;
        Hero.onTab -= OnTab;

		if (null != s_Target)
		{
			s_Target.GetComponent<PlayerController>().TargetCircle.gameObject.SetActive(false);
			RoleData role = s_Target.GetComponent<RoleData>();
			RoleDataRaw roleRaw = role.DataRaw;
			roleRaw.onHPChange -= OnHpChange;
			roleRaw.onLVChange -= OnLvChange;
		}
	}

	void Start()
    {
		// The panel stays hidden until a target is chosen.
		gameObject.SetActive(false);
	}

	public void Init()
    {
		// Clearing the delegate first drops handlers added earlier, so calling Init again does not
		// fire OnSelectTarget twice.
		Hero.MyHero.onSelect = null;
		Hero.MyHero.onSelect += OnSelectTarget;
        Hero.onTab = null;
		Hero.onTab += OnTab;
	}

	void OnHpChange()
    {
		Health health = s_Target.GetComponent<Health>();
		hpSlider.Set(health.health, health.maxHealth);
	}

	void OnLvChange()
    {
		RoleData role = s_Target.GetComponent<RoleData>();
		levelLabel.text = "Lv." + role.DataRaw.Level.ToString();
	}

   	void OnClick()
   	{
       if(s_Target != null)
       {
           RoleData role = s_Target.GetComponent<RoleData>();
           if(role != null)
           {
                NetLogic.Instance.AskOtherPeopleInfo(role.DataRaw.RoleName);
           }
       }
   	}

	void OnSelectTarget(GameObject go)
    {
		// Clicking your own hero is ignored, and the current target is kept.
		if (go == Hero.MyHero.heroObj) 
        {
			return;
		}

		// Choosing the same target again skips rebinding, so its handlers are never added twice.
		// Passing null clears the selection.
		if (s_Target != go) 
        {
			if (null != s_Target) 
            {
				s_Target.GetComponent<PlayerController>().TargetCircle.gameObject.SetActive(false);
				RoleData role = s_Target.GetComponent<RoleData>();
				RoleDataRaw roleRaw = role.DataRaw;
				roleRaw.onHPChange -= OnHpChange;
				roleRaw.onLVChange -= OnLvChange;
			}

			s_Target = go;

			if (null != s_Target) {
				if (gameObject != null && !gameObject.activeSelf) 
                {
					gameObject.SetActive(true);
				}
			}
			else {
				if (gameObject != null && gameObject.activeSelf) {
					gameObject.SetActive(false);
				}
			}

			if (null != s_Target && null != s_Target)
            {
				s_Target.GetComponent<PlayerController>().TargetCircle.gameObject.SetActive(true);
				RoleData role = s_Target.GetComponent<RoleData>();
				role.DataRaw.onHPChange += OnHpChange;
				role.DataRaw.onLVChange += OnLvChange;
				levelLabel.text = "Lv." + role.DataRaw.Level.ToString();
				nameLabel.text = role.DataRaw.RoleName;

				Health health = s_Target.GetComponent<Health>();
				if (health != null) {
					hpSlider.Set(health.health, health.maxHealth);
				}

				//change role icon
				if (icon.spriteName != role.DataRaw.IconName) {
					GameConfig.Instance.IconSet.FindAtlasBySpriteName(role.DataRaw.IconName,OnIconLoaded);
				}
			}
		}

		UTools.__LogInfo("Select Target");
	}

	void OnIconLoaded(UIAtlas atlas, string spName) {
		icon.atlas = atlas;
		icon.spriteName = spName;
	}

	void OnTab()
    {
		if (Hero.MyHero.InCity) {
            //find player in range near 20 meters.  
			Collider[] _colliders =  Physics.OverlapSphere(Hero.MyHero.heroObj.transform.position, 20f, 1 << 8);
			if (_colliders != null && _colliders.Length >= 1) {
				System.Collections.Generic.List<GameObject> players = new System.Collections.Generic.List<GameObject>();
				foreach (Collider c in _colliders) {
					// Leaving out the hero and the current target makes Tab always move to a
					// different player. If no one is left, nothing changes.
					if (c.gameObject != Hero.MyHero.heroObj && c.gameObject != s_Target) {
						players.Add(c.gameObject);
					}
				}

				if (players.Count > 0) {
					// The upper bound is exclusive, so with 3 players idx is 0, 1 or 2.
					int idx = Random.Range(0, players.Count);

					if (null != gameObject) {
						OnSelectTarget(players[idx]);
					}
				}
			}
		}
	}

	void Update() 
    {
		// This also catches a target that has been destroyed, since Unity compares destroyed
		// objects as equal to null.
		if (null == s_Target && gameObject.activeSelf) 
        {
			gameObject.SetActive(false);
		}
	}
}
