// Replacement for NGUI (outside plug-in, not served by any registry): UISlider.
public class UISlider : UIProgressBar
{
}
