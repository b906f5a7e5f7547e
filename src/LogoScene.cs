/*
 * Fades the logo in from fully transparent, then loads the scene at build index 1 once the time
 * limit passes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
public class LogoScene : MonoBehaviour
{
	public float duration, fadeInDuration;
	public Image logo;

	void Start()
	{
		StartCoroutine("LogoSeq");
	}

	IEnumerator LogoSeq()
	{
		// set the transparency to 0 then change it to 1 gradually
		logo.CrossFadeAlpha(0, 0, true);
		logo.CrossFadeAlpha (1, fadeInDuration, true);

		// Time.time counts from application start, so duration is an absolute time, not one
		// measured from this coroutine.
		while (Time.time < duration)
		{
			yield return null;
		}
		
		SceneManager.LoadScene(1);
	}
}
