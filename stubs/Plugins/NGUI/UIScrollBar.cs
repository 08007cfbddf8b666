// Replacement for NGUI (outside plug-in, not served by any registry): UIScrollBar.
public class UIScrollBar : UIProgressBar
{
}
