using System;
using UnityEngine;

[Serializable]
public class RemoveAds : MonoBehaviour
{
    private Ray ray;

    private RaycastHit rayCastHit;

    public string objectNameA;

    public string googleBillingKey;

    public virtual void Update()
    {
        // By default Unity also reports a first touch as mouse button 0.
        if (Input.GetMouseButtonDown(0))
        {
            ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
            // The purchase starts only when the nearest hit object is named objectNameA.
            if (Physics.Raycast(ray, out rayCastHit) && rayCastHit.transform.name == objectNameA)
                MakePurchaseFromGooglePlay();
        }
    }

    public virtual void MakePurchaseFromGooglePlay()
    {
        // Asks Google Play billing to buy ad removal, and keeps a paid purchase so that it lasts.
        if (GooglePlayBilling.Purchase(googleBillingKey, "remove_ads")) PlayerPrefs.SetInt("RemoveAds", 1);
    }

    public virtual void Main()
    {
    }

    //Constructor
    public RemoveAds() : base()
    {
    }
}
