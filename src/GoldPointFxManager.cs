/*
 * Plays the gold-point effects. Start registers this manager on the UI manager and loads the gain
 * and loss particle prefabs from Resources. A gain spawns a particle that flies to target over
 * half a second and then highlights the number. Losing everything spawns the loss particle at
 * target and highlights the number at once.
 */
using UnityEngine;
using DG.Tweening;

public class GoldPointFxManager : MonoBehaviour {

    private GameObject lostAllGoldPointsParticle;
    private GameObject goldPointParticle;

    [Tooltip("A particle that highlights the number of gold points instantly")]
    public GameObject goldPointNumberHighlight;

    [Tooltip("This GO is used to know where the gold points that the player aquires will go")]
    public GameObject target;
	
	void Start () {

        // Tiles reach this instance through the UI manager, so this must be set before any gold
        // point is collected.
        Game.Manager.ui_manager.goldPointFx = this;

        lostAllGoldPointsParticle = Resources.Load<GameObject>("Particles/BananaLoss");
        goldPointParticle = Resources.Load<GameObject>("Particles/BananaGain");
	}

    public void GotGoldPointFx(Vector3 fromPosition) {

        MoveThenDie goldPoint = Instantiate(goldPointParticle, fromPosition, Quaternion.identity).GetComponent<MoveThenDie>();
        goldPoint.MoveTo(target.transform.position, 0.5f, HighlightGoldPointNumber);

    }

    public void HighlightGoldPointNumber() {

        goldPointNumberHighlight.SetActive(true);
    }

    public void LostAllGoldPoints() {
        Instantiate(lostAllGoldPointsParticle, target.transform.position, Quaternion.identity);

        this.HighlightGoldPointNumber();
    }

}
