/*
 * Pairs an object type tag with a loose list of parameters.
 */
using UnityEngine;
using System.Collections.Generic;


public class ObjectParam
{
	public enum OBJECT_TYPE
	{
		// Common
		EXP=0,
		EXP_EFFECT
	};
	
	public OBJECT_TYPE m_type;
	public List<object> m_Params = new List<object>();	
}
