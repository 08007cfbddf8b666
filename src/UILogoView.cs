/*
 * Shows the logo and starts web-address setup. Four seconds after Start, Update calls
 * OnFinishCallBack, which loads the login scene, on every frame while the logo object stays
 * active.
 */
using UnityEngine;

public class UILogoView : MonoBehaviour {
	
	[SerializeField]private GameObject logotexture;
    [SerializeField] private GameObject LogoTexture4399;
    [SerializeField] private GameObject GameInfo;
	private bool bFinish;
	private float _time;
	public System.Action OnFinishCallBack;
	void Awake()
	{
		GameInfo.SetActive(false);
	}
    void Start () {
		
		_time = Time.time + 4;
		logotexture.SetActive(true);
        LogoTexture4399.SetActive(false);
        WebadressLogic.Instance.Init();
        OnFinishCallBack = () => SceneMgr.Instance.LoadToLoginScene();
		bFinish = true;
	}	
    
	void Update () {
		if(Time.time > _time)
		{
			if(logotexture.activeInHierarchy&&OnFinishCallBack!=null)
			OnFinishCallBack();
		}
	}
}	
