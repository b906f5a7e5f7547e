using DG.Tweening;
using UnityEngine;

public class Pawn : MonoBehaviour 
	{
	[HideInInspector]
	public CharacterBehaviour character_behaviour;
	
	Vector3[] path;
	int tile_in_path;
	Vector3 offset;
	
	bool moving;
	
	int tile_id =-1;

	SpriteRenderer sprite_renderer;
	
	Renderer highlight_pawn_renderer;
	
	[Tooltip("The speed of the pawn's movement from tile to tile")]
	[SerializeField]
	float speed = 1.5f;


	void Awake()
	{
		character_behaviour = GetComponent<CharacterBehaviour>();
		
		offset = Game.Manager.board.GetOffsetOfCharacter(character_behaviour.characterName);
		
		sprite_renderer = transform.FindChild("Sprite").GetComponent<SpriteRenderer>();
		
		highlight_pawn_renderer = transform.FindChild("PawnHighlight").GetComponent<Renderer>();
	}
	
	// Use this for initialization
	void Start ()
		{
			sprite_renderer.sortingOrder = -(int)(transform.position.y *100) ;
			highlight_pawn_renderer.sortingOrder = sprite_renderer.sortingOrder +1;
			highlight_pawn_renderer.sortingLayerName = sprite_renderer.sortingLayerName;
		}


	//Called by the DOTween callback, will trigger when ever the pawn reaches a new tile
	//After triggering it will advanced to the next tile untill eventualy it will stop
	void OnReachedATile()
	{
		if(tile_in_path > 0)
		{
			Game.Manager.audioManager.PawnMovingSFX();
		}

		if(tile_in_path >= path.Length)
		{
			if (character_behaviour.waiting_silverhorse == true) 
				{
				//Ask if they want to choose someone
				Game.Manager.ui_manager.simple_message.ShowMessage(Game.Manager.text_data_controller.GetLocalizedValue("messagePopUp_waitingSHorse"), character_behaviour.OnStopMoving);
				return;
				}

			character_behaviour.OnStopMoving();
			return;
		}
		
		Vector3 locationToMoveTo = path[tile_in_path] + offset;
        tile_in_path++;
		transform.DOJump(locationToMoveTo, 0.5f, 1, 0.5f).SetEase(Ease.Linear).
			OnComplete(OnReachedATile);

		sprite_renderer.sortingOrder = -(int)(locationToMoveTo.y *100) ;
		highlight_pawn_renderer.sortingOrder = sprite_renderer.sortingOrder +1;
	}
	
	//Call this to move to a tile using the spin wheel
	public void MoveToTile(int targetTile)
	{
		//Ask for the path
		path = Game.Manager.board.GetPath(tile_id, targetTile);
		//If we cannot find a path we will just stop what we are doing and end our turn.
		//This really shouldnt happen unless something wrong with the tile setup of the game
		if(path == null)
		{
			Game.Manager.pawn_manager.PawnStoppedMoving();
			Debug.LogError("Path was null. end player s turn");
			return;
		}

		tile_in_path = 0;
		tile_id = targetTile;
		
		if(character_behaviour is Scott)
		{
			(character_behaviour as Scott).ScottMoved(path.Length);
		}
		//Start our movement through the tiles of the board
		OnReachedATile();
	}
	
	//Call this to move pawns whi are not the current pawn.
	public void MoveForNumberOfTiles(int numberOfTiles)
	{
		int newTile = tile_id + numberOfTiles;
		MoveToTile(newTile);
	}
	
	public void SetPawnOnTile(int targetTile)
	{
		path = Game.Manager.board.GetPath(tile_id, targetTile);
		transform.position = path[path.Length-1] + offset;
		tile_id = targetTile;
	}

	public int GetTileId ()
	{
		return tile_id;
	}
}
