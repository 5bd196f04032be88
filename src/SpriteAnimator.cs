/*
 * Loads every Sprite under Resources at start and cycles the target Image through them at ten
 * frames per second of game time; at 2.35 s with 8 sprites, it shows index 23 % 8 = 7.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimator : MonoBehaviour
{
    public Sprite[] animatedSprites;
    public Image animateImageObj;
    void Start()
    {
        animatedSprites = Resources.LoadAll<Sprite>("");
    }

    // Update is called once per frame
    void Update()
    {
        animateImageObj.sprite = animatedSprites[(int)(Time.time * 10) % animatedSprites.Length];
    }
}
