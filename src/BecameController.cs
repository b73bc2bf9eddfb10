/*
 * Enables this component while any camera sees its renderer, and disables it otherwise.
 */
using UnityEngine;

public class BecameController: MonoBehaviour 
{
	
    #region MONO BEHAVIOUR

    void OnBecameVisible()  
    {
        enabled = true;
    }  
    
    void OnBecameInvisible()  
    {
        enabled = false;
    }
    
    #endregion
}
