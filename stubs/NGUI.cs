// Stand-in for NGUI's widgets: each keeps the values the game sets (text, colour, sprite names,
// panel alpha and clip region); nothing is drawn. A click is the host sending OnPress and OnClick.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text { get; set; } = "";

    public Color color { get; set; } = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName { get; set; } = "";

    public Color color { get; set; } = Color.white;
}

public class UIPanel : MonoBehaviour
{
    public float alpha { get; set; } = 1f;

    public Vector4 baseClipRegion { get; set; }
}

public class UIButton : MonoBehaviour
{
    public string normalSprite { get; set; } = "";

    public string hoverSprite { get; set; } = "";

    public string pressedSprite { get; set; } = "";
}
