/*
 * Drives a chase camera built from nested transforms, one per kind of motion, through a small
 * state machine ticked by OnUpdate. The first OnUpdate calls run Init until it picks a start
 * state: either an intro yaw swing from 210 down to zero, or straight to the settle step. Play
 * then moves from RotateAround to InitVelocity to Accelerate, where the pitch rig stretches out or
 * eases back based on the car's operation manager. OnPrognosisImpact, called from outside, adds
 * effects on top: a forward-down dip of the yaw rig, plus either a short shake or a sideways yaw
 * swing, all advanced inside OnUpdate.
 */
using UnityEngine;



public enum CameraEvent
{
    RotateAround=0,
    InitVelocity,
    Accelerate,
    Decelerate,
    ForwardCollision,
    BackCollision,
}



/// <summary>
/// Not a MonoBehaviour, so nothing here moves unless the owner calls OnUpdate once per frame.
/// </summary>
public class CameraEventMgr
{
    CarBehaviour m_CarBehaviour;
    Transform CarCamera;
    Transform CarCameraMove;
    Transform CarCameraFowardMove;
    Transform CarCameraUpDownRotate;
    Transform CarCameraLeftRightRotate;


    

    public float forerake = 10f;

    Vector3 recover;
    Vector3 forerakevel;
    Vector3 Recoverforerakevel;

    /// <summary>
    /// Offset the yaw rig eases to during the forerake dip: one unit down and four forward in its
    /// parent's space.
    /// </summary>
    Vector3 forerakePoint = new Vector3(0, -1, 4);
    bool bStartforerake = false;
    bool bRecoverforerake = false;

    #region CameraEvent

    //进入游戏镜头初始化
    Vector3 initangles = new Vector3 (0, 210, 0);
    /// <summary>
    /// Smooth time of the intro swing. OnRotateAround shortens it by deltaTime every frame, down to
    /// a floor of ten frames' worth, so the swing speeds up as it goes.
    /// </summary>
    float _rotatepixaltime = 5f;
    float startvelocityAngle = 1f;

    Vector3 targetposition = Vector3.zero;
    Vector3 SmoothDampvelocity;

    float initstretchAngle;
    /// <summary>
    /// Stretch pose for the pitch rig while accelerating: 2 up and 3 back, pitched toward
    /// stretchAngles degrees.
    /// </summary>
    Vector3 stretchposition = new Vector3(0, 2f, -3f);
    Vector3 stretchvelocity;
    float stretchAngle;
    float stretchAngles = 5;

    /// <summary>
    /// Changed at run time: OnAccelerate shrinks it toward ten frames of deltaTime, and
    /// OnDecelerate grows it back to a hard-coded 2 rather than to the inspector value.
    /// </summary>
    public float acceleratetime = 2f;
    public float deceleratetime = 1f;

    #endregion

    #region 碰撞镜头
    //碰撞镜头

    //碰撞镜头预测
    float _ownVelocity;
    float impactvelocityAngle;
    bool bprognosis = false;
    bool bprognosisRotateStart = false;
    bool bprognosisRotate = false;
    /// <summary>
    /// Swing length in frames: the swing ends about _daley + 1 frames after it starts and uses
    /// _daley frames as its smooth time.
    /// </summary>
    int _daley = 10;
    float _prognosistime;

    float _ScreenShakeTime;
    bool bStartShake = false;
    /// <summary>
    /// Shake counter that runs between 0 and 3 and keeps its value from one shake to the next.
    /// </summary>
    int Shakefrequency;

    Vector3 fromangle = new Vector3(-35, -35f, 0);
    Vector3 toangle = new Vector3(35, 35f, 0);
    bool bfrequency = true;
    public float smooth = 50f;
    /// <summary>
    /// While true, OnImpactScreenShake does nothing; OnPrognosisImpact clears it and the settle
    /// step sets it again.
    /// </summary>
    bool bStopShake = true;

    #endregion

