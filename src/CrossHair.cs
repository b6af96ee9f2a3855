/*
 * Moves this object to follow one dragged finger. Each frame every touch is cast as a ray into the
 * scene. When the ray hits a collider, the game is not over, exactly one touch exists and that
 * touch is moving, the object jumps to the hit's x and y and keeps its z.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class CrossHair : MonoBehaviour
{
    public int yPositionOffSetForFinger;

    public float smoothTime;

    public Camera mainCamera;

    public Ray ray;

    public RaycastHit rayCastHit;

    public RaycastHit[] hits;

    private Transform myTransform;

    private float moveTargetToPointX;

    private float moveTargetToPointY;

    private float xVelocity;

    private float yVelocity;

    private Vector3 screenPos;

    public virtual void Awake()
    {
        myTransform = transform;
    }

    public virtual void Update()
    {
        screenPos = mainCamera.WorldToScreenPoint(myTransform.position);
        for (var i = 0; i < Input.touchCount; i++)
        {
            // The ray comes from Camera.main, not from the mainCamera field.
            ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
            if (Physics.Raycast(ray, out rayCastHit) && !GameManager.gameOver)
                if (Input.GetTouch(i).phase == TouchPhase.Moved && Input.touchCount == 1)
                {
                    Vector3 position = myTransform.position;
                    position.x = rayCastHit.point.x;
                    // For example, a hit at y 3 with an offset of 10 places the object at y 13.
                    position.y = rayCastHit.point.y + yPositionOffSetForFinger;
                    myTransform.position = position;
                }
        }
    }

    public virtual void Main()
    {
    }

    //Constructor
    public CrossHair() : base()
    {
    }
}
