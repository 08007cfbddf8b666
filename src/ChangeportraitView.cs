/*
 * Panel that hides itself when its base border or any child of Grid is clicked.
 */
using UnityEngine;

public class ChangeportraitView : MonoBehaviour {
	[SerializeField] GameObject baseborder;
	[SerializeField] Transform Grid;
	
	void Start()
	{
		UIEventListener.Get (baseborder).onClick = Close;
		SetUI ();
	}

	public void SetUI()
	{
		// Only children present when SetUI runs get the handler, and the assignment replaces any
		// earlier click handler on them.
		for (int i = 0; i < Grid.childCount;i++) {
			UIEventListener.Get(Grid.GetChild(i).gameObject).onClick=Close;
		}
		
	}

	public void Show()
	{
		gameObject.SetActive (true);	
	}
	public void Hide()
	{
		gameObject.SetActive (false);
	}

	/// <summary>
	/// The clicked object is ignored, so every registered click simply hides the panel.
	/// </summary>
	void Close(GameObject obj)
	{
		Hide ();
	}
}
