/*
 * Shows one car slot. Given null, it shows a placeholder icon; given a car, it shows that car's
 * icon and, if a level label is wired, the local player's level for that car id.
 */
using UnityEngine;

//关卡数据
public class CheckpointInfoDataItem : MonoBehaviour
{
    [SerializeField]
    UISprite itemicon;
    [SerializeField]
    UISprite itemiconnull;
    [SerializeField]
    UILabel level;
    public void Init(BumperCarAttribute _bumperCarAttribute)
    {
        if (_bumperCarAttribute == null)
        {
            itemiconnull.gameObject.SetActive(true);
            itemicon.gameObject.SetActive(false);
            // The level label is optional, so every use of it checks for null.
            if (level != null)
            {
                level.gameObject.SetActive(false);
            }
                
            return;
        }
        itemiconnull.gameObject.SetActive(false);
        itemicon.gameObject.SetActive(true);
        if (level != null)
        {
            level.gameObject.SetActive(true);
        }

        itemicon.spriteName = _bumperCarAttribute.UIShowIcon;
        if (level != null)
        {
            // Assumes the local player owns a car with this id, because the result is
            // dereferenced.
            level.text = string.Concat("等级", CoreGame.Instance.ClientPlayerInstance.GetSingleCar(_bumperCarAttribute.ID).level.ToString());
        }
    }
    
}
