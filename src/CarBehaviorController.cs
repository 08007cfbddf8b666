/*
 * Holds one setting, whether XZ rotation refreshes continuously or once, which SetRotationXZ
 * writes and UpdateRotationXZ reads. The remaining members act on no state.
 */
using UnityEngine;

public class CarBehaviorController
{
    /// <summary>
    /// Starts as true, so continuous mode applies until SetRotationXZ(false) is called.
    /// </summary>
    bool bRotateCommonent = true;
    public CarBehaviorController()
    {
        
    }
    public void UpdateMove()
    {
        
    }
    void UpdateAngle()
    {
       
    }
    void UpdatePosition_Y()
    {

    }
    public void SetPosition_Y(bool bCommon, float value = 0)
    {
    }

    void UpdateRotationXZ()
    {
        if (bRotateCommonent)
        {
        }
    }
    /// <summary>
    /// true:时时刷新
    /// false:一次性刷新
    /// </summary>
    /// <param name="bCommon"></param>
    public void SetRotationXZ(bool bCommon)
    {
        bRotateCommonent = bCommon;
    }

    public void OnSprintStart()
    {
    }

    public void OnSprintFinish()
    {
        
    }

    public void SetTranslateMove(Vector3 value,Vector3 impactdirection)
    {

    }

    void OnDetectionCollision(Collision collision)
    {
    }

    void CalculateHurtToEnemy(int targetuserId)
    {

    }
}
