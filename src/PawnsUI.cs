/// <summary>
/// Builds the row of character cards for the characters in the current game, fans them toward a
/// target, and moves a token and a glow to the card of the current player. Start drops the cards of
/// absent characters and maps each remaining character to its card index, which the movement-point
/// and missed-turn updates look up. A turn change waits one second before telling the game state
/// that the UI has been updated.
/// </summary>
public class PawnsUI : UnityEngine.MonoBehaviour
{
    public System.Collections.Generic.List<PawnUiCard> player_icons;
    private System.Collections.Generic.Dictionary<Enumerations.eCharacter, int> character_dictionary;
    public UnityEngine.GameObject token;
    public UnityEngine.ParticleSystem changedPlayer;
    public float speed;
    private bool updating_ui;
    private int next_player_icon;
    [UnityEngine.Tooltip("This target is used to rotate the pawn ui cards in order to look like the player is holding the cards in his hand")]
    public UnityEngine.GameObject target;
    [UnityEngine.Tooltip("The space that each card needs in x axis")]
    public float cardSpace;
    [UnityEngine.Tooltip("The min height a card could have after it is rotated")]
    public float minHeight;
    private void Start()
    {
        this.token.SetActive(false);
        this.character_dictionary = new System.Collections.Generic.Dictionary<Enumerations.eCharacter, int>();
        System.Collections.Generic.List<Enumerations.eCharacter> characterList = Game.Manager.GetCharacterList();
        System.Collections.Generic.List<Enumerations.eCharacter> allCharacters = new System.Collections.Generic.List<Enumerations.eCharacter>();
        // This order must match the order of the cards in player_icons, since the removal below
        // uses the same index for both lists.
        allCharacters.Add(Enumerations.eCharacter.SilverHorse);
        allCharacters.Add(Enumerations.eCharacter.Spooky);
        allCharacters.Add(Enumerations.eCharacter.Scott);
        allCharacters.Add(Enumerations.eCharacter.Kelly);
        // Walking backwards keeps the indices still to be visited valid after RemoveAt.
        for (int i = allCharacters.Count - 1; i >= 0; i--)
        {
            bool inGame = false;
            for (int j = 0; j < characterList.Count; j++)
            {
                if (characterList[j] == allCharacters[i])
                {
                    inGame = true;
                }
            }
            if (!inGame)
            {
                allCharacters.RemoveAt(i);
                this.player_icons[i].gameObject.SetActive(false);
                this.player_icons.RemoveAt(i);
            }
        }
        for (int k = 0; k < allCharacters.Count; k++)
        {
            // Indices follow the trimmed list: with Spooky absent, SilverHorse maps to 0, Scott to
            // 1 and Kelly to 2.
            this.character_dictionary.Add(allCharacters[k], k);
        }
        this.ArrangeCardsInSpace();
        this.InitTokenPosition();
    }

    private void ArrangeCardsInSpace()
    {
        float totalWidth = this.cardSpace * this.player_icons.Count;
        // Centres the row on the local origin: with cardSpace 100 and three cards, the width is
        // 300 and the cards land at -100, 0 and 100.
        UnityEngine.Vector3 firstPosition = new UnityEngine.Vector3(-totalWidth / 2f + this.cardSpace / 2f, 0f, 0f);
        for (int i = 0; i < this.player_icons.Count; i++)
        {
            this.player_icons[i].transform.localPosition = firstPosition + new UnityEngine.Vector3(this.cardSpace * i, 0f, 0f);
            this.player_icons[i].FixRotationAndPosition(this.target);
            this.player_icons[i].StartGlowCard(false);
        }
    }

    private void InitTokenPosition()
    {
        // The token is parented to the card so it moves with the card's hover tweens.
        this.token.transform.parent = this.player_icons[0].transform;
        this.token.transform.localPosition = UnityEngine.Vector3.zero;
        this.token.transform.localEulerAngles = UnityEngine.Vector3.zero;
        this.player_icons[0].StartGlowCard(true);
        this.token.SetActive(true);
    }

    public void UpdateCurrentPlayerUI(int currentPlayer)
    {
        // An index past the last card is ignored, leaving the glow and the token where they are.
        if (currentPlayer >= this.player_icons.Count)
        {
            return;
        }
        this.player_icons[this.next_player_icon].StartGlowCard(false);
        this.next_player_icon = currentPlayer;
        this.player_icons[this.next_player_icon].StartGlowCard(true);
        this.token.transform.parent = this.player_icons[this.next_player_icon].transform;
        this.token.transform.localPosition = UnityEngine.Vector3.zero;
        this.token.transform.localEulerAngles = UnityEngine.Vector3.zero;
        this.changedPlayer.Play();
        base.Invoke("UpdateFinished", 1f);
    }

    private void UpdateFinished()
    {
        Game.Manager.game_state.PawnsUIUpdated();
    }

    public void UpdateMovementPoints(int movePoints, Enumerations.eCharacter character)
    {
        // The character must be one of those kept in Start; any other makes the dictionary indexer
        // throw.
        this.player_icons[this.character_dictionary[character]].UpdateMovePoint(movePoints);
    }

    public void UpdateMissedTurnEffect(bool missTurn, Enumerations.eCharacter character)
    {
        this.player_icons[this.character_dictionary[character]].UpdateMissTurnEffect(missTurn);
    }
}