    /// <summary>
    /// True until Init has chosen a start state; set in the constructor so that the first OnUpdate
    /// calls run Init.
    /// </summary>
    bool bCameraEventMgr;

    CameraEvent cameraEvent;

    public CameraEventMgr (CarBehaviour _CarBehaviour,Transform carCamera,Transform carCameraMove,Transform carCameraFowardMove,Transform carCameraUpDownRotate , Transform carCameraLeftRightRotate,bool resurrection)
    {
        m_CarBehaviour = _CarBehaviour;
        CarCameraMove = carCameraMove;
        CarCameraFowardMove = carCameraFowardMove;
        CarCameraLeftRightRotate = carCameraLeftRightRotate;
        CarCameraUpDownRotate = carCameraUpDownRotate;
        CarCamera = carCamera;
        bCameraEventMgr = true;
        m_resurrection = resurrection;
    }

    private bool m_resurrection;

    /// <summary>
    /// Resets the local pose of the three child rigs; CarCamera and CarCameraMove are left
    /// untouched.
    /// </summary>
    public void SetInitData() {
        CarCameraFowardMove.transform.localPosition = Vector3.zero;
        CarCameraFowardMove.transform.localRotation = Quaternion.identity;
        CarCameraLeftRightRotate.transform.localPosition = Vector3.zero;
        CarCameraLeftRightRotate.transform.localRotation = Quaternion.identity;
        CarCameraUpDownRotate.transform.localPosition = Vector3.zero;
        CarCameraUpDownRotate.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// With no resurrection and guidance stopped, the intro swing starts only when the owner's
    /// bStartCamera is set, and that flag is consumed so the swing plays once. If the flag is not
    /// set, bCameraEventMgr stays true and Init is retried on the next frame.
    /// </summary>
    public void Init (bool resurrection)
    {
        targetposition = Vector3.zero;

        if ((!resurrection)&&(UIGuidanceMgr.StopGuidance == true))
        {
            if (null != m_CarBehaviour && m_CarBehaviour.m_CarOwner.bStartCamera)
            {
                CarCameraLeftRightRotate.localEulerAngles = initangles;
                cameraEvent = CameraEvent.RotateAround;
                bCameraEventMgr = false;
                m_CarBehaviour.m_CarOwner.bStartCamera = false;
            }
        }
        else
        {
            cameraEvent = CameraEvent.InitVelocity;
            bCameraEventMgr = false;
        }
            
    }

    public void OnUpdate() {
        if (bCameraEventMgr)
        {
            Init(m_resurrection);
        }
        else {
            // Shake and forerake run before the state step. On a frame where the shake and the
            // impact swing both write the yaw rig, the swing writes last, so its value is kept.
            OnImpactScreenShake();
            UpdateFowardForerake();

            switch (cameraEvent)
            {
                case CameraEvent.RotateAround:
                    OnRotateAround();
                    break;
                case CameraEvent.InitVelocity:
                    OnInitVelocity();
                    break;
                case CameraEvent.Accelerate:

                    // The impact swing only advances while in the Accelerate state.
                    if (bprognosis) {
                        OnRotateAround(_ownVelocity);
                    }

                    // When m_StartReverse is set the rig stretches out; otherwise it eases back to
                    // rest.
                    if (m_CarBehaviour.m_CarOperationMgr.m_StartReverse)
                    {
                        OnAccelerate();
                    }
                    else {
                        OnDecelerate();
                    }

                    break;
            }
        }



    }

    public void UpdateCarCameraMove ()
    {
    }

    /// <summary>
    /// Eases the forward-move rig back to its origin, using recoverrate as the smooth time, and
    /// snaps it there once within 0.01.
    /// </summary>
    public void RecoverZeroVelPoint() {
        CarCameraFowardMove.transform.localPosition = Vector3.SmoothDamp(CarCameraFowardMove.transform.localPosition, Vector3.zero, ref recover, recoverrate);

        if (Vector3.Distance(CarCameraFowardMove.transform.localPosition, Vector3.zero) < 0.01f)
        {
            CarCameraFowardMove.transform.localPosition = Vector3.zero;
        }
    }

  

    private void UpdateFowardForerake()
    {   
        //碰撞后摄像头停止位移
        if (!m_CarBehaviour.m_CarOperationMgr.IsImpactEnd && m_CarBehaviour.m_CarOperationMgr.bMotionless)
        {
            CarCameraLeftRightRotate.transform.localPosition = Vector3.zero;
            return;
        }

        if (bStartforerake) {
            // Reversing cuts the dip short and starts the return.
            if (null == m_CarBehaviour.m_CarOperationMgr || m_CarBehaviour.m_CarOperationMgr.m_StartReverse)
            {
                bStartforerake = false;
                bRecoverforerake = true;
                return;
            }
            // The smooth time is zerorate frames' worth, e.g. 2 * 0.0167 = 0.033 s at 60 fps, so
            // the dip is nearly instant.
            CarCameraLeftRightRotate.transform.localPosition = Vector3.SmoothDamp(CarCameraLeftRightRotate.transform.localPosition, forerakePoint, ref forerakevel, zerorate * Time.deltaTime);
            // The 0.5 threshold hands over to the return before forerakePoint is reached.
            if (Vector3.Distance(CarCameraLeftRightRotate.transform.localPosition, forerakePoint) < 0.5f)
            {
                bStartforerake = false;
                bRecoverforerake = true;
            }
        }

        if (bRecoverforerake) {
            CarCameraLeftRightRotate.transform.localPosition = Vector3.SmoothDamp(CarCameraLeftRightRotate.transform.localPosition,Vector3.zero, ref Recoverforerakevel, zerorate * Time.deltaTime);
            if (Vector3.Distance(CarCameraLeftRightRotate.transform.localPosition,Vector3.zero) < 0.5f)
            {
                bRecoverforerake = false;
                CarCameraLeftRightRotate.transform.localPosition = Vector3.zero;
            }
        }

    }

    public float zerorate = 2f;
    public float recoverrate = 2f;

    private void OnRotateAround() {

        // Waits until the battle view exists before starting the intro swing.
        if (null == UISingleton<BattleCtrl>.Instance.m_UIBattleView)
            return;

        if (CarCameraLeftRightRotate.localEulerAngles.y < 1f)
        {
            CarCameraLeftRightRotate.localEulerAngles = Vector3.zero;
            cameraEvent = CameraEvent.InitVelocity;
        }
        else
        {
            // Uses plain SmoothDamp rather than SmoothDampAngle, so from 210 the yaw sweeps down
            // through 180 and 90 instead of taking the short way round through 360.
            CarCameraLeftRightRotate.localEulerAngles = new Vector3(0, Mathf.SmoothDamp(CarCameraLeftRightRotate.localEulerAngles.y, 0, ref startvelocityAngle, _rotatepixaltime), 0);
            if (_rotatepixaltime > Time.deltaTime * 10f)
            {
                _rotatepixaltime -= Time.deltaTime ;
            }
        }
    }

    private void OnInitVelocity() {

        // Holds the pitch rig until the game has begun and the car has moved.
        if (!CoreGame.Instance.GameLogicInstance.bGameBegin) { return; }

        if (!m_CarBehaviour.alreadyMove) { return; }

        // Brings the pitch rig to targetposition (zero) with a 1 s smooth time and a speed cap of
        // 50, then snaps and hands over to Accelerate once within 0.1.
        if (Vector3.Distance(CarCameraUpDownRotate.localPosition, targetposition) > 0.1f)
        {

            CarCameraUpDownRotate.localPosition = Vector3.SmoothDamp(CarCameraUpDownRotate.localPosition, targetposition, ref SmoothDampvelocity, 1f, 50f);

            CarCameraUpDownRotate.localEulerAngles = new Vector3(Mathf.SmoothDampAngle(CarCameraUpDownRotate.localEulerAngles.x, 0, ref initstretchAngle, 1f), 0, 0);
        }
        else {
            CarCameraUpDownRotate.localPosition = Vector3.zero;
            CarCameraUpDownRotate.localEulerAngles = Vector3.zero;
            cameraEvent = CameraEvent.Accelerate;
        }
    }

    /// <summary>
    /// Each frame spent here lowers acceleratetime by deltaTime, so the pull toward the stretch
    /// pose tightens the longer it lasts.
    /// </summary>
    private void OnAccelerate() {

        CarCameraUpDownRotate.localPosition = Vector3.SmoothDamp(CarCameraUpDownRotate.localPosition, stretchposition, ref stretchvelocity, acceleratetime, 50f );
    
        CarCameraUpDownRotate.localEulerAngles = new Vector3(Mathf.SmoothDampAngle(CarCameraUpDownRotate.localEulerAngles.x,stretchAngles,ref stretchAngle,(acceleratetime)),0,0);
        if (acceleratetime > Time.deltaTime * 10f)
        {
            acceleratetime -= Time.deltaTime;
        }
    }

    

    /// <summary>
    /// Shares stretchvelocity and stretchAngle with OnAccelerate, so switching direction carries
    /// the current motion on instead of restarting from zero velocity.
    /// </summary>
    private void OnDecelerate()
    {
        if (acceleratetime < 2f)
        {
            acceleratetime += Time.deltaTime;
        }
        if (Vector3.Distance(CarCameraUpDownRotate.localPosition, Vector3.zero) > 0.2f)
        {
            CarCameraUpDownRotate.localPosition = Vector3.SmoothDamp(CarCameraUpDownRotate.localPosition, Vector3.zero, ref stretchvelocity, deceleratetime, 50f);
            CarCameraUpDownRotate.localEulerAngles = new Vector3(Mathf.SmoothDampAngle(CarCameraUpDownRotate.localEulerAngles.x, 0, ref stretchAngle, deceleratetime - Time.deltaTime), 0, 0);
        }
        else {
            CarCameraUpDownRotate.localPosition = Vector3.zero;
            CarCameraUpDownRotate.localEulerAngles = Vector3.zero;
        }
    }


    /// <summary>
    /// Each call starts the forerake dip. Speed above maxspeed picks the second effect: with
    /// maxspeed 120, speed 215 gives 215 + 10 - 120 = 105, which is over 100, so a yaw swing; speed
    /// 200 gives 90, so a 0.4 s shake. A shake already running is not extended by further calls.
    /// </summary>
    public void OnPrognosisImpact(Vector3 selfVelocity,Vector3 selfDirection) {

        bStartforerake = true;

        _ownVelocity = selfVelocity.magnitude;

        float vel = _ownVelocity + 10f - m_CarBehaviour.m_CarOperationMgr.maxspeed;

        if (vel > 100f)
        {
            bprognosisRotateStart = true;
            bprognosisRotate = false;
            bprognosis = true;
        }
        else {
            if (!bStartShake) {
                _ScreenShakeTime = Time.time + 0.4f;
            }
            bStartShake = true;
            bStopShake = false;
        }
        
    }


    private void OnImpactScreenShake()
    {
        if (bStopShake) { return; }


        // Once the 0.4 s window has passed, the rig slerps back to identity at deltaTime * smooth
        // per frame and stops once its yaw reads below 1 degree.
        if (Time.time> _ScreenShakeTime)
        {
            bStartShake = false;
        }
         

        if (bStartShake)
        {
            Quaternion lockAngle = Quaternion.identity;

            // The counter makes a seven-frame cycle. Three frames aim at fromangle while it counts
            // from 3 to 0, and three aim at toangle while it counts from 0 to 3, with the flip at
            // 0 in the same frame. One frame aims at identity while the flag flips back at 3.
            if (bfrequency)
            {
                if (Shakefrequency > 0)
                {
                    Shakefrequency--;
                    lockAngle = Quaternion.Euler(fromangle);
                }
                else {
                    bfrequency = false;
                }
            }

            if (!bfrequency) {
                if (Shakefrequency < 3)
                {
                    Shakefrequency++;
                    lockAngle = Quaternion.Euler(toangle);
                }
                else {
                    bfrequency = true;
                }
            }
            
    
            // Slerp covers only deltaTime of the way each frame, so the ±35 degree targets set the
            // direction of the shake rather than reaching full amplitude.
            CarCameraLeftRightRotate.localRotation = Quaternion.Slerp(CarCameraLeftRightRotate.localRotation, lockAngle, Time.deltaTime);
        }
        else
        {
            Quaternion lockAngle = Quaternion.Euler(Vector3.zero);
            CarCameraLeftRightRotate.localRotation = Quaternion.Slerp(CarCameraLeftRightRotate.localRotation, lockAngle, Time.deltaTime * smooth);

            if (CarCameraLeftRightRotate.localEulerAngles.y > -1f && CarCameraLeftRightRotate.localEulerAngles.y < 1f)
            {
                bStopShake = true;
                CarCameraLeftRightRotate.localRotation = Quaternion.Euler(Vector3.zero);
            }
        }
    }

    /// <summary>
    /// Swings the yaw rig 30 degrees to one side for about _daley + 1 frames, then eases it back to
    /// zero with a 1 s smooth time and clears bprognosis.
    /// </summary>
    private void OnRotateAround(float ownVelocity)
    {

        if (bprognosisRotateStart)
        {
            // note is a local, so it holds the starting yaw only on the first frame; on later
            // frames the target is 30 degrees either side of zero.
            float note = 0f;
            if (!bprognosisRotate)
            {
                note = CarCameraLeftRightRotate.localEulerAngles.y;
                _prognosistime = Time.time + Time.deltaTime * (_daley + 1);
                bprognosisRotate = true;
            }


            float offset = note + 30f;
            // When OnPrognosisleft returns true, the swing goes to -30.
            if (OnPrognosisleft())
            {
                offset = note - 30f;
            }

            CarCameraLeftRightRotate.localEulerAngles = new Vector3(0, Mathf.SmoothDampAngle(CarCameraLeftRightRotate.localEulerAngles.y, offset, ref impactvelocityAngle, Time.deltaTime * _daley), 0);
            if (Time.time > _prognosistime && bprognosisRotate)
            {
                bprognosisRotateStart = false;
                bprognosisRotate = false;
            }
        }
        else {
            if (CarCameraLeftRightRotate.localEulerAngles.y > 1 || CarCameraLeftRightRotate.localEulerAngles.y < -1)
            {
                CarCameraLeftRightRotate.localEulerAngles = new Vector3(0, Mathf.SmoothDampAngle(CarCameraLeftRightRotate.localEulerAngles.y, 0, ref impactvelocityAngle, 1f), 0);
            }
            else
            {
                bprognosis = false;
                cameraEvent = CameraEvent.Accelerate;
                CarCameraLeftRightRotate.localEulerAngles = Vector3.zero;
            }
        }


    }

    /// <summary>
    /// Returns true when the velocity leans to the car's right. When moving forward-ish it checks
    /// the angle to -right; when moving backward (over 90 degrees from forward) it checks the angle
    /// to right. E.g. velocity 45 degrees right of forward is 135 degrees from -right, over 90, so
    /// true. At exactly 90 the branches differ: false going forward, true going backward.
    /// </summary>
    bool OnPrognosisleft()
    {
        float angle = Vector3.Angle(m_CarBehaviour.CurrVelDirection, m_CarBehaviour.CarGameObj.transform.forward);

        if (angle > 90)
        {
            float velAngle = Vector3.Angle(m_CarBehaviour.CurrVelDirection, m_CarBehaviour.CarGameObj.transform.right);
            if (velAngle <= 90)
            {
                return true;
            }
            else {
                return false;
            }
        }
        else {

            float velAngle = Vector3.Angle(m_CarBehaviour.CurrVelDirection, -m_CarBehaviour.CarGameObj.transform.right);

            if (velAngle <= 90)
            {
                return false;
            }
            else {
                return true;
            }
        }
    }
 


}
