/*
 * Picks up drops near the hero and the pet whenever FixedUpdateDropFunction is called. Each call
 * runs sphere queries, and PickUpTargets chooses which hit collider goes into the shared m_Target
 * field. ProcessPickup then consumes m_Target. Gold (item id -1) is requested from the server in
 * net mode or added to Gold offline, and other items are requested from the server or added to the
 * local inventory. m_Target must be set right before each ProcessPickup call, and it is cleared
 * only after a pickup succeeds.
 */
using UnityEngine;

public class DropInfo
{
    public int ItemId;
    public int DropId = -1;
}
public class DropFunction : MonoBehaviour
{
    // 拾取范围
    public float m_fPickRange = 1.0f;
    private Ray m_ray;
    private RaycastHit m_raycastHit;
    private Collider m_Target;
    /// <summary>
    /// Start sets this to the most recently started instance.
    /// </summary>
    public static DropFunction instance;
	// Use this for initialization
    public static float m_fPickTime=0;
	void Start()
    {
        m_Target = null;
        instance = this;
	}

    /// <summary>
    /// Cached on the first call that finds a hero object and reused afterwards. PetTransform, by
    /// contrast, is read anew on every call.
    /// </summary>
    Transform heroTransform;
    Transform PetTransform;
    public void FixedUpdateDropFunction()
    {
        // Skips the city check when there is no hero; the null check below then returns.
        if (Hero.MyHero != null && Hero.MyHero.InCity) return;
        //判断主角状态
        if (Hero.MyHero != null)
        {
            PlayerController playerController = Hero.MyHero.m_Controller;
            if (playerController != null)
            {
                // Pickup is skipped only when neither the current nor the next command is running
                // and an auto-path component exists but is disabled. For example, an idle hero
                // with a disabled auto path picks nothing, while an idle hero with no auto-path
                // component still picks up.
                if (playerController.m_Cmd != PlayerCommond.ePC_run && playerController.m_NCmd != PlayerCommond.ePC_run)
                {
                    if (playerController.m_autoPath != null)
                    {
                        if (playerController.m_autoPath.enabled == false)
                        {
                            return;
                        }
                    }
                }
            }
        }
        else
        {
            return;
        }
        if (Hero.MyHero.heroObj != null)
        {
            if (null == heroTransform) heroTransform = Hero.MyHero.heroObj.transform;
            // The mask 1 << 14 limits the query to layer 14. Layer 13 is queried only when layer
            // 14 returns nothing, so layer 14 colliders take priority in the same range.
            Collider[] all_targets = Physics.OverlapSphere(heroTransform.position, m_fPickRange, 1 << 14);
            if (all_targets.Length <= 0)
                all_targets = Physics.OverlapSphere(heroTransform.position, m_fPickRange, 1 << 13);
            if (all_targets.Length > 0)
            {
                PickUpTargets(all_targets);
            }
            // The pet runs the same layer 14 then layer 13 query around its own position, after
            // the hero's pickup in the same call.
            if (Hero.MyHero.m_Controller.PetOutside != null && null != Hero.MyHero.m_Controller.PetOutside.PetObj)
            {
                PetTransform = Hero.MyHero.m_Controller.PetOutside.PetObj.transform;
                Collider[] all_targetsx = Physics.OverlapSphere(PetTransform.position, m_fPickRange, 1 << 14);
                if (all_targetsx.Length <= 0)
                    all_targetsx = Physics.OverlapSphere(PetTransform.position, m_fPickRange, 1 << 13);
                if (all_targetsx.Length > 0)
                {
                    PickUpTargets(all_targetsx);
                }
            }

        }
    }

    /// <summary>
    /// Chooses targets by backpack state. When the backpack has room, only the first hit is
    /// processed per call. When it is full, every hit is checked, and only gold and MOSAIC items
    /// are processed.
    /// </summary>
    private void PickUpTargets(Collider[] all_targets)
    {
        if (all_targets.Length > 0)
        {
            if (Hero.MyHero.isBackPackFull())
            {
                for (int i = 0; i < all_targets.Length; i++)
                {
                    DropItemInfo dropItem = all_targets[i].gameObject.GetComponent<DropItemInfo>();
                    if (dropItem)
                    {
                        // A jumping drop ends the whole scan, so later colliders in the array wait
                        // for a later call.
                        if (dropItem.m_jumping) return;
                        // Ids of zero or below, including -1 for gold, skip the config check and
                        // are picked even with a full backpack.
                        if (dropItem.m_ItemID > 0)
                        {   
                            // An id that has no entry in itemconfig.dic is passed over without a
                            // tip.
                            if (itemconfig.dic.ContainsKey(dropItem.m_ItemID))
                            {
                                itemconfig config = itemconfig.dic[dropItem.m_ItemID];
                                if (config != null)
                                {
                                    if (config.type == (int)Item_Type.MOSAIC)
                                    {
                                        m_Target = all_targets[i];
                                        ProcessPickup();
                                    }
                                    else Hero.MyHero.PickupFullTips();
                                }
                            }
                        }
                        else
                        {
                            m_Target = all_targets[i];
                            ProcessPickup();
                        }

                    }
                }

            }
            else
            {
                // Only the first hit is taken; the rest are handled on later calls. A hit without
                // DropItemInfo leaves tFlag false, so nothing is removed.
                m_Target = all_targets[0];
                ProcessPickup();
            }

        }
    }

