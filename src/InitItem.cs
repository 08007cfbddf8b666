/*
 * Lays out a grid and its collider at start to suit the screen's aspect ratio.
 */
using UnityEngine;

public class InitItem : MonoBehaviour
{			
	public BoxCollider thisbox;
	public UIGrid m_grid;
	public UIPanel m_panel;
	
	// Use this for initialization
	void Start () 
	{
		float currentScreenRatio = (float)Screen.width/(float)Screen.height;
        // Narrower screens such as 4:3 (1.33) get two 250-wide columns. Screens of exactly 3:2
        // (1.5) and wider, like 16:9 (1.78), get four 200-wide columns.
        if (currentScreenRatio < 1.5F) 
		{
			m_grid.maxPerLine = 2;
			m_grid.cellWidth = 250;
			
			thisbox.size = new Vector3(413f,226f);
			m_grid.transform.localPosition = new Vector3(-128,114,0);
		}
		else
		{
			m_grid.maxPerLine = 4;
			m_grid.cellWidth = 200;
			
			thisbox.size = new Vector3(826.1f,451f);
			m_grid.transform.localPosition = new Vector3(-300,114,0);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
