using UnityEngine;

/// <summary>
/// A clue to find; ObjectMinDst marks it Found and shows its Img.
/// </summary>
public class HiddenObject : MonoBehaviour
{
    public bool Found;
    public Sprite Img;
}
