/*
 * Nested enums shared across the game, referenced as Enumerations.eCharacter, eLanguage, eTileType
 * and eDifficulty.
 */
using UnityEngine;


public class Enumerations : MonoBehaviour {

    public enum eCharacter
    {
        Kelly,
        Scott,
        Spooky,
        SilverHorse
    }

    public enum eLanguage
    {
        _en
        
    }

    public enum eTileType
    {
        eventTile,
        goldPointTile
    }

    public enum eDifficulty
    {
        easy,
        normal,
        hard
    }
}
