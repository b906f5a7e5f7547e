/*
 * Spins a pointer through five full turns at 1000 degrees per second, then resets it to zero and
 * turns it on to a target angle before calling back.
 */
using DG.Tweening;

public class SpinIndex : UnityEngine.MonoBehaviour
{
    private UnityEngine.Events.UnityAction onCompleteSpin;
    private UnityEngine.Vector3 targetPos;
    public void InitSpinIndex()
    {
        this.transform.eulerAngles = UnityEngine.Vector3.zero;
    }
    public void SpinnerIndexSpin(UnityEngine.Vector3 targetPosition, UnityEngine.Events.UnityAction on_CompleteSpin)
    {
        this.onCompleteSpin = on_CompleteSpin;
        targetPos = targetPosition;
        base.transform.DORotate(-new UnityEngine.Vector3(0,0,359), 1000, DG.Tweening.RotateMode.WorldAxisAdd).SetSpeedBased().SetRelative().SetLoops(5).SetEase(DG.Tweening.Ease.Linear).OnComplete(CompletedLoops);
    }
    void CompletedLoops()
    {
        InitSpinIndex();
        // For a target of z 60 with zero x and y, the difference is 299, so the pointer turns by
        // -299 from zero.
        UnityEngine.Vector3 dif = new UnityEngine.Vector3(0, 0, 359)-targetPos;
        base.transform.DORotate(-dif, 1000, DG.Tweening.RotateMode.WorldAxisAdd).SetSpeedBased().SetEase(DG.Tweening.Ease.Linear).OnComplete(CompletedSpin);
    }
    void CompletedSpin()
    {
        if(onCompleteSpin == null)
        {
            return;
        }
        onCompleteSpin();
    }
}
