/// <summary>
/// Shows a one-button pop-up with a text, the current character's portrait and an action to run
/// when the button is pressed. ShowMessage and ShowSpookyFailedMessage differ only in asking the
/// portrait for its bad variant. Both store the action, which Confirmed runs before hiding the
/// object. Disabling or destroying the pop-up strips the button's runtime listeners.
/// </summary>
public class MessagePopUp : UnityEngine.MonoBehaviour
{
    public UnityEngine.UI.Button confirm_button;
    public TMPro.TextMeshProUGUI description;
    public SmallCharacterPortrait portrait;
    private UnityEngine.Events.UnityAction confirm_action;

    public void ShowMessage(string warningText, UnityEngine.Events.UnityAction confirmAction)
    {
        // Removing first keeps Confirmed registered only once if the pop-up is shown again while
        // it is still active, before OnDisable has cleared it.
        this.confirm_button.onClick.RemoveListener(this.Confirmed);
        this.confirm_button.onClick.AddListener(this.Confirmed);
        this.portrait.SetCharacter(Game.Manager.pawn_manager.GetCurrentCharacter().characterName, false);
        this.description.text = warningText;
        this.confirm_action = confirmAction;
        base.gameObject.SetActive(true);
    }
    public void ShowSpookyFailedMessage(string warningText, UnityEngine.Events.UnityAction confirmAction)
    {
        this.confirm_button.onClick.RemoveListener(this.Confirmed);
        this.confirm_button.onClick.AddListener(this.Confirmed);
        this.portrait.SetCharacter(Game.Manager.pawn_manager.GetCurrentCharacter().characterName, true);
        this.description.text = warningText;
        this.confirm_action = confirmAction;
        base.gameObject.SetActive(true);
    }
    private void Confirmed()
    {
        if (this.confirm_action != null)
        {
            this.confirm_action();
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
