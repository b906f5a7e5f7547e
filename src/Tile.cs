/*
 * Board tile that can be highlighted as a move target and can carry an event, a gold point or
 * both. Awake finds the child sprites by name, leaves the tile unhighlighted and clears its types.
 * Highlight enables the collider so that OnPointerClick can report the tile's id to the board, and
 * UnHighlight disables it again. Adding a type shows its sprite. Removing a gold point hides it
 * and plays the gain effect, while removing an event fades the sprite out over half a second
 * before deactivating it.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Tile : MonoBehaviour, IPointerClickHandler {

    private Collider2D my_collider;
    private GameObject highlightGO;
    private SpriteRenderer goldPoint_sprite;
    private SpriteRenderer event_sprite;
    private GameObject glowEvent;

    /// <summary>
    /// Holds each tile type at most once, because AddTileType returns early when a type is already
    /// present.
    /// </summary>
    private List<Enumerations.eTileType> tile_types;

    /// <summary>
    /// Set by SetIdOfTile; the board uses it to identify the clicked tile.
    /// </summary>
    private int id;

    [HideInInspector]
    public bool is_lastTile;

    private void Awake() {


        my_collider = GetComponent<Collider2D>();
        highlightGO = transform.FindChild("TileSprite").gameObject;
        goldPoint_sprite = transform.FindChild("GoldPoint").GetComponent<SpriteRenderer>();
        event_sprite = transform.FindChild("EventSprite").GetComponent<SpriteRenderer>();
        glowEvent = event_sprite.transform.FindChild("Glow").gameObject;
        glowEvent.SetActive(false);

        // These calls must come after the lookups above, since they use the collider and the
        // sprites.
        this.UnHighlight();
        this.ResetTileType();
    }

    public void Highlight() {

        // The collider gates clicks: while it is disabled, pointer raycasts do not hit the tile,
        // so only highlighted tiles can be chosen.
        my_collider.enabled = true;
        highlightGO.gameObject.SetActive(true);
    }

    public void UnHighlight() {
        my_collider.enabled = false;
        highlightGO.gameObject.SetActive(false);
    }

    public void AddTileType(Enumerations.eTileType type) {

        if (tile_types.Contains(type)) {
            return;
        }

        tile_types.Add(type);

        switch (type) {

            case Enumerations.eTileType.eventTile:
            // Alpha is set back to 1 because RemoveEventOnTile fades it to 0, which would
            // otherwise leave a re-added event invisible.
            event_sprite.gameObject.SetActive(true);
            Color shownColor = event_sprite.color;
            shownColor.a = 1;
            event_sprite.color = shownColor;
            break;

            case Enumerations.eTileType.goldPointTile:
            goldPoint_sprite.gameObject.SetActive(true);
            break;

        }

    }

    public void SetIdOfTile(int tileId) {

        id = tileId;

    }

    private void ResetTileType() {
        tile_types = new List<Enumerations.eTileType>();

        DisableEventSprite();
        DisableGoldPointSprite();
    }

    private void ChooseThisTileToMove() {

        Game.Manager.board.ATileWasClicked(id);

    }

    #region GoldPoint
    public bool GoldPointOnTile() {

        for (int i = 0; i < tile_types.Count; i++) {
            if (tile_types[i] == Enumerations.eTileType.goldPointTile)
                return true;
        }
        return false;
    }

    public void RemoveGoldPoint() {

        for (int i = 0; i < tile_types.Count; i++) {
            if (tile_types[i] == Enumerations.eTileType.goldPointTile) {
                tile_types.RemoveAt(i);
                DisableGoldPointSprite();
                // The effect starts at the gold sprite's position; deactivating the sprite does
                // not move its transform.
                Game.Manager.ui_manager.goldPointFx.GotGoldPointFx(goldPoint_sprite.transform.position);
            }
        }

    }
    #endregion

    #region Event
    public bool EventOnTile() {

        for (int i = 0; i < tile_types.Count; i++) {
            if (tile_types[i] == Enumerations.eTileType.eventTile)
                return true;
        }
        return false;
    }

    public void GlowEventTile() {
        for (int i = 0; i < tile_types.Count; i++) {
            if (tile_types[i] == Enumerations.eTileType.eventTile) {
                // The glow is lit only when an event type is present on the tile.
                glowEvent.SetActive(true);
            }
        }
    }

    public void RemoveEventOnTile() {

        for (int i = 0; i < tile_types.Count; i++) {
            if (tile_types[i] == Enumerations.eTileType.eventTile) {
                tile_types.RemoveAt(i);
                Color newColor = event_sprite.color;
                newColor.a = 0;
                // The type is removed at once, so EventOnTile already returns false during the
                // fade; DisableEventSprite runs when the tween completes.
                event_sprite.DOColor(newColor, 0.5f).OnComplete(DisableEventSprite);
            }
        }
    }

    private void DisableEventSprite() {
        event_sprite.gameObject.SetActive(false);
    }
    #endregion

    private void DisableGoldPointSprite() {
        goldPoint_sprite.gameObject.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData) {

        ChooseThisTileToMove();

    }
}
