/*
 * Drives one character card in the hand-like row: a greyed-out missed-turn shader effect, a signed
 * movement-point badge with loss or gain particles, and a hover that brings the card to the front,
 * straightens it, lifts it and enlarges it. FixRotationAndPosition must run first to set the rest
 * pose and the hover spot that the pointer handlers tween between. Start records the sibling index
 * that OnPointerExit restores.
 */
using DG.Tweening;

public class PawnUiCard : UnityEngine.MonoBehaviour, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler
{
    private UnityEngine.Vector3 biggerCardScale = new UnityEngine.Vector3(1.4f, 1.4f, 1f);
    private bool hoverable = true;
    [UnityEngine.Tooltip("The image of the character card")]
    public UnityEngine.UI.Image my_image;
    [UnityEngine.Tooltip("The image of movement points' background")]
    public UnityEngine.UI.Image movePoints_image;
    [UnityEngine.Tooltip("The text of movement points")]
    public TMPro.TextMeshProUGUI point_text;
    [UnityEngine.Tooltip("The sprites of movement points' background")]
    public UnityEngine.Sprite negativeBack;
    [UnityEngine.Tooltip("The sprites of movement points' background")]
    public UnityEngine.Sprite positiveBack;
    [UnityEngine.Tooltip("The particles of lose and gain movement points")]
    public UnityEngine.ParticleSystem lossParticle;
    [UnityEngine.Tooltip("The particles of lose and gain movement points")]
    public UnityEngine.ParticleSystem gainParticle;
    [UnityEngine.Tooltip("The image of glow")]
    public UnityEngine.UI.Image glow_image;
    private int points;
    private UnityEngine.Vector3 fixed_rotation;
    private UnityEngine.Vector3 fixed_position;
    private UnityEngine.Vector3 onHover_position;
    private int siblingIndex;

    private void Start()
    {
        // The material is copied so that setting the effect on this card doesn't change every
        // image sharing the original; the badge shares the copy, so it greys out with the card.
        this.my_image.material = new UnityEngine.Material(this.my_image.material);
        this.movePoints_image.material = this.my_image.material;
        this.siblingIndex = base.transform.GetSiblingIndex();
    }

    public void UpdateMissTurnEffect(bool inactiveCharacter)
    {
        if (inactiveCharacter)
        {
            this.my_image.material.SetFloat("_EffectAmount", 1f);
        }
        else
        {
            this.my_image.material.SetFloat("_EffectAmount", 0f);
        }
    }

    public void UpdateMovePoint(int movePoints)
    {
        // The previous value decides the particle: 3 to 1 plays the loss burst, 1 to 3 plays the
        // gain burst, and no change plays neither; the first call compares with 0.
        if (this.points > movePoints)
        {
            this.lossParticle.Play();
        }
        else if (this.points < movePoints)
        {
            this.gainParticle.Play();
        }
        this.points = movePoints;
        if (movePoints >= 0)
        {
            this.movePoints_image.sprite = this.positiveBack;
            // Non-negative values get a plus sign, so 0 shows "+0" and 2 shows "+2"; negative
            // values already carry their minus.
            this.point_text.text = "+" + movePoints;
        }
        else
        {
            this.movePoints_image.sprite = this.negativeBack;
            this.point_text.text = movePoints.ToString();
        }
    }

    public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!this.hoverable)
        {
            return;
        }
        base.transform.SetAsLastSibling();
        base.transform.DORotate(UnityEngine.Vector3.zero, 0.5f, DG.Tweening.RotateMode.Fast);
        base.transform.DOLocalMove(this.onHover_position, 0.5f, false);
        base.transform.DOScale(this.biggerCardScale, 0.5f);
        // Hover is locked for 0.3 seconds, so re-entering within that time starts no new tweens.
        this.hoverable = false;
        base.Invoke("EnableHover", 0.3f);
    }
    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.transform.SetSiblingIndex(this.siblingIndex);
        base.transform.DOLocalRotate(this.fixed_rotation, 0.5f, DG.Tweening.RotateMode.Fast);
        base.transform.DOLocalMove(this.fixed_position, 0.5f, false);
        base.transform.DOScale(UnityEngine.Vector3.one, 0.5f);
    }

    public void FixRotationAndPosition(UnityEngine.GameObject target)
    {
        UnityEngine.Vector3 direction = target.transform.position - base.transform.position;
        // Points the card's bottom at the target: a target straight below gives atan2 -90 and an
        // angle of 0, while a target down and to the left at 45 degrees gives an angle of -45.
        float angle = 90f + UnityEngine.Mathf.Atan2(direction.y, direction.x) * UnityEngine.Mathf.Rad2Deg;
        base.transform.rotation = UnityEngine.Quaternion.AngleAxis(angle, UnityEngine.Vector3.forward);
        this.fixed_rotation = base.transform.eulerAngles;
        // The hover spot is taken before lowering, 50 units above the unlowered position.
        this.onHover_position = base.transform.localPosition + new UnityEngine.Vector3(0f, 50f, 0f);
        // Cards are lowered by twice their tilt in degrees, so the -45 card drops 90 units and
        // outer cards sit lower, forming an arc.
        base.transform.localPosition -= new UnityEngine.Vector3(0f, UnityEngine.Mathf.Abs(angle * 2f), 0f);
        this.fixed_position = base.transform.localPosition;
    }

    public void StartGlowCard(bool on)
    {
        this.glow_image.enabled = on;
    }

    private void EnableHover()
    {
        this.hoverable = true;
    }
}
