/*
 * Starts the admob plugin when the scene starts and shows a banner at the bottom centre with
 * offset 0. The notification, authentication and Awake methods have empty bodies.
 */
using System.Collections.Generic;
using UnityEngine;

public class startScript : MonoBehaviour
{
    static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
    }

    private void ProcessAuthentication(bool success)
    {
    }

    private void Awake()
    {
    }

    // Use this for initialization
    void Start ()
    {
        // Random.Range with int arguments excludes the upper bound, so rand is 0, 1 or 2.
        var rand = Random.Range(0, 3);
        if (rand == 0 || rand == 1)
        {
            // The plugin is initialized first, because showBannerRelative comes after initAdmob.
            admob.Admob.Instance().initAdmob("YOUR_BANNER_AD_UNIT_ID", "YOUR_INTERSTITIAL_AD_UNIT_ID");
            admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 0);
        }
        else
        {
            admob.Admob.Instance().initAdmob("YOUR_BANNER_AD_UNIT_ID", "YOUR_INTERSTITIAL_AD_UNIT_ID");
            admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 0);
        }
    }
}
