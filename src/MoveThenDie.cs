using System;
using UnityEngine;
using DG.Tweening;

/* This object is generated to perform a specific job, to move to its best and then to be destroy
 * to help keep track of and prevent memory leaks within the object pools
 */
public class MoveThenDie : MonoBehaviour 
{
	Action callBeforeDie;
	
	public void MoveTo(Vector3 toPosition, float duration,Action before_die_callback)
	{
		callBeforeDie = before_die_callback;
		transform.DOMove(toPosition, duration)
			.OnComplete(FinishedMoving);
	}
	
	void FinishedMoving()
	{
		//Does specific die code if any before being destroyed
		if (callBeforeDie != null)
		{
			callBeforeDie();
		}
		
		//Destroy this object
		Destroy(gameObject);
	}
}
