// Replacement for NGUI (outside plug-in, not served by any registry): UISprite.
public class UISprite : UIBasicSprite
{
    public string spriteName;
}
