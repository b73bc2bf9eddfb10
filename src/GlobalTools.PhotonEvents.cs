/*
 * Routes one received Photon event to the game code that reacts to it, chosen by the event code.
 * It first reads the sender's actor id. Movement, animation, health, skill and buff events look
 * that id up in usePhoton.m_ShadowPlayerDict and drive the matching shadow player's components;
 * they do nothing when the id or component is missing. Monster codes go to
 * MonsterManager.ProcMonsterNetMsg, sometimes with a Transform found among monsters, pets or
 * shadow players. Item throw, gather and throw-back events match entries in
 * DropItemInfo.s_DropItemSets. Most other codes unpack the broadcast-state Hashtable and pass it
 * unchanged to a handler on Instance.
 */
using System.Collections;
using UnityEngine;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public partial class GlobalTools
{
    /// <summary>
    /// Takes one EventData and returns nothing, acting only through side effects on shared managers
    /// and the shadow-player dictionary. Payload values are read with direct casts, so the sender
    /// must use the exact boxed types these casts expect. A missing key or a different boxed
    /// numeric type, such as an int where a byte is unboxed, throws out of this method and leaves
    /// the rest of that case unapplied.
    /// </summary>
    void DoPhotonEvent(EventData eventData)
    {
        // Every event is expected to carry the sender's actor id as a boxed int. Most player cases
        // use it as the key into usePhoton.m_ShadowPlayerDict, and the item cases use it to
        // identify the thrower or picker. An absent or non-int value makes this cast throw before
        // any case runs.
        int originalSenderId = (int)eventData[(byte)Constants.OV_ACTPRIM_ACTORID];

        ShadowPlayer targetPlayer = new ShadowPlayer();

        // Codes with no matching case fall to the default branch and are ignored. Some cases use
        // Constants names and others use bare numbers, and both compare against the same
        // eventData.Code.
        switch (eventData.Code)
        {
            //OtherActor do move dest
            case Constants.EV_POSE:
                // EV_POSE sets an absolute position and rotation. The update is applied only when
                // the sender already has a shadow player with a movement component; otherwise the
                // event is dropped without error.
                if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                {
                    if (targetPlayer.m_rolemove != null)
                    {
                        // The broadcast state is a nested Hashtable keyed by byte constants.
                        // Position and rotation arrive as float arrays and are passed straight
                        // through; SetPosition and SetRotation receive the arrays unchanged.
                        Hashtable table = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                        float[] fPos = (float[])table[(byte)Constants.OV_ACTOBJ_POS];
                        targetPlayer.m_rolemove.SetPosition(fPos);
                        float[] sRotl = (float[])table[(byte)Constants.OV_ACTOBJ_ROTATION];
                        targetPlayer.m_rolemove.SetRotation(sRotl);
                    }
                }
                break;
            // EV_MOVE logs the sender and then checks membership before indexing the dictionary.
            // Returning here instead of breaking has the same effect, because nothing follows the
            // switch.
            case Constants.EV_MOVE:
                UTools.__LogInfo("Constants.EV_MOVE =id" + originalSenderId);
                if (!usePhoton.m_ShadowPlayerDict.ContainsKey(originalSenderId))
                {
                    return;
                }
                targetPlayer = usePhoton.m_ShadowPlayerDict[originalSenderId];
                if (targetPlayer.m_rolemove != null)
                {
                    Hashtable htRect = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    float[] pPos = (float[])htRect[(byte)Constants.OV_ACTCOM_POS];
                    // The stay flag is optional in the payload. When the sender omits it the entry
                    // defaults to true, so older or shorter payloads still produce a valid cache
                    // entry.
                    bool isShouldStay = true;
                    if (htRect.ContainsKey((byte)(Constants.OV_ACTCOMM_SHOULDSTAY)))
                    {
                        isShouldStay = (bool)htRect[(byte)(Constants.OV_ACTCOMM_SHOULDSTAY)];
                    }
                    // Unlike EV_POSE, which calls SetPosition at once, a move is wrapped in a
                    // playerPosCache and handed to AddPosCache, so the movement component decides
                    // when the position takes effect.
                    playerPosCache posCache = new playerPosCache();
                    posCache.Init(pPos, isShouldStay);
                    targetPlayer.m_rolemove.AddPosCache(posCache);
                }
                break;
            case Constants.EV_PLAYER_HP:
                {
                    // The HP update names its target player inside the payload, not through the
                    // event's sender id. One client can therefore report damage for another
                    // player.
                    Hashtable table = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    // These values are unboxed with exact types: the player id and element as
                    // byte, the damage type and reduced HP as int, and the skill id as short. A
                    // sender that boxes any of them differently makes the cast throw. _ReducedHp
                    // and _SkillID are read here, so they must be present even though this case
                    // does not use them afterwards.
                    byte actorId = (byte)table[(byte)Constants.OV_ACTCOMM_PLAYERID];
                    int _DamageType = (int)table[(byte)Constants.OV_ACTCOMM_DAMAGETYPE];
                    byte _Element = (byte)table[(byte)Constants.OV_ACTCOMM_ELEMENTTYPE];
                    int _ReducedHp = (int)table[(byte)Constants.OV_ACTCOMM_REDUCED_HP];
                    short _SkillID = (short)table[(byte)Constants.OV_ACTCOMM_SKILLID];
                    // The byte actor id widens implicitly to the dictionary's key type, the same
                    // type used with originalSenderId.
                    if (usePhoton.m_ShadowPlayerDict.ContainsKey(actorId))
                    {
                        ShadowPlayer player = usePhoton.m_ShadowPlayerDict[actorId];

                        if (player.m_health != null)
                        {
                            UTools.__LogInfo(" EV_PLAYER_HP DO.........................");
                            // SyncDamageEvent receives a zero vector and 0 in place of values this
                            // event does not carry.
                            Vector3 v3 = new Vector3(0, 0, 0);

                            // The HP sync is skipped for a shadow player whose controller reports
                            // m_bIsMaster. The current and max HP keys are read only inside this
                            // branch, so a payload for that player may leave them out.
                            if (!player.m_controller.m_bIsMaster)
                            {
                                int CurHp = (int)table[(byte)Constants.OV_ACTCOMM_HP];
                                int MaxHp = (int)table[(byte)Constants.OV_ACTCOMM_MAXHP];

                                // The MultiplayManager record is updated before the health
                                // component, keeping the role data and the on-screen health
                                // consistent. If no such player or role data exists, only the
                                // health component is updated.
                                Player mPlayer = MultiplayManager.Instance.GetPlayerByID(actorId);
                                if (mPlayer != null && mPlayer.myRoleData != null)
                                {
                                    mPlayer.myRoleData.HP = CurHp;
                                    mPlayer.MaxHP = MaxHp;
                                }

                                // maxHealth is set before SyncDamageEvent so the sync runs against
                                // the new maximum. For example, with MaxHp 800 and CurHp 600 the
                                // component sees 600 of 800, not 600 of a stale maximum.
                                player.m_health.maxHealth = MaxHp;
                                player.m_health.SyncDamageEvent(CurHp, _DamageType, v3, 0, _Element);
                            }
                        }
                    }
                }
                break;
            case Constants.EV_PLAYER_HPBUFF_RECOVER:
                {
                    Hashtable table = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    byte actorId = (byte)table[(byte)Constants.OV_ACTCOMM_PLAYERID];
                    // In this event the value under the damage-type key is unboxed as a float
                    // percentage, so the sender must box a float here. In EV_PLAYER_HP the same
                    // key holds an int.
                    float recoverPercent = (float)table[(byte)Constants.OV_ACTCOMM_DAMAGETYPE];
                    byte _Element = (byte)table[(byte)Constants.OV_ACTCOMM_ELEMENTTYPE];
                    // The recovery is applied only when the payload's actor id equals
                    // usePhoton.m_nMasterPlayerID. Events naming any other actor are dropped.
                    if (actorId == usePhoton.m_nMasterPlayerID)
                    {
                        if (usePhoton.m_ShadowPlayerDict.TryGetValue(actorId, out targetPlayer)
                            && targetPlayer.m_health != null)
                        {
                            float MaxHP = targetPlayer.m_health.MaxHP;
                            float HP = targetPlayer.m_health.mHealth;
                            // The gain is a percentage of max HP, clamped so HP never exceeds the
                            // maximum. For example, recoverPercent 20, MaxHP 500 and HP 450 give
                            // hpAdd 100. Since 550 > 500, hpAdd becomes 500 − 450 = 50.
                            float hpAdd = recoverPercent * MaxHP * 0.01f;
                            if ((hpAdd + HP) > MaxHP)
                            {
                                hpAdd = MaxHP - HP;
                            }
                            // The clamped amount is truncated to int, so 12.9 becomes 12. It is
                            // passed to OnDamage with the reverse of the player's facing
                            // direction, -1 and the element byte from the payload.
                            targetPlayer.m_health.OnDamage((int)hpAdd, -targetPlayer.m_health.transform.forward, -1, _Element);
                        }
                    }
                }
                break;
            // EV_PLAYER_TURN updates only the rotation, read from the same key EV_POSE uses. The
            // position is left alone.
            case Constants.EV_PLAYER_TURN:
                if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                {
                    if (targetPlayer.m_rolemove != null)
                    {
                        Hashtable table = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                        float[] sRotl = (float[])table[(byte)Constants.OV_ACTOBJ_ROTATION];
                        targetPlayer.m_rolemove.SetRotation(sRotl);
                    }
                }
                break;
            // The animation index arrives as a boxed int and is handed to SetAniState without a
            // range check at this point.
            case Constants.EV_ANI:
                if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                {
                    if (targetPlayer.m_plAni != null)
                    {
                        Hashtable table = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                        int aniIndex = (int)table[(byte)Constants.OV_ACTCOMM_ANIINDEX];
                        targetPlayer.m_plAni.SetAniState(aniIndex);
                    }
                }
                break;
            // EV_DIRMOVE reads its array from the position key, and the handler treats it as a
            // move direction, not a location.
            case Constants.EV_DIRMOVE:
                if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                {
                    if (targetPlayer.m_rolemove)
                    {
                        Hashtable table = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                        float[] dir = (float[])table[(byte)Constants.OV_ACTCOM_POS];
                        targetPlayer.m_rolemove.SetMoveDirection(dir);
                    }
                }
                break;
            // EV_FACEDIR aims the sender at a monster and starts an attack-facing input. The
            // target is set only if the monster exists and has health above zero; a dead or
            // unknown monster clears the target, so the player never locks onto a corpse.
            case Constants.EV_FACEDIR:
                if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                {
                    if (targetPlayer.m_controller != null)
                    {
                        Hashtable table = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                        short _targetActorID = (short)table[(byte)Constants.OV_ACTCOMM_TARGETID];
                        // The whole face-and-press sequence sits inside this check. While
                        // MonsterManager is null the event changes nothing, not even the facing.
                        if (MonsterManager != null)
                        {
                            MonsterControl mc = MonsterManager.GetMonster(_targetActorID);
                            if (mc != null && mc.m_hl.health > 0)
                            {
                                targetPlayer.m_controller.Target = mc.m_plani.gameObject;
                            }
                            else
                            {
                                targetPlayer.m_controller.Target = null;
                            }

                            // The skill direction is a two-element array mapped onto the
                            // horizontal plane: dir[0] becomes x, dir[1] becomes z, and y stays 0.
                            // For example, {0.6, 0.8} gives (0.6, 0, 0.8). An array shorter than
                            // two elements throws.
                            Vector3 attackFaceV3 = new Vector3();
                            float[] dir = (float[])table[(byte)Constants.OV_ACTCOMM_SKILLDIR];
                            attackFaceV3.x = dir[0];
                            attackFaceV3.z = dir[1];


                            // The facing is set before MouseDown, so the simulated press acts in
                            // the new direction.
                            targetPlayer.m_controller.SetFaceDir(attackFaceV3, true);
                            targetPlayer.m_controller.MouseDown();
                        }
                    }
                }
                break;
            // EV_STOP_FACEDIR only clears the controller's target. Facing and other state are left
            // as they were.
            case Constants.EV_STOP_FACEDIR:
                if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                {
                    if (targetPlayer.m_controller != null)
                    {
                        targetPlayer.m_controller.Target = null;
                    }
                }
                break;
            // EV_RELIVE and EV_HERO_DIE each call one method on the sender's shadow player,
            // guarded by the same dictionary and null checks as the movement cases.
            case Constants.EV_RELIVE:
                if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                {
                    if (targetPlayer.m_controller != null)
                    {
                        targetPlayer.m_controller.RealRelive();
                    }
                }
                break;
            case Constants.EV_HERO_DIE:
                if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                {
                    if (targetPlayer.m_health != null)
                    {
                        targetPlayer.m_health.HeroDie();
                    }
                }
                break;
            // Box creation does not depend on a shadow player. It rebuilds two DropInfo arrays
            // from nested Hashtables and passes them to DropItem with the box bounds and position.
            case Constants.EV_BOX_CERATE:
                {
                    Hashtable tabv = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Hashtable theDropGroupTag = (Hashtable)tabv[(byte)Constants.OV_DROPLIST];
                    System.Collections.ArrayList olist = new System.Collections.ArrayList();
                    // Each entry's value is itself a Hashtable holding a drop id and an item id.
                    // The keys of the outer table are ignored, and the list follows the table's
                    // enumeration order. The main drop list must be present: a null table makes
                    // this foreach throw.
                    foreach (System.Collections.DictionaryEntry entry in theDropGroupTag)
                    {
                        Hashtable tempTag = (Hashtable)entry.Value;
                        DropInfo tempInfo = new DropInfo();
                        tempInfo.DropId = (int)tempTag[(byte)Constants.OV_DROP_ID];
                        tempInfo.ItemId = (int)tempTag[(byte)Constants.OV_DROPITEM_ID];

                        olist.Add(tempInfo);
                    }
                    // ToArray with the element type returns an array of that type, which the cast
                    // exposes as DropInfo[]. An empty drop table gives an empty array.
                    DropInfo[] drops = (DropInfo[])olist.ToArray(typeof(DropInfo));



                    int boundX = (int)tabv[(byte)Constants.OV_BOX_BOUND_X];
                    int boundZ = (int)tabv[(byte)Constants.OV_BOX_BOUND_Z];

                    // The box position is read from the OV_MOVESTATE key as a float array and
                    // handed to DropItem unchanged.
                    float[] _pos = (float[])tabv[(byte)Constants.OV_MOVESTATE];

                    Hashtable specialTheDropGroupTag = (Hashtable)tabv[(byte)Constants.OV_SPECIAL_DROPLIST];
                    System.Collections.ArrayList specialList = new System.Collections.ArrayList();
                    // Unlike the main list, the special drop list is optional. When it is absent,
                    // specialDrops is an empty array, never null.
                    if (specialTheDropGroupTag != null)
                    {
                        foreach (System.Collections.DictionaryEntry entry in specialTheDropGroupTag)
                        {
                            Hashtable tempTag = (Hashtable)entry.Value;
                            DropInfo tempInfo = new DropInfo();
                            tempInfo.DropId = (int)tempTag[(byte)Constants.OV_DROP_ID];
                            tempInfo.ItemId = (int)tempTag[(byte)Constants.OV_DROPITEM_ID];

                            specialList.Add(tempInfo);
                        }
                    }
                    DropInfo[] specialDrops = (DropInfo[])specialList.ToArray(typeof(DropInfo));

                    Instance.DropItem(drops, specialDrops, boundX, boundZ, _pos);
                }
                break;
            // The hold-skill start and cancel events carry no payload that is read here. They only
            // trigger the matching controller method on the sender's shadow player.
            case Constants.EV_HOLD_SKILL:
                {
                    if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                    {
                        if (targetPlayer.m_controller != null)
                        {
                            targetPlayer.m_controller.GetNetHoldSkillDo();
                        }
                    }
                }
                break;
            case Constants.EV_HOLD_SKILL_CANCLE:
                {
                    if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                    {
                        if (targetPlayer.m_controller != null)
                        {
                            targetPlayer.m_controller.GetNetHoldSkillCancle();
                        }
                    }
                }
                break;
            // The direction-input event carries a single bool under the skill-flag key, which is
            // passed straight to NetDirInput.
            case Constants.EV_NET_DIR_INPUT:
                {
                    if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                    {
                        if (targetPlayer.m_controller != null)
                        {
                            Hashtable recvHashtable = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                            bool flag = (bool)recvHashtable[(byte)Constants.OV_ACTCOMM_SKILLFLAG];
                            targetPlayer.m_controller.NetDirInput(flag);

                        }
                    }
                }
                break;
            // A skill input needs both a controller and a movement component on the sender. The
            // whole payload goes to SkillInput after the target is set. Unlike EV_FACEDIR, this
            // path targets any existing monster whatever its health.
            case Constants.EV_SKILL_INPUT:
                {
                    if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                    {
                        if (targetPlayer.m_controller != null && targetPlayer.m_rolemove != null)
                        {
                            Hashtable table = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                            short targetActorID = (short)table[(byte)Constants.OV_ACTCOMM_TARGETID];

                            // With MonsterManager null, neither the target nor SkillInput is
                            // applied, so the skill input is dropped entirely.
                            if (MonsterManager != null)
                            {
                                MonsterControl mc = MonsterManager.GetMonster((int)(targetActorID));
                                if (mc != null)
                                {
                                    targetPlayer.m_controller.Target = mc.m_plani.gameObject;
                                }
                                else
                                {
                                    targetPlayer.m_controller.Target = null;
                                }
                                targetPlayer.m_controller.SkillInput(table);
                            }
                        }
                    }
                }
                break;
            // The log line runs for every EV_BUFF before the payload is read. The buff applies
            // only when the caster id in the payload equals usePhoton.m_nMasterPlayerID and that
            // id has a shadow player.
            case Constants.EV_BUFF:
                UTools.__LogInfo("BUFF EVENT");
                {
                    Hashtable table = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    byte actorId = (byte)table[(byte)Constants.OV_CAST_ACTORID];
                    if (actorId == usePhoton.m_nMasterPlayerID && usePhoton.m_ShadowPlayerDict.TryGetValue(actorId, out targetPlayer))
                    {
                        if (targetPlayer.m_controller)
                        {
                            targetPlayer.m_controller.BuffInput(table);
                        }
                    }
                }
                break;
            // EV_BUFF_EFFECT keys the shadow player by the event sender instead of a caster id
            // inside the payload, and passes the whole table to BuffEffectInput.
            case Constants.EV_BUFF_EFFECT:
                UTools.__LogInfo("BUFF EFFECT EVENT");
                {
                    Hashtable table = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                    {
                        if (targetPlayer.m_controller)
                        {
                            targetPlayer.m_controller.BuffEffectInput(table);
                        }
                    }
                }
                break;
            // Trap damage and level-up log the sender's RoleID through mRoleData before acting.
            // mRoleData is dereferenced without a check, so it must be set whenever the controller
            // exists.
            case Constants.EV_TRAP_DAMAGE:
                if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                {
                    if (targetPlayer.m_controller)
                    {
                        UTools.__LogInfo("TRAP EVENT : PLAYER ID" + targetPlayer.m_controller.mRoleData.RoleID);
                        Hashtable table = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                        targetPlayer.m_controller.TrapInput(table);
                    }
                }
                break;
            case Constants.EV_UP_LEVEL:
                if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                {
                    if (targetPlayer.m_controller)
                    {
                        UTools.__LogInfo("LEVEL UP : PLAYER ID" + targetPlayer.m_controller.mRoleData.RoleID);
                        targetPlayer.m_controller.PlayUpLevelEffect();
                    }
                }
                break;
            // These monster codes need no extra resolution. The raw code and payload go to
            // ProcMonsterNetMsg with a null Transform.
            case 111:
            case 113:
            case 115:
            case 119:
            case 182:
            case 183:
            case 213:
            case 225:
                if (MonsterManager != null)
                {
                    MonsterManager.ProcMonsterNetMsg(eventData.Code, (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE], null);
                }
                break;
            // Codes 112 and 219 resolve a related Transform before forwarding. Both ids are
            // unboxed as short from the numbered keys shown, so a different boxed type throws.
            case 112:
            case 219:
                if (MonsterManager != null)
                {
                    Hashtable monsterTable = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    short relatedId = (short)monsterTable[(byte)112];
                    short sourceId = (short)monsterTable[(byte)85];
                    Transform relatedTransform = null;
                    // A related id of zero or below skips the lookup, and the monster handler
                    // receives a null Transform.
                    if (relatedId > 0)
                    {
                        // The lookup order decides which registry is used. If the source id is at
                        // or above PET_STARTER, the related id is treated as a monster. Otherwise,
                        // a related id at or above PET_STARTER is treated as a pet, and any lower
                        // id as a shadow player. For example, with a source below PET_STARTER and
                        // a related id below it, the player dictionary is used.
                        if (sourceId >= MONSTERID_DEFINE.PET_STARTER)
                        {
                            MonsterControl mc = MonsterManager.GetMonster((int)relatedId);
                            if (mc != null)
                            {
                                relatedTransform = mc.m_obj.transform;
                            }
                        }
                        else if (relatedId >= MONSTERID_DEFINE.PET_STARTER)
                        {
                            MonsterControl pet = MonsterManager.GetPet(relatedId);
                            if (pet != null)
                            {
                                relatedTransform = pet.m_obj.transform;
                            }
                        }
                        else if (usePhoton.m_ShadowPlayerDict.TryGetValue(relatedId, out targetPlayer))
                        {
                            // The shadow player's controller is dereferenced without a null check,
                            // unlike the player cases above.
                            relatedTransform = targetPlayer.m_controller.transform;
                        }
                    }
                    MonsterManager.ProcMonsterNetMsg(eventData.Code, monsterTable, relatedTransform);
                }
                break;
            // Codes 118 and 212 use the same registry order with a target id, but without the
            // greater-than-zero check. Every target id is looked up, and a miss leaves the
            // Transform null.
            case 118:
            case 212:
                if (MonsterManager != null)
                {
                    Hashtable monsterTable = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    short sourceId = (short)monsterTable[(byte)85];
                    short targetId = (short)monsterTable[(byte)86];
                    Transform targetTransform = null;
                    if (sourceId >= MONSTERID_DEFINE.PET_STARTER)
                    {
                        MonsterControl mc = MonsterManager.GetMonster((int)targetId);
                        if (mc != null)
                        {
                            targetTransform = mc.m_obj.transform;
                        }
                    }
                    else if (targetId >= MONSTERID_DEFINE.PET_STARTER)
                    {
                        MonsterControl pet = MonsterManager.GetPet(targetId);
                        if (pet != null)
                        {
                            targetTransform = pet.m_obj.transform;
                        }
                    }
                    else if (usePhoton.m_ShadowPlayerDict.TryGetValue(targetId, out targetPlayer))
                    {
                        targetTransform = targetPlayer.m_controller.transform;
                    }
                    // The payload is read again from eventData, which returns the same table
                    // already bound to monsterTable.
                    MonsterManager.ProcMonsterNetMsg(eventData.Code, (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE], targetTransform);
                }
                break;
            // Code 133 forwards the sender id and payload together, so ResolveOtherSyncEvent can
            // attribute the data to its sender.
            case 133:
                ResolveOtherSyncEvent(originalSenderId, (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE]);
                break;
            // Code 222 reads nothing from the event. It recomputes the copy status from local
            // state: the complete type counts as true only when the current copy's config has
            // m_nCompleteType equal to 1. The current copy id must have an entry in
            // CopyConfig.dic.
            case 222:
                {
                    int completeCoefficient = CopyManager.MyCopyManager.GetCurrentCopyCompleteCoefficient();
                    bool isCompleteType = CopyConfig.dic[CopyManager.MyCopyManager.m_nCurrentCopyID].m_nCompleteType == 1;
                    CopyManager.MyCopyManager.SyncMultiCopyStatus(completeCoefficient, isCompleteType, true);
                }
                break;
            // Here the broadcast state is a single byte region id, not a Hashtable. bMaster is
            // true only when the room master id equals usePhoton.m_nMasterPlayerID.
            case 250:
                {
                    bool bMaster = false;
                    if (MultiplayManager.Instance.RoomMasterID == usePhoton.m_nMasterPlayerID)
                    {
                        bMaster = true;
                    }
                    UTools.__LogInfo("net activeRegin = bMaster=" + bMaster + ";MasterId=" + MultiplayManager.Instance.RoomMasterID + ";playerid=" + usePhoton.m_nMasterPlayerID);
                    if (MonsterManager != null)
                    {
                        MonsterManager.ActiveRegion((byte)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE], bMaster);
                    }
                }
                break;
            // Code 121 carries no data that is read. It only triggers the boss activation when
            // MonsterManager exists.
            case 121:
                if (MonsterManager != null)
                {
                    MonsterManager.BossTriggerActive();
                }
                break;
            case 122:
                if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                {
                    if (targetPlayer.m_controller != null)
                    {
                        targetPlayer.m_controller.GetNetCancleLaser();
                    }
                }
                break;
            // Equipment changes go through Game.Instance.AddNewEvent instead of being applied
            // here. The args array order (dress component, then table) is what the
            // player_change_equip consumer receives.
            case Constants.EV_EQUIP_CHANGE:
                if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                {
                    if (targetPlayer.m_controller == null)
                    {
                        return;
                    }
                    //P2P <three>:监听同屏玩家的数据变化消息
                    PlayerDress playerDress = targetPlayer.m_controller.GetComponent(typeof(PlayerDress)) as PlayerDress;
                    // If the controller has no PlayerDress component, the equipment change is
                    // ignored.
                    if (playerDress)
                    {
                        Hashtable table = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                        object[] args = new object[] { playerDress, table };
                        Game.Instance.AddNewEvent(GameETypes.player_change_equip, args);
                    }
                }
                break;
            // A thrown item is rebuilt locally from its template id and given the sender's uid
            // instead of a fresh one, and the sender becomes its owner. int.Parse of ToString
            // accepts any boxed integer type, unlike the direct unboxing elsewhere.
            case Constants.EV_ITEM_THROW:
                if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];

                    int uid = int.Parse(hashT[(byte)Constants.OV_ITEM_UID].ToString());
                    int tid = int.Parse(hashT[(byte)Constants.OV_ITEM_TID].ToString());

                    InvGameItem item = InvGameItem.createNewItem(tid);
                    item.ItemUID = uid;
                    // The sender's controller is dereferenced without a null check, so a shadow
                    // player without a controller makes this throw.
                    DropRuleManager.ThrowItem(item, targetPlayer.m_controller.transform, originalSenderId);
                }
                break;
            // The gather request is acted on only by the client whose hero id matches the
            // payload's actor id. That client pops the item by uid, sends it to the event sender,
            // and removes its local drop object.
            case Constants.EV_ITEM_GATHERED:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    int uid = (int)hashT[(byte)Constants.OV_ITEM_UID];
                    int targetPlayerId = (int)hashT[(byte)Constants.OV_ACTPRIM_ACTORID];

                    if (targetPlayerId == Hero.MyHero.MPActorID)
                    {
                        InvGameItem item = Hero.MyHero.PopThrownItemByUID(uid);
                        Hero.MyHero.SendItemToOthers(item, originalSenderId);

                        // Only the first player-thrown drop with this uid is destroyed; the break
                        // stops the search. Destroying inside the foreach is followed at once by
                        // the break, so the enumeration does not continue.
                        foreach (DropItemInfo info in DropItemInfo.s_DropItemSets)
                        {
                            if (info.IsPlayerThrown && info.PlayerThrownItemUID == uid)
                            {
                                ObjectPool.poolHandle.DestroyObject(info.gameObject);
                                break;
                            }
                        }
                    }
                }
                break;
            // Every client removes the drop object, but only the picker adds the item. The drop is
            // matched by uid and also by owner, where the owner must be the event sender.
            case Constants.EV_ITEM_GATHERED_RESULT:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];

                    int targetActorId = int.Parse(hashT[(byte)Constants.OV_ACTPRIM_ACTORID].ToString());//资源拾取者
                    int resThrowItemUID = int.Parse(hashT[(byte)Constants.OV_ITEM_UID].ToString());//被拾取物品UID
                    if (targetActorId == Hero.MyHero.MPActorID)
                    {
                        InvGameItem item = new InvGameItem();
                        Hashtable itemObj = (Hashtable)hashT[(byte)Constants.OV_ITEM_TID];
                        item.LoadFromNetItem(itemObj);
                        // The received item gets a new local uid from GetItemUID instead of
                        // keeping the thrown item's uid.
                        item.ItemUID = InvGameItem.GetItemUID();

                        Hero.MyHero.HeroBackpack.AddItem(item);
                    }
                    foreach (DropItemInfo info in DropItemInfo.s_DropItemSets)
                    {
                        if (info.IsPlayerThrown && info.PlayerThrownItemUID == resThrowItemUID && info.PlayerOwnerID == originalSenderId)
                        {
                            ObjectPool.poolHandle.DestroyObject(info.gameObject);
                            break;
                        }
                    }
                }
                break;
            // For a throw-back, the owner match uses the actor id from the payload instead of the
            // sender. As in the other item cases, only the first matching drop is destroyed.
            case Constants.EV_ITEM_THROW_BACK:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    int resThrowItemUID = (int)hashT[(byte)Constants.OV_ITEM_UID];//被收回物品UID
                    int targetActorId = (int)hashT[(byte)Constants.OV_ACTPRIM_ACTORID];//收回ItemActorID
                    foreach (DropItemInfo info in DropItemInfo.s_DropItemSets)
                    {
                        if (info.IsPlayerThrown && info.PlayerThrownItemUID == resThrowItemUID && info.PlayerOwnerID == targetActorId)
                        {
                            ObjectPool.poolHandle.DestroyObject(info.gameObject);
                            break;
                        }
                    }
                }
                break;
            // The self-data update uses a byte key and two int values and calls the three-argument
            // UpdateHeroData.
            case Constants.EV_UPDATE_SELFDATA:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    byte skey = (byte)hashT[(byte)Constants.OV_UPDATE_SELFDATA_KEY];
                    int val = (int)hashT[(byte)Constants.OV_UPDATE_SELFDATA_VALUE1];
                    int val2 = (int)hashT[(byte)Constants.OV_UPDATE_SELFDATA_VALUE2];

                    Instance.UpdateHeroData(skey, val, val2);
                }
                break;
            // EV_PARTNER calls the same three-argument UpdateHeroData but reads the resource key
            // names. The main-key value is unboxed as int here, whereas
            // EV_UPDATE_SELFDATA_RESOURCE unboxes the same key as byte.
            case Constants.EV_PARTNER:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    byte key = (byte)hashT[(byte)Constants.OV_UPDATE_SELFDATA_RESOURCE_KEY];
                    int val = (int)hashT[(byte)Constants.OV_UPDATE_SELFDATA_MAIN_KEY];
                    int val2 = (int)hashT[(byte)Constants.OV_UPDATE_SELFDATA_RESOURCE_VALUE1];

                    Instance.UpdateHeroData(key, val, val2);
                }
                break;
            // The resource update unboxes three bytes and reads two optional fields that default
            // to 0 when absent: a player-type byte and an int server index. All five go to the
            // five-argument UpdateHeroData overload.
            case Constants.EV_UPDATE_SELFDATA_RESOURCE:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    byte skey = (byte)hashT[(byte)Constants.OV_UPDATE_SELFDATA_RESOURCE_KEY];
                    byte mkey = (byte)hashT[(byte)Constants.OV_UPDATE_SELFDATA_MAIN_KEY];
                    byte mval = (byte)hashT[(byte)Constants.OV_UPDATE_SELFDATA_RESOURCE_VALUE1];

                    byte playerType = 0;
                    if (hashT.ContainsKey((byte)(Constants.OV_UPDATE_SELFDATA_RESOURCE_PLAYERTYPE)))
                    {
                        playerType = (byte)hashT[(byte)(Constants.OV_UPDATE_SELFDATA_RESOURCE_PLAYERTYPE)];
                    }

                    int serverIndex = 0;
                    if (hashT.ContainsKey((byte)(Constants.OV_UPDATE_SELFDATA_RESOURCE_SERVERNAME)))
                    {
                        serverIndex = (int)hashT[(byte)(Constants.OV_UPDATE_SELFDATA_RESOURCE_SERVERNAME)];
                    }


                    Instance.UpdateHeroData(skey, mkey, mval, playerType, serverIndex);
                }
                break;
            // Code 150 creates an effect only when the sender is a known shadow player with a
            // controller. Its id, type and position come from numbered keys, unboxed as int, int
            // and float array.
            case 150:
                if (usePhoton.m_ShadowPlayerDict.TryGetValue(originalSenderId, out targetPlayer))
                {
                    if (targetPlayer.m_controller)
                    {
                        Hashtable effectTable = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                        int effectId = (int)effectTable[(byte)70];
                        int effectType = (int)effectTable[(byte)73];
                        float[] effectPos = (float[])effectTable[(byte)82];
                        Instance.CreateEffectFromNet(effectId, effectPos, effectType);
                    }
                }
                break;
            // Code 151 deletes an effect by id with no sender check, so any sender can remove an
            // effect.
            case 151:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    int effectId = (int)hashT[(byte)70];
                    Instance.DelEffectFromNet(effectId);
                }
                break;
            // Cast-end and add-item-result read the same three keys but feed different handlers:
            // CostAndReturn for the former, UpdateHeroData for the latter.
            case Constants.EV_CAST_END:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    byte skey = (byte)hashT[(byte)Constants.OV_UPDATE_SELFDATA_RESOURCE_KEY];
                    int num = (int)hashT[(byte)Constants.OV_UPDATE_SELFDATA_RESOURCE_RETURN_NUM];
                    int cost_num = (int)hashT[(byte)Constants.OV_UPDATE_SELFDATA_RESOURCE_COST_NUM];
                    Instance.CostAndReturn(skey, num, cost_num);
                }
                break;
            case Constants.EV_ADD_ITEM_RESULT:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    byte skey = (byte)hashT[(byte)Constants.OV_UPDATE_SELFDATA_RESOURCE_KEY];
                    int num = (int)hashT[(byte)Constants.OV_UPDATE_SELFDATA_RESOURCE_RETURN_NUM];
                    int val = (int)hashT[(byte)Constants.OV_UPDATE_SELFDATA_RESOURCE_COST_NUM];
                    Instance.UpdateHeroData(skey, num, val);
                }
                break;
            // From here on, most cases unbox the broadcast state as a Hashtable and pass it
            // unchanged to one handler, which does all of the parsing. A payload that is not a
            // Hashtable throws at the cast, before the handler runs.
            case Constants.EV_ADD_ITEM_RESULT_EX:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateItem_Event(hashT);
                }
                break;
            case Constants.EV_ADD_SOULSTONE_RESULT_EX:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateSoulStones_event(hashT);
                }
                break;
            case Constants.EV_ADD_GEM_RESULT_EX:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateGems_event(hashT);
                }
                break;
            case Constants.EV_ADD_EQUIP_FEATHER_EX:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateFeather_event(hashT);
                }
                break;
            case Constants.EV_ADD_PETSKILLITEM_RESULT_EX:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdatePetSkillItemNew_event(hashT);
                }
                break;
            case Constants.EV_SHOWTIPS:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ShowTipsFromNet(hashT);
                }
                break;
            case Constants.EV_SHOWCHAT:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ShowChatMessage(hashT);
                }
                break;
            case Constants.EV_SHOWERRORCHAT:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ShowErrorChatMessage(hashT);
                }
                break;
            case Constants.EV_SHOWLINKITEM:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ShowLinkItemInfo(hashT);
                }
                break;
            case Constants.EV_SHOWTOPCHAT:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ShowTopMessage(hashT);
                }
                break;
            case Constants.EV_SRT_ADD_ATTR:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateOtherData(hashT);
                }
                break;
            case Constants.EV_FRIEND_OP_RETURN:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.FriendOperate(hashT);
                }
                break;
            case Constants.EV_BADGUY_OP_RETURN:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.BadGuyOperate(hashT);
                }
                break;
            case Constants.EV_SHOW_TARGET:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    object[] args = new object[] { hashT };
                    Game.Instance.AddNewEvent(GameETypes.SHOW_TARGET, args);
                }
                break;
            case Constants.EV_CLEANOUT:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ReturnCleanOut(hashT);
                }
                break;
            case Constants.EV_COPY_DIFFICULTY_STATUS:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ReturnEliteCopyStatus(hashT);
                }
                break;
            case Constants.EV_ADD_HOLE_BATTLE_RESULT:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.MatchOk(hashT);
                }
                break;
            case Constants.EV_GROUP_CONFIRM_MATCH:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ReadyOk(hashT);
                }
                break;
            case Constants.EV_MATCH_GROUP_ASK:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.AskInto(hashT);
                }
                break;
            case Constants.EV_GROUP_OTHER_JOIN:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.OtherIntoTeam(hashT);
                }
                break;
            case Constants.EV_OTHER_MYCONTROL:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.GetTeamMemberInfo(hashT);
                }
                break;
            case Constants.EV_GROUP_TEAM_IN_MATCH:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.LeaveTeam(hashT);
                }
                break;
            case Constants.EV_GROUP_LEAVE_READY_LIST:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.LeaveReadyList(hashT);
                }
                break;
            case Constants.EV_GROUP_WAITING_FOR:
                {
                    // The waiting-for event reads no payload and simply re-enters the waiting
                    // state through ReInWaitingFor.
                    Instance.ReInWaitingFor();
                }
                break;
            case Constants.EV_HOLE_CHANGE_MASETER:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ChangeRoomMasterId(hashT);
                }
                break;
            case Constants.EV_ACTIVE_UPDATE_STAR:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ActiveUpStar(hashT);
                }
                break;
            case Constants.EV_ACTIVE_STATUS:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ActiveStatus(hashT);
                }
                break;
            // A PK type of 1 sends the table to UpdatePkPlayerInfo, and the inner break leaves the
            // whole switch, so UpdatePkInfo is skipped. A missing PK type, or any other value,
            // falls through to UpdatePkInfo.
            case Constants.EV_PK_UPDATE_INFO:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    if (hashT.ContainsKey((byte)Constants.OV_PK_TYPE))
                    {
                        byte pktype = (byte)hashT[(byte)Constants.OV_PK_TYPE];
                        if (pktype == 1)
                        {
                            Instance.UpdatePkPlayerInfo(hashT);
                            break;
                        }
                    }
                    Instance.UpdatePkInfo(hashT);
                }
                break;
            case Constants.EV_UPDATE_ACTIVECOUNT:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateActiveCountInfo(hashT);
                }
                break;
            case Constants.EV_PK_START_RETURN:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.StartPKReturn(hashT);
                }
                break;
            case Constants.EV_OPERAT_PK:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.PkMessage(hashT);
                }
                break;
            case Constants.EV_UPDATE_LOGIN_INFO:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateLoginInfo(hashT);
                }
                break;
            case Constants.EV_DO_HOLEBATTLE_WORK:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.DoHoleBattleWork(hashT);
                }
                break;
            case Constants.EV_UPDATE_GAMBLE_INDEX:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateGambleIndex(hashT);
                }
                break;
            case Constants.EV_ROB_DO:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ShiLianDo(hashT);
                }
                break;
            case Constants.EV_UPDATE_GAME_POINT:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateGamePoint(hashT);
                }
                break;
            case Constants.EV_SHILIAN_UPDATE_DAY_GAME_POINT:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateDayGamePoint(hashT);
                }
                break;
            case Constants.EV_SYSTEM_MAINTENANCE_NOTICE:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.SystemMaintenance(hashT);
                }
                break;
            case Constants.EV_SIGNEDRETURN:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.SignUpReturn(hashT);
                }
                break;
            case Constants.EV_NEWCOPY_REVIVE:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.CopyRevive(hashT);
                    // After CopyRevive, the onShaLou callback, if one is subscribed, is called
                    // with false.
                    if (GlobalTools.Instance.onShaLou != null)
                        GlobalTools.Instance.onShaLou(false);
                }
                break;
            case Constants.EV_MUTIPUBCOPY_CREATEROOM:
                {
                    Hashtable hashTable = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.MutiCopy_CreateRoomReturn(hashTable);
                    // This break sits inside the braces but still ends the switch section, like
                    // the breaks placed after the closing brace elsewhere.
                    break;
                }
            case Constants.EV_GROUP_STOP_MATCH:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.TeamMatchStop(hashT);
                }
                break;
            case Constants.EV_CLIENT_MATCHGROUPUPDATE:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateMatchInfo(hashT);
                }
                break;
            case Constants.EV_BACKCHARACTER:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    // ShowErrorMessage receives the table together with the fixed argument 1.
                    Instance.ShowErrorMessage(hashT, 1);
                }
                break;
            case Constants.EV_MATCH_ACCECPTERROR:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.MatchAccectpError(hashT);
                }
                break;
            case Constants.EV_MATCH_TIME_OVER:
                {
                    // The match-timeout event reads no payload.
                    Instance.MatchTimeOver();
                }
                break;
            case Constants.EV_CHEST_PIECE:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ChestPiece(hashT);
                }
                break;
            case Constants.EV_CHEST_PK_END:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ChestPkEnd(hashT);
                }
                break;
            case Constants.EV_CHEST_GETITEMS:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ChestGetItems(hashT);
                }
                break;
            case Constants.EV_CHEST_GETREWARD:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ChestGetReward(hashT);
                }
                break;
            case Constants.EV_COMMON_MESSAGE_BOX:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.MessageBoxOperate(hashT);
                }
                break;
            case Constants.EV_UPDATE_ONLINEGIFIINFO:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateLoginGiftInfo(hashT);
                }
                break;
            case Constants.EV_ADD_CATCH_SOULSTONE_RESULT:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.CatchSoulStoneReturn(hashT);
                }
                break;
            case Constants.EV_UPDATE_MAIL_NUM:
                // The mail count update is skipped when the payload is null. Otherwise the count
                // is unboxed as int and assigned to NewMail.
                Hashtable ht = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                if (ht != null)
                {
                    int mailNums = (int)ht[(byte)Constants.OV_COM_KEY];
                    MailBoxManager.MyMailBoxManager.NewMail = mailNums;
                }
                break;
            //购买副本次数返回
            case Constants.EV_ADD_COPY_TIME_RESULT:
                {
                    // The copy-purchase result updates the buy and enter counts of a single-player
                    // copy that the hero already tracks. A copy id not in m_SingleCopyStatus is
                    // ignored.
                    Hashtable table = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    if (table != null)
                    {
                        byte type = (byte)table[(byte)Constants.OV_COM_KEY];
                        int copy = (int)table[(byte)Constants.OV_NEW_COPYTYPE_KEY];
                        int BuyTime = (int)table[(byte)Constants.OV_COPY_BUY_TIME];
                        int enterTime = (int)table[(byte)Constants.OV_COPY_ENTER_TIME];
                        if (Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey(copy))
                        {
                            // The old buy count is captured before it is overwritten, so the gain
                            // can be shown. For example, old 2 and new 5 raise the BuyCopyTime
                            // font effect with "3". An equal or lower count shows no effect.
                            int mnTime = Hero.MyHero.myRoleData.m_SingleCopyStatus[copy].m_nBuyTime;
                            Hero.MyHero.myRoleData.m_SingleCopyStatus[copy].m_nBuyTime = BuyTime;
                            Hero.MyHero.myRoleData.m_SingleCopyStatus[copy].m_nEnterTime = enterTime;
                            if (mnTime < BuyTime)
                            {
                                string[] param = { (BuyTime - mnTime).ToString() };
                                object[] args = { "BuyCopyTime", param, true };
                                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, args);
                            }
                            // The refresh runs for every tracked copy, before the type-specific UI
                            // handling that can return early.
                            HotchpotchManager.MyHotchpotchManager.Refresh();

                            // The type byte is compared against the enum value widened to int. For
                            // the normal type, the copy UI opens only if the copy can be entered
                            // and its status is found. It stays closed while the saodang detail
                            // frame is active.
                            if (type == (int)ADD_COPY_TYPE.ADD_NORMAL_FB_TIMES)
                            {
                                if (!CopyManager.MyCopyManager.IsCanEnterCopy(copy))
                                    return;
                                // The out argument writes the looked-up status into the mTemp
                                // member of this class, replacing its previous value.
                                if (!Hero.MyHero.myRoleData.m_SingleCopyStatus.TryGetValue(copy, out mTemp))
                                    return;
                                IFrame fubenFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FUBEN_DETIAL_FRAME);
                                if (null != fubenFrame)
                                {
                                    FubenSaodangDetialFrame fd = fubenFrame as FubenSaodangDetialFrame;
                                    if (fd.bActive == true)
                                        return;
                                }
                                // The new copy frame is opened with this class's onCallBack member
                                // as its callback.
                                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_NEW_FUBEN_FRAME_ELEM, onCallBack);
                            }
                            else
                            {
                                // Any other purchase type only notifies onRefreshMultiCopy
                                // listeners, if any are subscribed.
                                if (CopyManager.MyCopyManager.onRefreshMultiCopy != null)
                                    CopyManager.MyCopyManager.onRefreshMultiCopy();

                            }
                        }
                    }
                }
                break;

            case Constants.EV_DYNAMIC_ACTIVE_STATUS:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateDynamicActiveInfo(hashT);
                }
                break;
            case Constants.EV_DYNAMIC_OTHER_STATUS:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.DynamicActiveRewardReturn(hashT);
                }
                break;
            case Constants.EV_REFRESH_MORE_EQUIP_RESULT:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.RefreshEquipReturn(hashT);
                }
                break;
            case Constants.EV_COPYNET_NORMAL_REQ_START:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.DoNormalMutiCopy(hashT);
                }
                break;
            case Constants.EV_COPYNET_NORMAL_RES_START:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.DoNormalMutiCopy_Return(hashT);
                }
                break;
            case Constants.EV_ADD_NEW_REFEQUIP_EX:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.SaveRefreshEquipReturn(hashT);
                }
                break;
            case Constants.EV_ACTIVE_Copy_STATUS:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateActCopyInfo(hashT);
                }
                break;

            case Constants.EV_COMMON_UI_DATA:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.UpdateCommonUIInfo(hashT);
                }
                break;
            case Constants.EV_CLIENT_QUERYRANK_RES:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.ReturnTopList(hashT);
                }
                break;
            case Constants.EV_CLIENT_WING_EQUIP:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.OperateWing(hashT);
                }
                break;
            case Constants.EV_OTHERMESSAGE:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.OperateReaturnMsg(hashT);
                }
                break;
            case Constants.EV_RESOURCE_OTHERMESSAGE:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    Instance.OtherMessageReturn(hashT);
                }
                break;
            case Constants.EV_WORLDCOPY_OTHERMSG:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    // These handlers are called on this object directly instead of through the
                    // static Instance. The two give the same result only when this object is
                    // Instance.
                    ServerWorldCopy(hashT);
                }
                break;
            case Constants.EV_PET_MESSAGE:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    PetMessage_return(hashT);
                }
                break;
            case Constants.EV_MENGXIN_MESSAGE:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    ChallengeMessage_return(hashT);
                }
                break;
            case Constants.EV_CHANGE_EQUIP:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    ChangeEquipReturn(hashT);
                }
                break;
            case Constants.EV_COMMON_EVENT:
                {
                    Hashtable hashT = (Hashtable)eventData[(byte)Constants.OV_ACTPRIM_BROADCASTED_STATE];
                    CommonEventResolve(hashT);
                }
                break;
            // Unlisted codes are ignored without logging.
            default: break;
        }
    }
}
