/*
 * Plays the board opening animation one second after start: the cover turns edge-on, then the
 * board turns flat, then "Board_opened" fires and this object destroys itself.
 */
using UnityEngine;
using DG.Tweening;

public class BoardUnFolding : MonoBehaviour {

    public Transform coverImage;
    public Transform boardImage;
    private float unfoldTime_half = 0.5f;

    void Start()
    {
        Invoke("UnfoldBoard", 1.0f);
    }

    public void UnfoldBoard()
    {
        coverImage.DORotate(new Vector3(0, 90, 0), unfoldTime_half).SetEase(Ease.Linear).OnComplete(ShowBoardOtherHalf);
    }
    private void ShowBoardOtherHalf()
    {
        boardImage.DORotate(new Vector3(0, 0, 0), unfoldTime_half).SetEase(Ease.Linear).OnComplete(TriggerFinishedEvent);
    }
    private void TriggerFinishedEvent()
    {
        EventManager.TriggerEvent("Board_opened");
        Destroy(this.gameObject);
    }
}
