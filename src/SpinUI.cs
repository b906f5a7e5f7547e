/// <summary>
/// Runs the spinner pop-up. OpenWindow stores the callback, resets the pointer and shows the spin
/// button. A spin picks a number, animates the pointer to that result's marker, waits two seconds,
/// then closes and hands the number to the callback.
/// </summary>
public class SpinUI : UnityEngine.MonoBehaviour
{
    private int testingNum = 2;
    private int spin_result;
    public UnityEngine.UI.Button spin_button;
    private bool spinned;
    private UnityEngine.Events.UnityAction<int> after_spin_action;
    public UnityEngine.GameObject[] results;
    public SpinIndex index;
    private void Start()
    {
        CloseWindow();
    }
    private void Update()
    {

    }

    public void SpinTheWheele()
    {
        if (spinned)
        {
            return;
        }
        Game.Manager.audioManager.SpinnerSFX();
        // The integer overload excludes the upper bound, giving 1 to 6, so results needs six
        // markers, indexed 0 to 5.
        spin_result = UnityEngine.Random.Range(1, 7);
        spinned = true;
        this.spin_button.gameObject.SetActive(false);
        index.SpinnerIndexSpin(results[spin_result-1].GetComponent<UnityEngine.RectTransform>().eulerAngles, SpinAnimFinished);

    }

    void SpinAnimFinished()
    {
        base.Invoke("CloseWindow", 2);
    }
    public void CloseWindow()
    {
        // Nothing happens until a spin has started; the flag is cleared here for the next opening.
        if (!spinned)
        {
            return;
        }
        this.spinned = false;
        base.gameObject.SetActive(false);
        if (this.after_spin_action != null)
        {
            this.after_spin_action(this.spin_result);
        }
    }

    public void OpenWindow(UnityEngine.Events.UnityAction<int> afterSpin)
    {
        this.after_spin_action = null;
        index.InitSpinIndex();
        this.spin_button.gameObject.SetActive(true);
        this.after_spin_action += afterSpin;
        base.gameObject.SetActive(true);
    }
}