    /// <summary>
    /// Returns early for a jumping drop and keeps m_Target, so the same drop can be handled again
    /// on a later call.
    /// </summary>
    private void ProcessPickup()
    {
        if (m_Target != null)
        {
            bool tFlag = false;
            DropItemInfo info = m_Target.gameObject.GetComponent<DropItemInfo>();
            if (info)
            {
                if (info.m_jumping) return;
                // Item id -1 marks gold, and m_Level holds the amount. For example, with m_Level
                // 50, offline mode adds 50 to Gold, while net mode only sends request 250 with the
                // drop id.
                if (info.m_ItemID == -1)
                {
                    if (Game.Instance.m_GameMode == GameMode.MODE_NET)
                    {
                        Hero.PlaySound(210);
                        NetLogic.Instance.Net_GetItem(250, info.m_DropId);
                    }
                    else
                    {
                        Hero.MyHero.myRoleData.Gold += info.m_Level;
                    }
                    if (info.ExpEffectObj != null)
                    {
                        GameObject eff = ObjectPool.poolHandle.CreateObject(info.ExpEffectObj, m_Target.gameObject.transform.position,
                            Quaternion.identity);
                        if (eff != null)
                        {
                            ExpEffect ex = eff.transform.GetComponent<ExpEffect>();
                            if (ex != null)
                            {
                                // Shows the gold amount in yellow with the UP disappear mode at
                                // the drop's position.
                                ex.SetLost(info.m_Level, new Vector3(30, 30, 1), Color.yellow, EXP_DISAPEAR.UP, 
                                    false, false, 0, true);
                            }
                        }
                    }
                    if (info.m_disPrefab)
                    {
                        // This effect spawns at this component's own position, not at the drop's.
                        ObjectPool.poolHandle.CreateObject(info.m_disPrefab, transform.position, Quaternion.identity);
                    }
                    // Gold is removed here and returns at once, so the tFlag steps below never run
                    // for gold.
                    ObjectPool.poolHandle.DestroyObject(m_Target.gameObject);
                    m_Target = null;
                    return;
                }
                // In net mode, tFlag becomes true as soon as request 248 is sent, so the drop is
                // removed locally without waiting for a reply.
                if (Game.Instance.m_GameMode == GameMode.MODE_NET)
                {
                    itemconfig config = null;
                    if (itemconfig.dic.ContainsKey(info.m_ItemID))
                    {
                        config = itemconfig.dic[info.m_ItemID];
                    }
                    if (Hero.MyHero.isBackPackFull())
                    {
                        if (config != null)
                        {
                            // With a full backpack, a non-MOSAIC item only shows the full tip and
                            // stays on the ground.
                            if (config.type != (int)Item_Type.MOSAIC)
                            {
                                Hero.MyHero.PickupFullTips();
                            }
                            else
                            {
                                switch ((int)config.type)
                                {
                                    case (int)Item_Type.GOLD:
                                        Hero.PlaySound(226);
                                        break;
                                    default:
                                        Hero.PlaySound(211);
                                        break;
                                }
								
                                NetLogic.Instance.Net_GetItem(248, info.m_DropId);
                                tFlag = true;
                            }
                        }
                    }
                    else
                    {
                        // An id missing from the config plays no sound, but the request is still
                        // sent.
                        if (config != null)
                        {
                            switch ((int)config.type)
                            {
                                case (int)Item_Type.GOLD:
                                    Hero.PlaySound(226);
                                    break;
                                default:
                                    Hero.PlaySound(211);
                                    break;
                            }
                        }
                        NetLogic.Instance.Net_GetItem(248, info.m_DropId);
                        tFlag = true;
                    }


                }
                else
                {
                    // Offline, a single item is created and PickupDropItem decides success. On
                    // success, the name is wrapped as "[colorhex]name[-]" and shown with the
                    // count.
                    InvGameItem item = InvGameItem.createNewItem(info.m_ItemID, 1);
                    if (item != null)
                    {
                        tFlag = Hero.MyHero.PickupDropItem(item);
                        if (tFlag)
                        {
                            string itemName = Localization.instance.Get(item.baseItem.name);
				            UIFontEffectManager.AddFontEffect("GetItem", new string[]{"[" + item.ItemColorHex + "]" + itemName + "[-]",item.m_ItemNum.ToString()}, true, 3f, 0.2f, 0f, 0.3f, 0f);
                        }
                    }
                }
            }
            // This does not run for gold, since the gold path returns earlier.
            if (tFlag && info && info.m_disPrefab && !GameSceneManager.s_LoadScene)
            {
                // Skipped while GameSceneManager.s_LoadScene is set, which
                // SwitchScenceController.PrepareEnter clears. This spawn uses Instantiate rather
                // than the pool used for gold.
                Instantiate(info.m_disPrefab, info.transform.position, Quaternion.identity);
            }
            if (tFlag)
            {
                ObjectPool.poolHandle.DestroyObject(m_Target.gameObject);
                m_Target = null;

                // During auto fighting, the controller is told that this pickup finished.
                if (Hero.MyHero.m_Controller.m_bAutoFighting)
                {
                    Hero.MyHero.m_Controller.AutoPickEnd();
                }

            }
        }
    }
}
