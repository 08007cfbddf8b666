// Replacement for NGUI (outside plug-in, not served by any registry): UITexture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}
