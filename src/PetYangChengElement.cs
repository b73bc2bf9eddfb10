using UnityEngine;
using LZ4ps;
using Princess;

/// <summary>
/// Empty placeholder component.
/// </summary>
public class PetYangChengElement : MonoBehaviour
{


	void Start()
	{
        
	}

    
	void Update()
	{
	}
}
