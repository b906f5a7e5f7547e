/// <summary>
/// Shows a confirm-or-cancel pop-up with a text and blurs the view while it is up. Each button
/// turns the blur off, runs its stored action if there is one, and hides the pop-up. Hiding or
/// destroying the pop-up removes the buttons' runtime listeners, so each ShowWarning adds them
/// afresh.
/// </summary>
public class WarningMessage : UnityEngine.MonoBehaviour
{
    public UnityEngine.UI.Button confirm_button;
    public UnityEngine.UI.Button cancel_button;
    public TMPro.TextMeshProUGUI warning_description;
    private UnityEngine.Events.UnityAction confirm_action;
    private UnityEngine.Events.UnityAction cancel_action;
    public DepthOfFieldFX depthFx;

    public void ShowWarning(string warningText, UnityEngine.Events.UnityAction confirmAction, UnityEngine.Events.UnityAction cancelAction)
    {
        this.confirm_button.onClick.AddListener(this.Confirmed);
        this.cancel_button.onClick.AddListener(this.Canceled);
        this.warning_description.text = warningText;
        this.confirm_action = confirmAction;
        this.cancel_action = cancelAction;
        this.depthFx.EnableDepth(true);
        base.gameObject.SetActive(true);
    }

    private void Confirmed()
    {
        this.depthFx.EnableDepth(false);
        if (this.confirm_action != null)
        {
            this.confirm_action();
        }
        this.CloseWarning();
    }

    private void Canceled()
    {
        // The blur goes off before the action, so an action that turns it back on, such as
        // reopening the pause menu, leaves it on.
        this.depthFx.EnableDepth(false);
        if (this.cancel_action != null)
        {
            this.cancel_action();
        }
        this.CloseWarning();
    }

    private void CloseWarning()
    {
        base.gameObject.SetActive(false);
    }

    private void RemoveListeners()
    {
        this.confirm_button.onClick.RemoveAllListeners();
        this.cancel_button.onClick.RemoveAllListeners();
    }

    private void OnDisable()
    {
        this.RemoveListeners();
    }

    private void OnDestroy()
    {
        this.RemoveListeners();
    }
}
