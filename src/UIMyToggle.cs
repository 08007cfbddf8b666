/*
 * Switches a tab between its normal and pressed looks and shows its target view only while
 * pressed; the other two setters store a flag or toggle a marker.
 */
using UnityEngine;

public class UIMyToggle : UnityEngine.MonoBehaviour {

	public bool opennormal = false;
	public GameObject normal;
	public GameObject press;
	public GameObject targetview;
	public GameObject preferential;
	
	public void SetOpennormal(bool _opennormal)
	{
		opennormal = _opennormal;
	}
	public void SetToggle(bool bpress)
	{
		normal.SetActive(!bpress);
		press.SetActive(bpress);
		targetview.SetActive(bpress);
	}
    public void SetPreferential(bool active)
	{
        preferential.SetActive(active);
	}
}
