/*
 * Holds a reference to the local player's Health component and offers handlers that quit the
 * application or load one of two configured scenes through the bundle controller. It also
 * remembers the last enemy info string it received.
 */
using UnityEngine;

public class MainUI : MonoBehaviour
{

    public Health healthController;

    public string sNextScene1;
    public string sNextScene2;

    float fhealth = 0;

    int nnums = 0;

    string preEnemyInfo = string.Empty;
    void Start()
    {
        
    }
    
    /// <summary>
    /// Reads the Health component from the given player object; pl must not be null, and each call
    /// replaces the stored reference.
    /// </summary>
    public void SetLocalPlayer(GameObject pl)
    {

        healthController = pl.GetComponent<Health>();

    }


    void ClickSys()
    {
        Application.Quit();

    }

    void ClickHelp( )
    {
        if (sNextScene1 != null)
        {
            // Runs a garbage collection pass before the bundle controller starts loading the
            // scene.
            System.GC.Collect();
			BundlesController.m_Instance.LoadLevel( sNextScene1 );
        }
    }

    void ClickHelp2()
    {
        if (sNextScene2 != null)
        {
            System.GC.Collect();
			BundlesController.m_Instance.LoadLevel( sNextScene2 );
        }
    }

    void ShowHeroSkill()
    {
    }

    public void SetEnemyInfo(string inf)
    {
        // Stores the string only when it differs from the one already held.
        if (inf != preEnemyInfo)
        {
            preEnemyInfo = inf;
        }
    }

	
}
