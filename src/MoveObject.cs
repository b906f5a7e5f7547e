using UnityEngine;

using DG.Tweening;

/// Attach this to an object that needs to move throughout the game.
public class MoveObject : MonoBehaviour 
	{      
	public GameObject pointA, pointB;
    public float duration, repeatRate;

    void StartMovement ()
	{
		transform.position = pointA.transform.position;
        transform.DOMove (pointB.transform.position, duration);
	}



    // Use this for initialization
    void Start () 
		{
			transform.position = pointA.transform.position;
            InvokeRepeating ("StartMovement",repeatRate,repeatRate);
	    }
	
	
	
	void OnEnable()
	{
		EventManager.StartListening ("Game_Ended",StopRepeat);
	}
	
	void StopRepeat()
	{
		if (IsInvoking ()) 
			{
			CancelInvoke ();
			}
	}
	
	void OnDisable()
	{
		EventManager.StopListening ("Game_Ended",StopRepeat);
	}
	
	}
