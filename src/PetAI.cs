/*
 * Makes a pet follow its master through a NavMeshAgent, registering itself with NetworkController
 * while enabled and removing itself when disabled or destroyed. FixedUpdatePetAi runs toward the
 * master when farther than 2 units and stands by otherwise. m_State ensures each animation change
 * happens only when the pet switches between running and standing. LateUpdatePetAi plays animation
 * only while the mesh is visible.
 */
using UnityEngine;

/// <summary>
/// 宠物AI
/// </summary>
public class PetAI : MonoBehaviour
{
	NavMeshAgent m_Agent;
	PlayerAnimation m_Animation;
	public Transform m_Master;
	public PlayerController m_MasterController;
	//0 无状态 1 跑向目标
	int m_State;
	SkinnedMeshRenderer m_Render;
	// Use this for initialization
	void Start()
	{
		m_Agent = GetComponent<NavMeshAgent>();
		m_Animation = GetComponent<PlayerAnimation>();
		NetworkController.AddPetAi( this );
	}
	void OnEnable()
	{
		NetworkController.AddPetAi( this );
	}
	void OnDestroy()
	{
		NetworkController.RemovePetAi( this );
	}
	void OnDisable()
	{
		NetworkController.RemovePetAi( this );
	}
	/// <summary>
	/// 获取模型渲染器
	/// </summary>
	/// <value>The mesh render.</value>
	SkinnedMeshRenderer meshRender
	{
		get
		{
			if ( null == m_Render )
			{
				// The search runs only while nothing is cached, so once a renderer is found it is
				// reused.
				m_Render = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
			}
			return m_Render;
		}
	}
	public void LateUpdatePetAi()
	{
		if ( null != meshRender && null != m_Animation && null != m_Animation.m_animation )
		{
			bool bIsVisible = meshRender.isVisible;
			if ( bIsVisible )
			{
				if ( false == m_Animation.m_animation.enabled )
				{
					m_Animation.m_animation.enabled = true;
				}
			}
			else
			{
				if ( m_Animation.m_animation.enabled )
				{
					m_Animation.m_animation.enabled = false;
				}
			}
		}
	}

	public void FixedUpdatePetAi()
	{
		// A disabled agent is re-enabled here, and this step does no movement, so following
		// resumes on the next call.
		if( false == m_Agent.enabled )
		{
			m_Agent.enabled = true;
			return;
		}
		if ( null != this.m_Master )
		{
			float dis = Vector3.Distance(transform.position, this.m_Master.position);
			// For example, 3 units away leads to RunTo, and 1.5 units leads to StandBy.
			if( dis > 2f )
			{
				RunTo();
			}
			else
			{
				StandBy();
			}
		}
	}
	void RunTo()
	{
		if( m_State != 1 )
		{
			m_State = 1;
			m_Agent.Resume();
			m_Animation.SetAniState( 3, false, false, 1f );
		}
		//主角跳的时候先不选路 防止预测出主角位置不合理
		if ( null != m_MasterController && m_MasterController.m_Jump )
		{
			return;
		}
		if ( null != m_Master && m_Agent.enabled && m_Agent.gameObject.activeInHierarchy)
		{
			m_Agent.SetDestination( m_Master.position );
		}
	}

	void StandBy()
	{
		if( m_State != 0 )
		{
			m_State = 0;
			// The integer Range excludes 100, giving 1 to 99, so 51 to 99 (49 of 99 values) picks
			// state 1.
			int aniState = Random.Range( 1, 100 ) > 50 ? 1 : 0;
			m_Animation.SetAniState( aniState, false, false, 1f );
		}
		m_Agent.Stop();
	}

	/// <summary>
	/// 移动到目标点
	/// </summary>
	/// <param name="pos">Position.</param>
	public void TransferTo( Vector3 pos )
	{
		if( null != m_Agent )
		{
			// Disabling the agent around the teleport keeps it from overriding the new transform
			// position.
			m_Agent.enabled = false;
			this.transform.position = pos;
			m_Agent.enabled = true;
		}
	}
}
