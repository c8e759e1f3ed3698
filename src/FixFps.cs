/*
 * Runs once in Awake to fix rendering settings: a 60 fps cap, no anti-aliasing, quality-specific
 * shadows and a screen that never sleeps.
 */
using UnityEngine;

public class FixFps : MonoBehaviour
{

    BoxCollider2D boxCollider;

    void Awake()
    {
        Application.targetFrameRate = 60;
        // Vsync must be off, or Unity ignores targetFrameRate.
        QualitySettings.vSyncCount = 0;

        QualitySettings.antiAliasing = 0;

        // Only quality levels 0 and 5 change shadows; other levels keep their configured values.
        if (QualitySettings.GetQualityLevel() == 0)
        {
            QualitySettings.shadowCascades = 0;
            QualitySettings.shadowDistance = 15;
        }
        if (QualitySettings.GetQualityLevel() == 5)
        {
            QualitySettings.shadowCascades = 2;
            QualitySettings.shadowDistance = 70;
        }

		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;


    }

    // Use this for initialization
    void Start()
    {

    }
     

    // Update is called once per frame
    void Update()
    {

    }


}
