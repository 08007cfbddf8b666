/*
 * Sends the typed exchange code to the server on button click, or shows message 1007 when the
 * field is empty, and sets the activity title whenever enabled.
 */
using UnityEngine;

public class ActigiftsexchangeItem : MonoBehaviour {

	[SerializeField]
	private UnityEngine.GameObject exchangeBtn;

	[SerializeField]
	private UIInput exchangeCodeInput;
	
	// Use this for initialization
	void Start () 
	{
        UIEventListener.Get(exchangeBtn).onClick = SetUpExchangeBtn;
	}

	public string GetExchangeCode()
	{
		return exchangeCodeInput.value;
	}

	private void SetUpExchangeBtn(GameObject obj)
	{
		string code = GetExchangeCode();
		// Only null or a zero-length string is rejected; a code of spaces is sent as is.
		if(code == null || code == string.Empty)
		{
			UISingleton<MessageCtrl>.Instance.Show(1007,UIMessageType.none);
		}

		else
		{
			ZalviTix.NetRequest.Send_Exchangecode(code);
		}
	}

	void OnEnable()
	{
		UISingleton<ActivityCtrl>.Instance.SetActiveTitle("礼包兑换");
	}
}
