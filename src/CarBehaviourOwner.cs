/*
 * Drives the player car's camera rig and routes its input during a battle. SetCameraInfo must run
 * before OnCameraLateUpdate does anything, because it creates the CameraEventMgr that the late
 * update checks for null and then feeds every frame; it also takes the battle joystick and applies
 * the chosen camera angle. While the car is active and not in water, each late update moves the
 * rig onto the car and may slerp its rotation toward the car's. OnJoystick turns a stick angle
 * into a world yaw relative to the rig, which the car's virtual movement uses.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CarBehaviourOwner
{
    private Transform CarParentRoot;
    private Camera CarCamera;
    private Transform CarCameraMove;
    private Transform CarCameraFowardMove;
    private Transform CarCameraUpDownRotate;
    private Transform CarCameraLeftRightRotate;
    private CameraEventMgr m_CameraEventMgr;
    public UpdateMoveJoystick m_UpdateMoveJoystick { get; private set; }

    /// <summary>
    /// Set by OnStartRotateCamera once the game is ready.
    /// </summary>
    public bool bStartCamera = false;
    /// <summary>
    /// True from the constructor until the first ready frame, so the camera start fires only once
    /// per owner.
    /// </summary>
    private bool bAllPlayerReady = false;

    private bool bCanRotate = false;
    private bool bSprint = false;

    private bool bforward;
    private bool bOpposite;

    private GameObject CarGameObj;
    private CarBehaviour m_CarBehaviour;

    /// <summary>
    /// Used as a per-frame slerp fraction: at 60 fps, 1.8 / 60 = 0.03 of the remaining angle is
    /// covered each frame.
    /// </summary>
    public float smooth = 1.8f;
    /// <summary>
    /// Low view: the camera sits 6 up and 14 behind the rig, pitched down 20 degrees.
    /// </summary>
    private Vector3 posit1 = new Vector3(0, 6, -14);
    private float angle1 = 20f;
    /// <summary>
    /// High view: 20 up and 16 behind, pitched down 50 degrees.
    /// </summary>
    private Vector3 posit2 = new Vector3(0, 20, -16f);
    private float angle2 = 50f;

    public void OnCameraLateUpdate()
    {
        if (CoreGame.Instance.GameLogicInstance.bGameSettlement)
        {
            return;
        }

        if (!CoreGame.Instance.InBattle())
        {
            return;
        }

        if (m_CameraEventMgr == null)
        {
            return;
        }

        // OnStartRotateCamera clears bAllPlayerReady, so this branch runs on one frame only.
        if (CoreGame.Instance.GameLogicInstance.bReady && bAllPlayerReady)
        {
            OnStartRotateCamera();
        }

        if (CarCameraMove != null)
        {
            //没有掉水
            if (m_CarBehaviour != null && !m_CarBehaviour.bDropWater && CarGameObj != null && CarGameObj.activeInHierarchy)
            {
                // Position is copied before the rotation step, so the rig keeps following even
                // while its rotation is frozen.
                CarCameraMove.position = CarGameObj.transform.position;
                OnRotateEulerAngles(); 
            }

            //回退重置相机朝向
            if(m_CarBehaviour.m_CarOperationMgr != null && m_CarBehaviour.m_CarOperationMgr.m_IsReverse)
            {
                // While reversing, the manager recovers its zero-velocity point instead of
                // updating the rig's movement.
                m_CameraEventMgr.RecoverZeroVelPoint();
            }
            else if(m_CarBehaviour.m_CarOperationMgr != null )
            {
                m_CameraEventMgr.UpdateCarCameraMove();
            }
        }
        // Runs whenever the manager exists, even when the rig has no transform yet.
        m_CameraEventMgr.OnUpdate();
    }

    private void OnRotateEulerAngles()
    {
        // During a tornado the rig keeps its current rotation.
        if(m_CarBehaviour.bTornado)
        {
            return;
        }
        if (bCanRotate)
        {
            // Only eases toward the car's rotation; a sharp turn is caught up over several frames.
            CarCameraMove.rotation = Quaternion.Slerp(CarCameraMove.rotation, CarGameObj.transform.rotation, Time.deltaTime * smooth);;
        }
    }

    public void SetRotateStates(bool _rotate)
    {
        bCanRotate = _rotate;
    }

    public void OnBeforeSprintStart()
    {
        bSprint = true;
    }

    public void OnBeforeSprintFinish()
    {
        bSprint = false;
    }

    public CarBehaviourOwner(CarBehaviour _CarBehaviour)
    {
        CarGameObj = _CarBehaviour.CarGameObj;
        m_CarBehaviour = _CarBehaviour;
        bAllPlayerReady = true;
        //前加还是后退
        bOpposite = true;
        bforward = true;
    }

    //设置摄像机朝向
    public void SetBOpposite(bool _Opposite)
    {
        bOpposite = _Opposite;
    }

    public void OnJoystick(float angle, bool bDragEnd)
    {
        Quaternion quaternion = Quaternion.identity;
        // Letting go of the stick clears the reverse state.
        if(bDragEnd)
        {
            m_CarBehaviour.m_CarOperationMgr.SetBackCarReverse(false);
        }

        // Example: a 30 degree stick angle with rig yaw 90 gives yaw 120; with bOpposite false it
        // gives 300. The constructor sets bOpposite to true.
        if (bOpposite)
        {
            quaternion = Quaternion.Euler(new Vector3(0, angle + CarCameraMove.eulerAngles.y, 0));
        }
        else
        {
            quaternion = Quaternion.Euler(new Vector3(0, angle + 180 + CarCameraMove.eulerAngles.y, 0));
        }
        m_CarBehaviour.m_VirtualCarMove.OnJoystick(quaternion);
    }

    public void OnGuideUse(Vector3 position, float angle)
    {
        // The car and the rig get the same yaw, so the rotation slerp has nothing left to catch
        // up.
        Quaternion rotation = Quaternion.Euler(0, angle, 0);
        CarGameObj.transform.rotation = rotation;

        CarCameraMove.rotation = rotation;
        CarCameraMove.position = position;
    }

    public void UpdateReceiveImpact(Vector3 selfVelocity, Vector3 selfDirection)
    {
        if (m_CameraEventMgr != null)
        {
            m_CameraEventMgr.OnPrognosisImpact(selfVelocity, selfDirection);
        }
    }

    public void OnStartRotateCamera()
    {
        bStartCamera = true;
        bAllPlayerReady = false;
    }

    public void OnDestroy()
    {
        // Stops the joystick and drops the manager, so later late updates return early.
        if(m_UpdateMoveJoystick != null)
        {
            m_UpdateMoveJoystick.bStartJoystick = false;
        }
        m_CameraEventMgr = null;
    }

    public void SetCameraInfo(Transform carParentRoot, Camera carCamera, Transform carCameraMove, Transform carCameraFowardMove,
        Transform carCameraUpDownRotate, Transform carCameraLeftRightRotate,bool resurrection)
    {
        CarParentRoot = carParentRoot;
        CarCamera = carCamera;
        CarCameraMove = carCameraMove;
        // Needs the CarGameObj set in the constructor; the rig starts lined up with the car.
        CarCameraMove.rotation = CarGameObj.transform.rotation;
        CarCameraFowardMove = carCameraFowardMove;
        CarCameraUpDownRotate = carCameraUpDownRotate;
        CarCameraLeftRightRotate = carCameraLeftRightRotate;

        m_CameraEventMgr = new CameraEventMgr(m_CarBehaviour,carCamera.transform, CarCameraMove,
            carCameraFowardMove, carCameraUpDownRotate, carCameraLeftRightRotate, resurrection);

        // The joystick may not exist yet; InitCamera fetches it again later.
        if (UISingleton<BattleCtrl>.Instance.updateMoveJoystick != null)
        {
            m_UpdateMoveJoystick = UISingleton<BattleCtrl>.Instance.updateMoveJoystick;
            OnInitJoystick();
        }
    }

    //视角
    public void SetCameraAngle()
    {
        if(m_UpdateMoveJoystick == null)
        {
            return;
        }

        // Reverse is cleared for any angle; a value other than low or high changes nothing else.
        m_CarBehaviour.m_CarOperationMgr.SetBackCarReverse(false);
        if (CoreGame.Instance.ClientPlayerInstance.gCameraAngle == CameraAngle.low)
        {
            CarCamera.transform.localPosition = posit1;
            CarCamera.transform.localEulerAngles = new Vector3(angle1, 0, 0);

            // Low view uses first-person joystick mode, hides the left back button and lets the
            // rig turn with the car; high view does the reverse.
            m_UpdateMoveJoystick.SetFirstPersonView(true);

            UISingleton<BattleCtrl>.Instance.OnSetLeftBackBtn(false);
            SetRotateStates(true);
        }
        else if (CoreGame.Instance.ClientPlayerInstance.gCameraAngle == CameraAngle.high)
        {
            CarCamera.transform.localPosition = posit2;
            CarCamera.transform.localEulerAngles = new Vector3(angle2, 0, 0);

            m_UpdateMoveJoystick.SetFirstPersonView(false);

            UISingleton<BattleCtrl>.Instance.OnSetLeftBackBtn(true);
            SetRotateStates(false);
        }
    }

    public void InitCamera()
    {
        if(m_UpdateMoveJoystick == null)
        {
            m_UpdateMoveJoystick = UISingleton<BattleCtrl>.Instance.updateMoveJoystick;
        }
        OnInitJoystick();
    }

    private void OnInitJoystick()
    {
        // Init runs only while the joystick has not started, but the camera angle is reapplied on
        // every call.
        if (m_UpdateMoveJoystick != null && m_CarBehaviour.m_CarOperationMgr != null && !m_UpdateMoveJoystick.bStartJoystick)
        {
            m_UpdateMoveJoystick.Init(m_CarBehaviour.m_CarOperationMgr);
        }
        SetCameraAngle();
    }

    public void SetInitData()
    {
        if(m_CameraEventMgr != null)
        {
            m_CameraEventMgr.SetInitData();
        }
    }

    public void OnBeforeCollisionEnter(Collision collision)
    {
        UIGuidanceMgr.Instance.OnBeforeCollisionEnter(collision);
    }

    public void OnUpdate()
    {
        // W and E each call their handler on both key press and key release, so one tap makes two
        // calls.
        if (Input.GetKeyDown(KeyCode.W))
        {
            UISingleton<BattleCtrl>.Instance.OnMomentMove();
        }
        if (Input.GetKeyUp(KeyCode.W))
        {
            UISingleton<BattleCtrl>.Instance.OnMomentMove();
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            UISingleton<BattleCtrl>.Instance.OnSpecialSkill();
        }
        if (Input.GetKeyUp(KeyCode.E))
        {
            UISingleton<BattleCtrl>.Instance.OnSpecialSkill();
        }
    }
}
