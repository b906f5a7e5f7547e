/*
 * Builds the board from child tile objects, gives random tiles a gold point type or an event type,
 * and answers position and path queries for pawns. When "Board_opened" fires it registers itself
 * as Game.Manager.board, builds the layout and then fires "Board_Build" so the pawn setup can
 * start. Tile ids are array indices, and the last index is marked as the end tile. Lookups past
 * the end are clamped to that last tile.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoardTiles : MonoBehaviour {

    [Tooltip("Number of tiles on the board")]
    public int tiles_number;
    private Tile[] tiles;
    
    /// <summary>
    /// Per-character local positions read from the children under "Offsets"; GetOffsetOfCharacter
    /// returns them.
    /// </summary>
    private Dictionary<Enumerations.eCharacter, Vector3> offset_by_character;

    /// <summary>
    /// There are five gold point tiles and two of them are also events, so BuildBoard places five
    /// event-only tiles for seven event tiles in total.
    /// </summary>
    private int event_tiles_num = 7;
    private int goldPoint_tiles_num = 5;
    private int bothTypes_tiles_num = 2;

    private void Awake()
    {
        // Children named "tile (1)" to "tile (n)" fill indices 0 to n-1, so every one of those
        // names must exist under this transform.
        tiles = new Tile[tiles_number];
        for (int i = 0; i < tiles_number; i++)
        {
            tiles[i] = this.transform.FindChild("tile ("+(i+1).ToString()+")").GetComponent<Tile>();
        }
        offset_by_character = new Dictionary<Enumerations.eCharacter, Vector3>();
        offset_by_character.Add(Enumerations.eCharacter.Kelly, this.transform.FindChild("Offsets/Kelly").localPosition);
        offset_by_character.Add(Enumerations.eCharacter.Scott, this.transform.FindChild("Offsets/Scott").localPosition);
        offset_by_character.Add(Enumerations.eCharacter.SilverHorse, this.transform.FindChild("Offsets/SilverHorse").localPosition);
        offset_by_character.Add(Enumerations.eCharacter.Spooky, this.transform.FindChild("Offsets/Spooky").localPosition);
    }

    public void StartToBuildTheBoard()
    {
        Game.Manager.board = this;
        BuildBoard();
        //Notify the pawn manager that board is ready
        EventManager.TriggerEvent("Board_Build");
    }

    public Vector3[] GetPath(int firstTileId, int lastTileId)
    {
        // A destination past the end is clamped to the last tile.
        if (lastTileId > tiles.Length - 1)
        {
            lastTileId = tiles.Length - 1;
        }
        if (firstTileId == lastTileId)
        {
            Debug.Log("first tile and last tile are the same, there is no path to return");
            return null;
        }        
        // The starting tile is left out: going from 2 to 5, the path holds the positions of tiles
        // 3, 4 and 5, and going from 5 to 2 it holds tiles 4, 3 and 2.
        Vector3[] path = new Vector3[Mathf.Abs(firstTileId - lastTileId)];
        int direction = 1;
        if (firstTileId > lastTileId)
        {
            direction = -1;
        }
        int currentTileId = firstTileId;
        for (int i = 0; i < path.Length; i++)
        {
            currentTileId += direction;
            if (currentTileId >= tiles.Length)
            {
                break;
            }                
            path[i] = tiles[currentTileId].transform.position;
        }
        return path;
    }

    public Vector3 GetOffsetOfCharacter(Enumerations.eCharacter characterType)
    {
        // TryGetValue leaves the default Vector3, which is zero, for a character that has no
        // offset entry.
        Vector3 offset = new Vector3();
         offset_by_character.TryGetValue(characterType, out offset);
         return offset;
    }
    
    public void HighlightTiles(int tileId, int numOfTiles)
    {
        // Highlights the tiles after tileId, not tileId itself. From tile 3 with 2 steps, tiles 4
        // and 5 light up, and steps past the end are dropped.
        int nextTile = tileId;
        for (int i = 0; i < numOfTiles; i++)
        {
            nextTile += 1;
            if(tiles.Length > nextTile)
                tiles[nextTile].Highlight();
            else
                break;
        }
    }

    public void UnhighlightTiles()
    {
        for (int i = 0; i < tiles.Length; i++)
        {
            tiles[i].UnHighlight();
        }
    }

    private void BuildBoard()
    {
        tiles[tiles.Length - 1].is_lastTile = true;
        for (int i = 0; i < tiles.Length; i++)
        {
            tiles[i].SetIdOfTile(i);
        }
        // Candidate spots are ids 1 to n-3, so the first tile and the last two tiles never get a
        // type. With 20 tiles, for example, the spots are 1 to 17.
        int[] spots = new int[tiles.Length - 3];
        //Generate an array with all possible numbers for the spots on the board
        for (int i = 0; i < tiles.Length - 3; i++)
        {
            spots[i] = i + 1;
        }
        //Shuffle generated array
        ShuffleArray(ref spots);

        //Put gold point tiles in spots where the lowest number is and the highest number is
        int highestGoldpoint = spots[0];
        int lowestGoldpoint = spots[0];
        // The first five shuffled spots become gold point tiles, and the lowest and highest of
        // them also become event tiles.
        for (int i = 0; i < goldPoint_tiles_num; i++)
        {
            if (highestGoldpoint < spots[i])
            {
                highestGoldpoint = spots[i];
            }
            if (lowestGoldpoint > spots[i])
            {
                lowestGoldpoint = spots[i];
            }
            tiles[spots[i]].AddTileType(Enumerations.eTileType.goldPointTile);
        }
        //Modify low spot to be tile with both type of event (goldpoint and action event)
        tiles[lowestGoldpoint].AddTileType(Enumerations.eTileType.eventTile);
        //Modify high spot to be tile with both type of event (goldpoint and action event)
        tiles[highestGoldpoint].AddTileType(Enumerations.eTileType.eventTile);

        // Fill other spots with action event tiles
        for (int i = goldPoint_tiles_num; i < goldPoint_tiles_num + event_tiles_num - bothTypes_tiles_num; i++)
        {
            // Entries 5 to 9 of the shuffled array (5 + 7 - 2 = 10, exclusive) become event-only
            // tiles. The array therefore needs at least ten entries, which means at least 13
            // tiles.
            tiles[spots[i]].AddTileType(Enumerations.eTileType.eventTile);
        }
    }

    private void ShuffleArray(ref int[] targetArray)
    {
        for (int t = 0; t < targetArray.Length; t++)
        {
            int tmp = targetArray[t];
            // This is a Fisher–Yates pass. Unity's integer Random.Range excludes the upper bound,
            // so r lies in t..Length-1 and every order is equally likely.
            int r = Random.Range(t, targetArray.Length);
            targetArray[t] = targetArray[r];
            targetArray[r] = tmp;
        }
    }

    public void ATileWasClicked(int tile_id)
    {
        // Moves the current player to the clicked tile first, then clears every highlight.
        Game.Manager.pawn_manager.MoveCurrentPlayer(tile_id);
        for (int i = 0; i < tiles.Length; i++)
        {
            tiles[i].UnHighlight();
        }
    }

    public void RemoveAllGoldPointsFromTiles()
    {
        for (int i = 0; i < tiles.Length; i++)
        {
            tiles[i].RemoveGoldPoint();
        }
    }
    public void RemoveAllEventsFromTiles()
    {
        for (int i = 0; i < tiles.Length; i++)
        {
            tiles[i].RemoveEventOnTile();
        }
    }

    public void AllEventsOnTilesGlow()
    {
        for (int i = 0; i < tiles.Length; i++)
        {
            tiles[i].GlowEventTile();
        }
    }

    public Tile GetTileWithId(int tile_id)
    {
        // Any id at or beyond the tile count returns the last tile.
        if(tiles.Length > tile_id)
            return tiles[tile_id];
        return tiles[tiles.Length - 1];
    }

    private void OnEnable()
    {
        EventManager.StartListening("Board_opened", StartToBuildTheBoard);
    }
    private void OnDisable()
    {
        EventManager.StopListening("Board_opened", StartToBuildTheBoard);
    }
}
