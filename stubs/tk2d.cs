// Stand-in for the 2D sprite toolkit (tk2d), a renderer: it draws nothing and keeps the values set,
// the sprite's name included, for the game and a reader to see.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
    public int SortingOrder;
    public string spriteName { get; private set; }

    public void SetSprite(string name) => spriteName = name;
}

public class tk2dCamera : MonoBehaviour
{
    public float ZoomFactor = 1;
}
