/*
 * Colors and fills one star-condition row: finished conditions turn light blue, accepted ones
 * white and failed ones red, and then the text of both labels is set.
 */
using UnityEngine;


public class BattleStarinfoItem : MonoBehaviour
{
    [SerializeField] UILabel rank;
    [SerializeField] UILabel info;
    [SerializeField] UILabel finish;
	
    public void Init(eCopyTask bFinish,string _info,string _finish)
    {
        // Any other state value keeps the labels' current colors.
        if (bFinish == eCopyTask.eCopyTaskFinish )
        {
            if (info != null)
            {
                info.color = new Color(0.3f, 0.73f, 0.988f);
            }
            if (finish != null)
            {
                finish.color = new Color(0.3f, 0.73f, 0.988f);
            }
        }
        else if (bFinish == eCopyTask.eCopyTaskAccept)
        {
			if(info != null)
			{
            	info.color = Color.white;
			}
			if(finish != null)
			{
            	finish.color = Color.white;
			}
		}
		else if (bFinish == eCopyTask.eCopyTaskFail)
		{
			if(info != null)
			{
            	info.color = Color.red;
			}
			if(finish != null)
			{
            	finish.color = Color.red;
			}
		}
        info.text = _info;
        finish.text = _finish;
    }

  
}
