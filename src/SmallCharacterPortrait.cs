/// <summary>
/// Sets an image to a character's portrait sprite by fixed index: Kelly 0, Scott 1, SilverHorse 2,
/// and any other character 3, or 4 when bad is true. A null or empty sprite array only logs an
/// error and keeps the current sprite, and the bad variant needs at least five sprites.
/// </summary>
[UnityEngine.RequireComponent(typeof(UnityEngine.UI.Image))]
public class SmallCharacterPortrait : UnityEngine.MonoBehaviour
{
    public UnityEngine.Sprite[] characters_sprites;
    public UnityEngine.UI.Image my_image;


    public void SetCharacter(Enumerations.eCharacter character_show, bool bad = false)
    {
        if(characters_sprites == null || characters_sprites.Length == 0)
        {
            UnityEngine.Debug.LogError("There are no sprites in the characters_sprites list to show.(SmallCharacterPortrait)");
            return;
        }
        switch (character_show)
        {
            case Enumerations.eCharacter.Kelly:
                my_image.sprite = characters_sprites[0];
                break;
            case Enumerations.eCharacter.Scott:
                my_image.sprite = characters_sprites[1];
                break;
            case Enumerations.eCharacter.SilverHorse:
                my_image.sprite = characters_sprites[2];
                break;
            default:
                if (bad)
                {
                    my_image.sprite = characters_sprites[4];
                }
                else
                {
                    my_image.sprite = characters_sprites[3];
                }
                break;
        }
    }

}
