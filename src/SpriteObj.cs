/*
 * Shows and hides an object by changing only its z coordinate and keeping x and y: hideSprite sets
 * z to 0, and the show variants set it to -0.25, -0.5, -1 or -1.5.
 */
using UnityEngine;

public class SpriteObj : MonoBehaviour
{
    public void showSprite()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, -1);
    }
    public void hideSprite()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }
    public void showSpriteShort()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, -0.5f);
    }
    public void showSpriteVeryShort()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, -0.25f);
    }
    public void showSpriteLong()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, -1.5f);
    }
}
