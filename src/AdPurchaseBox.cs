/*
 * Holds a ray and a raycast hit, but Start, Update and Main are empty, so it adds no behaviour.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class AdPurchaseBox : MonoBehaviour
{
    private Ray ray;

    private RaycastHit rayCastHit;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }

    //Constructor
    public AdPurchaseBox() : base()
    {
    }
}
