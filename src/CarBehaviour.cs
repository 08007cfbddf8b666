/*
 * Drives one car's scene object every frame. It keeps the car at a shared ground height, eases it
 * toward network-received positions and angles, and raises start, stop, forward and back events
 * when the motion changes. It also plays the sinking and death-jump animations and turns
 * collisions into impact, damage and sound calls. The constructor links the instance to the
 * entity's CarEvent component. OnInitConstructor then compares playerId and ownerid with the local
 * player to decide which of the virtual car, CarOperationMgr, CarAIOperation and CarBehaviourOwner
 * to create, and OnReferenceUpdate updates each of those that exists.
 */
using UnityEngine;
using ZalviTix;

public class CarBehaviour 
{
	public CarEventLogic m_CarEventLogic { get; private set;}
	/// <summary>
	/// Gets the m_ virtual car move.
	/// </summary>
	/// <value>The m_ virtual car move.</value>
	public VirtualCarMove m_VirtualCarMove { get; private set;}
	/// <summary>
	/// 角色控制类
	/// </summary>
	public CarBehaviourOwner m_CarOwner { get; private set;}
	/// <summary>
	/// Gets the player identifier.
	/// </summary>
	/// <value>The player identifier.</value>
	public int playerId { get; private set;}
	/// <summary>
	/// Gets the ownerid.
	/// </summary>
	/// <value>The ownerid.</value>
	public int ownerid { get; private set;}
	/// <summary>
	/// Gets the car game object
	/// </summary>
	/// <value>The car game object.</value>
	public GameObject CarGameObj { get; private set;}
	/// <summary>
	/// Gets the m_ car operation mgr.
	/// </summary>
	/// <value>The m_ car operation mgr.</value>
	public CarOperationMgr m_CarOperationMgr { get;private set;}
	/// <summary>
	/// Gets the m_ car ai operation.
	/// </summary>
	/// <value>The m_ car ai operation.</value>
	public CarAIOperation m_CarAIOperation { get;private set;}

	/// <summary>
	/// Height that every UpdatePosition call forces onto the car. UpdatePosition_Y eases it toward
	/// CommonDefines._carposition_y, and SetPosition_Y overrides it while the car sinks or jumps.
	/// </summary>
	float _carposition_y = 0f;

	/// <summary>
	/// Set by the first SetPosition call and cleared by OnResurgence. While it is false, UpdateMove
	/// does nothing, so the car stays where it was placed until a network position arrives.
	/// </summary>
	public bool alreadyMove = false; 

	public int _RecvLastK;
	public int isFirstLeak;
	public syndata lastsyndata;

	/// <summary>
	/// Reads the entity and both ids from CarData and stores itself on the entity's CarEvent, so
	/// the collision code of another car can reach it through carCtrl.m_CarBehaviour.
	/// UpdatePosition runs while _carposition_y still holds its starting 0.
	/// </summary>
	public CarBehaviour(CarEventLogic _CarEventLogic)
	{
		_DropWater = false;
		CarGameObj = _CarEventLogic.CarData.entity;
		UpdatePosition ();
		playerId = _CarEventLogic.CarData.playerid;
		ownerid = _CarEventLogic.CarData.ownerid;
        m_CarEventLogic = _CarEventLogic;
		CarEvent trans = CarGameObj.GetComponent<CarEvent>();
		trans.m_CarBehaviour = this;
		bResurgence = false;
	}

	/// <summary>
	/// Creates an empty object named after the player id, so player 7 gives "7_virtual". It is
	/// placed and rotated like the real car and gets a VirtualCarMove.
	/// </summary>
	VirtualCarMove CreateVirualCar(int _playerId,GameObject realcarObj)
	{
		string strname = _playerId.ToString () + "_virtual";
		GameObject obj = new GameObject (strname);
		obj.transform.position = realcarObj.transform.position;
		obj.transform.rotation = realcarObj.transform.rotation;
		return obj.AddComponent <VirtualCarMove>();
	}

	/// <summary>
	/// 获取虚拟车材质
	/// </summary>
	/// <param name="car">Car.</param>
	void GetColorVirtualCar(GameObject car)
	{
		GameObject virtualcar = Object.Instantiate(Resources.Load("Cube_virtual")) as GameObject;
		virtualcar.transform.SetMountPoint(car.transform);
	}

	/// <summary>
	/// Three cases. The local player's own car gets a virtual car, a manager and a
	/// CarBehaviourOwner. A car the local player owns with ai set gets a virtual car and a
	/// CarAIOperation. Any other car gets only a CarOperationMgr with a null virtual car. The null
	/// checks in the last two cases keep a repeated call from replacing helpers that already exist.
	/// </summary>
	public void OnInitConstructor()
	{
		if (playerId == CoreGame.Instance.ClientPlayerInstance.playerID) {
			OnCommonConstructor (m_CarEventLogic.CarData);
			m_CarOwner = new CarBehaviourOwner (this);
		} else if (m_CarEventLogic.CarData.ownerid == CoreGame.Instance.ClientPlayerInstance.playerID) {
			if (m_CarEventLogic.CarData.ai != 0) {
				if (m_VirtualCarMove == null) {
					OnCommonConstructor (m_CarEventLogic.CarData);
					// Built after OnCommonConstructor, so it receives the manager and virtual car
					// just created rather than nulls.
					m_CarAIOperation = new CarAIOperation (m_CarOperationMgr, m_VirtualCarMove);
				}
			} else {
				if (m_CarOperationMgr == null){
					m_CarOperationMgr = new CarOperationMgr (this, m_CarEventLogic.CarData, null);
				}
			}
		} else {
			if (m_CarOperationMgr == null){
				m_CarOperationMgr = new CarOperationMgr (this, m_CarEventLogic.CarData, null);
			}
		}
	}

	/// <summary>
	/// 断线后AI转交
	/// </summary>
	public void OnAITransfer()
	{
		// Acts only when the local player now owns an AI car. It shows the entity unless the car
		// is dead and creates a fresh virtual car. An existing manager receives the new virtual
		// car through OnOperationParam instead of being rebuilt. The virtual car is then
		// registered for position sync and given a new CarAIOperation.
		if (m_CarEventLogic.CarData.ownerid == CoreGame.Instance.ClientPlayerInstance.playerID) {
			if (m_CarEventLogic.CarData.ai != 0) {
				if(!m_CarEventLogic.m_CarDeath)
				{
					CarGameObj.SetActive(true);
				}
				m_VirtualCarMove = CreateVirualCar (playerId, CarGameObj);
				if (m_CarOperationMgr == null) {
					m_CarOperationMgr = new CarOperationMgr (this, m_CarEventLogic.CarData, m_VirtualCarMove);
				} else {
					m_CarOperationMgr.OnOperationParam (m_CarEventLogic.CarData, m_VirtualCarMove);
				}
				m_VirtualCarMove.Init (m_CarEventLogic,m_CarOperationMgr);
				ClientNetWork.Instance()._synPosLst.Add (m_VirtualCarMove);
				m_CarAIOperation = new CarAIOperation (m_CarOperationMgr, m_VirtualCarMove);
			}
		}
	}

	/// <summary>
	/// The order matters: the manager takes the virtual car, and Init needs both the logic and the
	/// manager. The virtual car then joins ClientNetWork's _synPosLst, which RemoveSynLst undoes.
	/// </summary>
	void OnCommonConstructor(BattleCarData _battledata)
	{
		m_VirtualCarMove = CreateVirualCar (_battledata.playerid, CarGameObj);
		m_CarOperationMgr = new CarOperationMgr (this, m_CarEventLogic.CarData, m_VirtualCarMove);
		m_VirtualCarMove.Init (m_CarEventLogic,m_CarOperationMgr);
		ClientNetWork.Instance()._synPosLst.Add (m_VirtualCarMove);
	}

    /// <summary>
    /// Removes the syn lst.
    /// </summary>
    public void RemoveSynLst()
    {
        ClientNetWork.Instance()._synPosLst.Remove(m_VirtualCarMove);
    }

	/// <summary>
	/// Only the owner controller gets its own OnDestroy call. Taking the virtual car out of
	/// _synPosLst is done separately, by RemoveSynLst.
	/// </summary>
	public void OnDestroy()
	{
		m_VirtualCarMove = null;
		m_CarOperationMgr = null;
		m_CarAIOperation = null;
		if(m_CarOwner != null)
		{
			m_CarOwner.OnDestroy();
			m_CarOwner = null;
		}
	}

	void OnReferenceUpdate()
	{
		// Each helper is updated only if it exists, so the same call serves local, AI and remote
		// cars. m_VirtualCar_Stop is passed through to the manager.
		if (m_CarOperationMgr != null)
		{
            m_CarOperationMgr.OnUpdate(m_VirtualCar_Stop);
		}
		if (m_VirtualCarMove != null) {
			m_VirtualCarMove.OnUpdate ();
		}
		if (m_CarAIOperation != null) {
			m_CarAIOperation.Update ();
		}
		if (m_CarOwner != null){
			m_CarOwner.OnUpdate();
		}
	}

	public void Update()
	{
		// Runs before the death check, so the death jump keeps animating after m_CarDeath is set.
		// The later steps depend on their order: sinking sets the height, the rotation eases, the
		// helpers clamp height and tilt, UpdateMove smooths toward the target, and the motion
		// checks compare with the last frame.
		OnPlayCarJump ();
		if (m_CarEventLogic.m_CarDeath)
			return;
		UpdateDownMove ();
		UpdateRotation ();
		UpdatePositionRotation ();
		UpdateMove ();
		UpdateCarMotionState ();
		OnReferenceUpdate ();
	}

	public void LateUpdate()
	{
		if (m_CarEventLogic.m_CarDeath)
			return;
		if (m_CarOwner != null) {
			m_CarOwner.OnCameraLateUpdate ();
		}
	}

	/// <summary>
	/// Sinking advances per frame, not per second. The speed grows by 0.2 each frame and the height
	/// falls by the speed: -0.2, -0.6, then -1.2 on the third frame.
	/// </summary>
	float _DownSpeed= 0f;
	float _DownAccelerated =0.2f;
	float _DownPosition_y =0f;
	/// <summary>
	/// 落水下沉
	/// </summary>
	void UpdateDownMove()
	{
		if (_bDownMove)
		{
			_DownSpeed +=_DownAccelerated;
			_DownPosition_y = _DownPosition_y - _DownSpeed;
			SetPosition_Y(false,_DownPosition_y);
			// The sink ends once the height is one unit below the common height, which is the
			// third frame if the common height is 0. Setting _resurgenceTime blocks SetDropWater
			// for one second.
			if(_DownPosition_y < CommonDefines._carposition_y-1f)
			{
				_DownSpeed= 0f;
				_bDownMove =false;
				_DownPosition_y = 0f;
				_resurgenceTime = Time.time + 1f;
				//防止掉落水中后被杀死算到最后一攻击者
				int killerId = 0;
				// The last attacker is credited only if it hit within 3 seconds of real time and
				// has a nonzero id. A hit at 10.0 s with the sink ending at 12.5 s credits it; an
				// end at 13.1 s sends 0.
				if((Time.realtimeSinceStartup - m_CarEventLogic._LastAttackTime) <= 3f && m_CarEventLogic._LastAttackID !=0)
				{
					killerId =m_CarEventLogic._LastAttackID;
				}
				m_CarEventLogic.OnSendCarDie (killerId);
				// Hides the real and virtual cars after the death message has been sent.
				OnBeforeHide();
			}
			// The splash plays once per sink, because SetDropWater sets _bShowEffect and this
			// clears it. The effect is placed at y 0 under the car.
			if(_DownPosition_y <CommonDefines._carposition_y&&_bShowEffect)
			{
				EffectMgr.Instance().PlayBattleEffect(SingletonTable<EffectDataManager>.Instance.GetItem(305).ResourceName, new Vector3(CarGameObj.transform.position.x
					,0f , CarGameObj.transform.position.z),1f, null, null);
				BattleSoundManager.Play_Drowning_Sound();
				_bShowEffect = false;
			}
		}
	}

	bool _bDownMove =false;
	bool _bShowEffect =false;
	bool bAboveLayer= false;
	bool _DropWater = false;
	/// <summary>
	/// Ignored for one second after a respawn or a finished sink, and while the car is above a
	/// layer. _DropWater stays true until OnResurgence, even when bDrop is false; only _bDownMove
	/// follows bDrop.
	/// </summary>
	public void SetDropWater(bool bDrop)
	{
		if (Time.time < _resurgenceTime) return;
		if (bAboveLayer) {
			return;
		}
		_DropWater = true;
		_bDownMove = bDrop;
		_bShowEffect = true;
	}


	public void SetbAboveLayer(bool aboveLayer)
	{
		bAboveLayer = aboveLayer;
	}

	public bool bDropWater
	{
		get { return _DropWater; }
	}

	/// <summary>
	/// 旋转位置对应三轴更新
	/// </summary>
	void UpdatePositionRotation()
	{
		// Clamps the height with the current _carposition_y, then eases that value, then removes
		// pitch and roll.
		UpdatePosition ();
		UpdatePosition_Y ();
		UpdateRotationXZ ();
	}


	#region 偏移量Xz更新
	/// <summary>
	/// True when the car moves within 90 degrees of its facing, or when it barely moves at all.
	/// </summary>
	public bool bForward { get; private set; }
	Vector3 movedir = Vector3.zero;
	Vector3 lastPosition = Vector3.zero;
	bool lastbForward = false;
	bool _lastStartReverse = false;
	Vector3 _movevel;
	Vector3 _lastposition;
	bool bstartmove = true;
	bool bstopmove = true;

	/// <summary>
	/// Events fire only on an edge. OnCarStop fires once when the frame's displacement drops under
	/// 0.02 units, and OnCarStartMove fires once when it rises again; each flag re-arms the other.
	/// Both flags start true, so the first frame fires whichever event matches.
	/// </summary>
	void UpdateCarMotionState()
	{
		UpdateFrontBack ();
		_movevel = CarGameObj.transform.position - _lastposition;
		float movedistance = Vector3.Distance (_movevel, Vector3.zero);
		if (movedistance < 0.02f)
		{
			if (bstopmove) {
				OnCarStop ();
				bstopmove = false;
			}
			bstartmove = true;
		}
		else
		{
			if (bstartmove) {
				OnCarStartMove ();
				bstartmove = false;
			}
			bstopmove = true;
		}
		_lastposition = CarGameObj.transform.position;
	}

	void UpdateFrontBack()
	{
		// Uses its own lastPosition and a 0.01 threshold, separate from UpdateCarMotionState. An
		// event fires only when the direction flips. lastbForward starts false, so the first
		// forward frame raises OnCarStartForward.
		movedir = CarGameObj.transform.position - lastPosition;
		if (movedir.magnitude < 0.01f)
		{
			bForward = true;
		}else
		if (Vector3.Angle(movedir, CarGameObj.transform.forward) <= 90)
		{
			bForward = true;
		}else
		{
			bForward = false;
		}
		if (bForward != lastbForward)
		{
			lastbForward = bForward;
			if (lastbForward){
				OnCarStartForward ();
			}else{
				OnCarStartBack ();
			}
		}
		lastPosition = CarGameObj.transform.position;
	}

	public void OnCarStartMove()
	{
		m_CarEventLogic.OnCarStartMove ();
	}

	public void OnCarStop()
	{
		m_CarEventLogic.OnCarStop ();
		// The manager is told about stops too, but only when one exists.
		if (m_CarOperationMgr != null) {
			m_CarOperationMgr.OnCarStop ();
		}
	}

	public void OnCarStartForward()
	{
		m_CarEventLogic.OnCarStartForward ();
	}

	public void OnCarStartBack()
	{
		m_CarEventLogic.OnCarStartBack ();
	}

	/// <summary>
	/// Death-jump tuning. velvalue starts at maxvel 20 and loses 80 per second, so the car rises
	/// for 0.25 s and falls for 0.25 s. The jump ends once velvalue drops below -20, after a peak
	/// about 20·0.25/2 = 2.5 above the common height.
	/// </summary>
	float decelerateValue = 80f;//减速突变值
	float maxvel = 20.0f;
	float velvalue = 20.0f;
	bool bCarJump = false;
	Vector3 transformposition = Vector3.zero;

	System.Action OnDeathCallBack;

	/// <summary>
	/// The callback is stored and run once, when the jump ends.
	/// </summary>
	public void SetPlayJump(System.Action CallBack)
	{
		bCarJump = true;
		OnDeathCallBack = CallBack;
	}

	void OnPlayCarJump()
	{
		if (bCarJump == false)
			return;
		if (CarGameObj == null)
		{
			return;
		}
		// While rising, the car pitches about its right axis at maxvel degrees per second, and the
		// opposite way while falling. SetRotationXZ(false) keeps UpdateRotationXZ from undoing
		// that pitch. The final branch restores height and tilt control, resets velvalue for the
		// next jump, runs the callback once and clears it.
		if (velvalue >= 0 && velvalue <= maxvel) {
			velvalue -= decelerateValue * Time.deltaTime;
			float_y += velvalue * Time.deltaTime;
			SetPosition_Y(false,CommonDefines._carposition_y+float_y);
			SetRotationXZ(false);
			CarGameObj.transform.Rotate(CarGameObj.transform.right,maxvel * Time.deltaTime, Space.Self);
			UpdatePosition();
		} 
		else if (velvalue < 0 && velvalue >= -maxvel) {
			velvalue -= decelerateValue * Time.deltaTime;
			float_y += velvalue * Time.deltaTime;
			SetPosition_Y(false,CommonDefines._carposition_y+float_y);
			SetRotationXZ(false);
			CarGameObj.transform.Rotate(CarGameObj.transform.right,-maxvel * Time.deltaTime, Space.Self);
			UpdatePosition();
		} 
		else 
		{
			BattleSoundManager.Play_DieRole_Sound(playerId);
			velvalue = maxvel;
			SetPosition_Y(true);
			SetRotationXZ(true);
			if(OnDeathCallBack != null)
			{
				OnDeathCallBack();
				OnDeathCallBack = null;
			}
			bCarJump = false;
		}
	}

	void UpdatePosition()
	{
		// Keeps x and z and replaces y with _carposition_y. transformposition is also the start
		// point UpdateMove smooths from.
		if (CarGameObj != null)
		{
			transformposition.x = CarGameObj.transform.position.x;
			transformposition.y = _carposition_y;
			transformposition.z = CarGameObj.transform.position.z;
			CarGameObj.transform.position = transformposition;
		}
	}

	/// <summary>
	/// While bCommonent is true, UpdatePosition_Y eases _carposition_y toward the common height.
	/// </summary>
	bool bCommonent =true;
	float vel = 0;
	float float_y = 0f;
	/// <summary>
	/// Y平滑回归公共值
	/// </summary>
	void UpdatePosition_Y()
	{
		if (bCommonent)
		{
			// Snaps to the common height once within 0.5 units, then stops easing until
			// SetPosition_Y(true) turns it back on. A height of 3.0 with a common height of 0
			// eases down, then jumps to 0 once it is under 0.5.
			if(Mathf.Abs(_carposition_y-CommonDefines._carposition_y) < 0.5f)
			{
				_carposition_y = CommonDefines._carposition_y;
				bCommonent = false;
			}
			else
			{
				_carposition_y = Mathf.SmoothDamp (_carposition_y,CommonDefines._carposition_y,ref vel,Time.deltaTime *4);
			}
		}
	}
		
	/// <summary>
	/// 设置Y坐标
	/// </summary>
	/// <param name="value">Value.</param>
	public void SetPosition_Y(bool bCommon,float value = 0f)
	{
		// true returns height control to UpdatePosition_Y, takes one SmoothDamp step now and puts
		// the virtual car straight at the common height. false fixes both cars at value and stops
		// easing until true is passed again.
		bCommonent = bCommon;
		if (bCommon) {
			_carposition_y = Mathf.SmoothDamp (_carposition_y,CommonDefines._carposition_y,ref vel,Time.deltaTime *4);
			if (m_VirtualCarMove != null) {
				m_VirtualCarMove.SetPosition_Y (CommonDefines._carposition_y);
			}
		} else {
			_carposition_y = value;
			if (m_VirtualCarMove != null) {
				m_VirtualCarMove.SetPosition_Y (_carposition_y);
			}
		}
	}
	#endregion

	#region 旋转更新
	Vector3 transformrotation = Vector3.zero;
	bool bRotateCommonent = true;
	void UpdateRotationXZ()
	{
		// Keeps the yaw and zeroes pitch and roll while enabled.
		if (bRotateCommonent && CarGameObj != null)
		{
			transformrotation.x = 0f;
			transformrotation.y = CarGameObj.transform.eulerAngles.y;
			transformrotation.z =0f;
			CarGameObj.transform.rotation =Quaternion.Euler(transformrotation);
		}
	}

	/// <summary>
	/// 设置XZ旋转
	/// </summary>
	/// <param name="bCommon">If set to <c>true</c> b common.</param>
	public void SetRotationXZ(bool bCommon)
	{
		bRotateCommonent = bCommon;
	}
	#endregion
	#region 车体位移
	float AngleCoefficient = 10f;

	Vector3 m_ReceivePosition;
	float m_ReceiveAngle ;
	/// <summary>
	/// Stores the network target that UpdateRotation and UpdateMove ease toward. The first call
	/// turns UpdateMove on.
	/// </summary>
	public void SetPosition(Vector3 value,float valueA)
	{
		if (!alreadyMove) {
            alreadyMove = true;
		}
		m_ReceivePosition = value;
		m_ReceiveAngle = valueA;
	}
	/// <summary>
	/// 姿态旋转更新
	/// </summary>
	void UpdateRotation()
    {
		// Skipped for the local player's own car, so only other cars are turned toward the
		// received angle.
		if (playerId == CoreGame.Instance.ClientPlayerInstance.playerID) {
			return;
		}
		Quaternion targetrotation = Quaternion.Euler (new Vector3 (0, m_ReceiveAngle, 0));
		// The Slerp factor is deltaTime·10, so at 60 fps each frame covers about a sixth of the
		// remaining angle.
		CarGameObj.transform.rotation = Quaternion.Slerp(CarGameObj.transform.rotation, targetrotation, Time.deltaTime *AngleCoefficient);
	}

	public void ReceiveLocalRotation(Quaternion rotation)
	{
		CarGameObj.transform.rotation = rotation;
	}

    /// <summary>
    /// 车位移更新
    /// </summary>
    Vector3 SmoothDampvelocity = Vector3.zero;
	/// <summary>
	/// The gap between wall-stay checks, counted in frames of the current deltaTime.
	/// </summary>
	int _pixtime = 20;
    Vector3 _Birthposition = Vector3.zero;
    Vector3 _Birthrotation = Vector3.zero;
    Vector3 moveposition;
	float _delaytime = 0f;
	public Vector3 CurrVelocity { get; private set;}
	public Vector3 CurrVelDirection { get; private set;}
	public void UpdateMove()
	{
		// Nothing moves before the first SetPosition call or while a tornado holds the car.
		if (!alreadyMove) return;
		if(bTornado) return;
		// While the manager reports IsImpactEnd, the target is pinned to the current position and
		// CurrVelocity reports TranslateVelocity. Smoothing resumes after two (_RecvRate +
		// deltaTime) periods; with _RecvRate 0.1 at 60 fps that is about 0.233 s.
		if (m_CarOperationMgr != null && m_CarOperationMgr.IsImpactEnd) {
			_delaytime =Time.time + (CommonDefines._RecvRate + Time.deltaTime) * 2;
			m_ReceivePosition = CarGameObj.transform.position;
			CurrVelocity = TranslateVelocity;
			return;
		}
		
		if(Time.time > _delaytime)
		{
			m_ReceivePosition.y = _carposition_y;
			// Smooths from the height-clamped position toward the target with a smooth time of
			// deltaTime·5. SmoothDampvelocity carries over between frames and also feeds
			// CurrVelocity and the animations; during the delay it keeps its last value.
			moveposition = Vector3.SmoothDamp(transformposition,m_ReceivePosition,ref SmoothDampvelocity,Time.deltaTime * 5);
			CarGameObj.transform.position = moveposition;
		}

		CurrVelDirection = SmoothDampvelocity.normalized;
		CurrVelocity = SmoothDampvelocity;
		PlayAnimator (SmoothDampvelocity);
	}

    bool TyrePrintingissevere = false;
    void PlayAnimator(Vector3 currvelocity)
    {
		// A speed of 0.01 or less resets the pose. A velocity more than 90 degrees from forward
		// picks a lean from its angle to the right axis: under 80 right, over 100 left, otherwise
		// neutral.
		float anglevalue = Vector3.Angle (currvelocity, CarGameObj.transform.forward);
		float movevel = currvelocity.magnitude;
		if(movevel <= 0.01f)
		{
			m_CarEventLogic.ToInitial();
			return;
		}
        if (anglevalue > 90.0f)
        {
            float _vLocal = Vector3.Angle(currvelocity, CarGameObj.transform.right);
            if (_vLocal < 80.0f)
            {
                m_CarEventLogic.ToRight();
            }
            else if (_vLocal > 100.0f)
            {
                m_CarEventLogic.ToLeft();
            }
            else
            {
                m_CarEventLogic.ToInitial();
            }
			// Tyre sound plays when the car reverses between 90 and 135 degrees with speed + 1
			// above basespeed. With basespeed 10, a speed of 9.5 at 120 degrees qualifies.
			TyrePrintingissevere = (anglevalue < 135 && movevel +1 > m_CarEventLogic.CarData.basespeed);
			OnPlaySound(TyrePrintingissevere);
        }
        else
        {
            m_CarEventLogic.ToInitial();
			// When moving forward, the sound plays past 45 degrees under the same speed rule.
			TyrePrintingissevere = (anglevalue > 45 && movevel +1 > m_CarEventLogic.CarData.basespeed);
			OnPlaySound(TyrePrintingissevere);
        }
    }

	void OnPlaySound(bool bTurn)
	{
		// Sounds play only for the local player's car.
		if (playerId != CoreGame.Instance.ClientPlayerInstance.playerID)
			return;
		if (bTurn)
		{
			BattleSoundManager.Play_Turn_Sound();
		}else
		{
			BattleSoundManager.Stop_Turn_Sound();
		}
	}

    /// <summary>
    /// 碰撞时判断方向
    /// </summary>
    /// <param name="point">Point.</param>
    /// <param name="transf">Transf.</param>
    short ImpactSideFace(Vector3 point,Transform transf)
    {
        // Returns 1 when the contact point lies under 90 degrees from the right axis, and -1
        // otherwise, including exactly 90.
        short _side = 0;
        Vector3 dir = point - transf.position;
        float angle = Vector3.Angle(dir, transf.right);
        if (angle < 90)
        {
            _side = 1;
        }
        else
        {
            _side = -1;
        }
        return _side;
    }

    /// <summary>
    /// 碰撞点位置
    /// </summary>
    /// <returns>The locationplay.</returns>
    /// <param name="point">Position.</param>
    /// <param name="transf">Transf.</param>
    short ImpactlocationPlay(Vector3 point, Transform transf)
    {
        // Sectors by angle from forward: front under 60, middle from 60 to 120, rear beyond that.
        // Each sector also starts its matching reaction animation.
        short _value = 0;
		Vector3 dir = point - transf.position;
		float angle = Vector3.Angle(dir, transf.forward);
		if (angle > 0 && angle < 60)
        {
            //车头
            _value = 1;
			m_CarEventLogic.ToForerake();
        }
		else if (angle >= 60 && angle <= 120)
        {
            //车中
            _value = 2;
			m_CarEventLogic.ToSloshing();
        }
        else
        {
            //车尾
            _value = 3;
			m_CarEventLogic.ToHypsokinesis();
        }
        return _value;
    }

    /// <summary>
    /// Set by SetTranslateMove and reported as CurrVelocity while an impact is ending.
    /// </summary>
    private Vector3 TranslateVelocity =Vector3.zero;
    /// <summary>
    /// 碰撞开始前触发
    /// </summary>
    /// <param name="transf">Transf.</param>
    private Vector3 Getimpactdirection(Vector3 point, Transform transf)
    {
        // Points from the contact point to the car centre, the push-away direction, without
        // normalizing it.
        return transf.position - point;
    }

	private Vector3 GetMovedirection(Transform transf,bool bforward)
	{
		return bforward ? transf.forward : -transf.forward;
	}

 	/// <summary>
 	/// While true, UpdateMove is skipped.
 	/// </summary>
 	public bool bTornado=false;

	float _CollisionTime = 0f;
	int _StayCount= 0;

	public void OnCollisionEnter(Collision collision)
	{
		if (m_CarOperationMgr == null)
			return;
        // Resets the stay counter and schedules the first stay check 20 frames' worth of time
        // ahead.
        OnBeforeCollisionEnter(collision);
		_StayCount = 0;
        OnDetectionCollision(collision);
    	_CollisionTime = Time.time + _pixtime * Time.deltaTime;
	}

	public void OnCollisionStay(Collision collision)
    {
        if (m_CarOperationMgr == null)
            return;
        // In each window, a car still touching a Wall gets the full wall response again. Three
        // such checks after one enter, about 60 frames, send a death message with killer 0.
        if (Time.time > _CollisionTime)
		{
			if(collision.gameObject.CompareTag("Wall"))
			{
				OnDetectionCollision(collision);
				_StayCount++;
				if (_StayCount >= 3)
				{
					NetRequest.Send_Cardie_Msg(playerId, 0);
					_StayCount = 0;
				}
			}
			_CollisionTime = Time.time + _pixtime * Time.deltaTime;
		}
    }

    void OnDetectionCollision(Collision collision)
    {
        Vector3 v3 = Vector3.zero ;
		// Uses the first contact point, or the origin if there are no contacts.
		if(collision.contacts != null && collision.contacts.Length >0)
		{
			ContactPoint contactPoint = collision.contacts[0];
			v3 = contactPoint.point;
		}
		// Keeps the impact speed in vel for the effect thresholds below.
		vel = CurrVelocity.magnitude;
        var carCtrl = collision.transform.GetComponent<CarEvent>();
        Vector3 samevelflick = Getimpactdirection(v3, CarGameObj.transform);
        if (carCtrl != null)
        {
            CarCollisionResult(carCtrl, samevelflick, v3);
        }
        else
        {
            OtherCollisionResult(collision, v3);
            if (m_CarAIOperation != null)
            {
                m_CarAIOperation.OnCollisionEnter();
            }
        }
    }
	/// <summary>
	/// 撞物体
	/// </summary>
	/// <param name="collision">碰撞对象</param>
	/// <param name="v3">碰撞点</param>
	void OtherCollisionResult(Collision collision, Vector3 v3)
	{
		// A wall passes -1 to SetImpactForceMove, and skill hits and other objects pass -2; car
		// hits pass the other player's id. The hit effect plays only above basespeed + 3.
		if (collision.gameObject.CompareTag("Wall"))
		{
			DealAiReverse();
            m_CarOperationMgr.SetImpactForceMove(-1, SmoothDampvelocity, CurrVelDirection);
			if(playerId == CoreGame.Instance.ClientPlayerInstance.playerID)
			{
				BattleSoundManager.Play_Attack_Level1_Sound();
			}
			Collision_Injured(CarGameObj);
			if (vel > m_CarEventLogic.CarData.basespeed +3) {
				Play_Collision_Car_Effect(v3);
			}
            OnPhoneVibrates();
		} else if (collision.gameObject.CompareTag("Water"))
        {
            //撞到水面不处理
		}else if (collision.gameObject.CompareTag("skillattack"))//碰撞技能
		{
			HotDogSkillAttack _hotdogSkillAttack = collision.gameObject.GetComponent<HotDogSkillAttack>();
			if (_hotdogSkillAttack == null)
			{
				return ;
			}
			//防止碰撞到自身的激光
			if(_hotdogSkillAttack.player == null || _hotdogSkillAttack.player.CarData == null ||_hotdogSkillAttack.player.CarData.playerid == playerId)
			{
				return;
			}
			m_CarOperationMgr.SetImpactForceMove(-2,SmoothDampvelocity,CurrVelDirection);
			Play_Collision_Car_Effect(v3);
		}
        else
		{
            m_CarOperationMgr.SetImpactForceMove(-2, SmoothDampvelocity, CurrVelDirection);
            Collision_Injured(CarGameObj);
			if (vel > m_CarEventLogic.CarData.basespeed +3) {
				Play_Collision_Car_Effect(v3);
			}
            OnPhoneVibrates();
		}
	}

	void CarCollisionResult(CarEvent carCtrl, Vector3 samevelflick, Vector3 contacts0)
    {
        // Another car that has no behaviour attached is ignored.
        if (carCtrl.m_CarBehaviour == null)
        {
            return;
        }
		//碰撞术语位置
		short _ImpactSimulation = ImpactlocationPlay(contacts0,CarGameObj.transform);
		short _ImpactSideFace = ImpactSideFace(contacts0,CarGameObj.transform);
        //其他角色信息
        m_CarOperationMgr.SetImpactForceMove(carCtrl.m_CarBehaviour.playerId,CurrVelocity,GetMovedirection(CarGameObj.transform,bForward),carCtrl.m_CarBehaviour.CurrVelocity,GetMovedirection(carCtrl.m_CarBehaviour.CarGameObj.transform , carCtrl.m_CarBehaviour.bForward),samevelflick ,_ImpactSimulation,_ImpactSideFace);
        //计算伤害
        CalculateHurtToEnemy(carCtrl.m_CarBehaviour.playerId,CoreGame.Instance.GameLogicInstance.GetCar(carCtrl.m_CarBehaviour.playerId).CarData.team);
        // Recorded so a drowning within 3 seconds credits this car.
        m_CarEventLogic.SetLastAttackInfo(carCtrl.m_CarBehaviour.playerId, Time.realtimeSinceStartup);
		if (vel > m_CarEventLogic.CarData.basespeed +3) {
			Play_Collision_Car_Effect(contacts0);
		}
		if(playerId == CoreGame.Instance.ClientPlayerInstance.playerID)
		{
			BattleSoundManager.Play_Attack_Level2_Sound();
		}
        OnPhoneVibrates();
    }

    /// <summary>
    /// 碰撞结束后触发
    /// </summary>
    /// <param name="value">Value.</param>
	public void SetTranslateMove(Vector3 value, Vector3 impactdirection)
    {
		// Moves the car by value per second for this frame. The stored TranslateVelocity is at
		// least basespeed: a shorter value is replaced by impactdirection·basespeed, so with
		// basespeed 8 a length-5 value gives impactdirection·8.
		CarGameObj.transform.Translate (Time.deltaTime * value, Space.World);
		CurrVelDirection = impactdirection;
		if (Vector3.Distance (value, Vector3.zero) >= m_CarEventLogic.CarData.basespeed) {
			TranslateVelocity = value;
		} else {
			TranslateVelocity =impactdirection * m_CarEventLogic.CarData.basespeed;
		}
    }

	#region 手机震动
	public void OnPhoneVibrates()
	{
		// Vibrates only for the local player's car, and only when shocksetup is exactly 1.
		if (playerId == CoreGame.Instance.ClientPlayerInstance.playerID && CoreGame.Instance.ClientPlayerInstance.shocksetup == 1f) {
			//1震动开启 0震动关闭
			Handheld.Vibrate ();
		}
	}
	#endregion
	/// <summary>
	/// 碰撞道具破坏成功
	/// </summary>
	/// <param name="collision">Collision.</param>
	void Play_CollisionDestruction(Collision collision)
	{
		// The id is the second part of the object name split on '_', so "Box_12" gives 12. A
		// message is sent only once guidance has stopped.
		string[] strs = collision.gameObject.name.Split ('_');
		int id = int.Parse (strs [1]);
		if (playerId == CoreGame.Instance.ClientPlayerInstance.playerID) {
			if (UIGuidanceMgr.StopGuidance) {
				NetRequest.Send_CollisionDestruction_Msg (id,CarGameObj.transform.position.x,CarGameObj.transform.position.y,CarGameObj.transform.position.z);
			}
			BattleSoundManager.Play_CollisionItem_Sound ();
		}

	}
	void Play_Collision_Car_Effect(Vector3 v3)
	{
		var effectdata = SingletonTable<EffectDataManager>.Instance.GetItem (309);
		EffectMgr.Instance ().PlayBattleEffect (effectdata.ResourceName, v3, 2f, null, null);
	}

    //根据攻击的角色id和本角色的阵营判断是否为带角色伤害
    //means没有阵营时传0
    void CalculateHurtToEnemy(int _playerid, int _teamId)
    {
        // Damage applies only when the manager marks the hit as a normal attack; otherwise only
        // the being-hit sound plays.
        if (m_CarOperationMgr.bNormalAttack)
        {
            BattleSoundManager.Play_AttackRole_Sound(playerId);
            m_CarEventLogic.CalculateHurtToEnemy(_playerid);
        }
        else
        {
            BattleSoundManager.Play_BeAttackRole_Sound(playerId);
        }
    }
	/// <summary>
	/// 碰撞受伤
	/// </summary>
	void Collision_Injured(GameObject obj)
    {
		if (playerId == CoreGame.Instance.ClientPlayerInstance.playerID) {
			BattleSoundManager.Play_Attack_Level1_Sound();
			// Sends -1 as the id along with the car's position, unlike prop hits, which send the
			// parsed id.
			NetRequest.Send_CollisionDestruction_Msg(-1,obj.transform.position.x,obj.transform.position.y,obj.transform.position.z);
		}	
	}
	//AI碰撞
	void DealAiReverse()
	{
		if (m_CarAIOperation != null) {
		}
	}

	/// <summary>
	/// 冲刺开始
	/// </summary>
	public void OnSprintStart()
	{
		//加速动画
		m_CarEventLogic.OnSprintStart ();
		if (m_CarOwner != null) {
			m_CarOwner.OnBeforeSprintStart ();
		}
	}
	/// <summary>
	/// 冲刺结束
	/// </summary>
	public void OnSprintFinish()
	{
		//加速动画
		m_CarEventLogic.OnSprintFinish ();
		if (m_CarOwner != null){
			m_CarOwner.OnBeforeSprintFinish ();
		}
		// Resets the aim direction on the virtual car after sprinting, when a virtual car exists.
		if (m_VirtualCarMove != null) {
			m_VirtualCarMove.OnResetAimDirection();
		}

	}
	/// <summary>
	/// 玩家摇杆操作
	/// </summary>
	/// <param name="angle">Angle.</param>
	/// <param name="bDragEnd">If set to <c>true</c> b drag end.</param>
	public void OnJoystick(float angle, bool bDragEnd)
	{
		if (m_CarOwner != null) {
			m_CarOwner.OnJoystick (angle, bDragEnd);
		}
	}
	/// <summary>
	/// 碰撞之前处理
	/// </summary>
	/// <param name="collision">Collision.</param>
	public void OnBeforeCollisionEnter(Collision collision)
	{
		if (m_CarOwner != null) {
			m_CarOwner.OnBeforeCollisionEnter (collision);
		}
	}
	/// <summary>
	/// 碰撞时处理
	/// </summary>
	/// <param name="selfVelocity">Self velocity.</param>
	/// <param name="selfDirection">Self direction.</param>
	public void UpdateReceiveImpact( Vector3 selfVelocity,Vector3 selfDirection)
	{
		if (m_CarOwner != null) {
			m_CarOwner.UpdateReceiveImpact (selfVelocity, selfDirection);
		}
	}
	
	/// <summary>
	/// 拾取宝石
	/// </summary>
	/// <param name="col">Col.</param>
	public void OnTriggerEnterGemstone(Collider col)
	{
		if (m_CarAIOperation != null) {
			m_CarAIOperation.OnTriggerEnterGemstone ();
		}
	}
	#endregion

    float _resurgenceTime = 0f;

    bool bResurgence = false;

    /// <summary>
    /// 复活
    /// </summary>
    /// <param name="pos_x">Position x.</param>
    /// <param name="pos_y">Position y.</param>
    /// <param name="pos_z">Position z.</param>
    /// <param name="angle">Angle.</param>
    public void OnResurgence(float pos_x, float pos_y, float pos_z, float angle)
    {
        // Blocks SetDropWater for one second. Clearing alreadyMove keeps the car at the spawn
        // point until a new position arrives.
        _resurgenceTime = Time.time + 1f;
        bResurgence = true;

        alreadyMove = false;
        _Birthposition.x = pos_x;
        // The height always comes from CommonDefines, not from pos_y.
        _Birthposition.y = CommonDefines._carposition_y;
        _Birthposition.z = pos_z;
        transformposition = _Birthposition;
        m_ReceivePosition = _Birthposition;
        CarGameObj.transform.position = _Birthposition;
        //没加载获取点位置中心旋转对准中心
        if (CoreGame.Instance.GameLogicInstance != null)
        {
            // Faces the map centre when game logic exists; otherwise the car uses the given yaw
            // angle.
            Vector3 pointCenter = CoreGame.Instance.GameLogicInstance.mapcenterpoint - _Birthposition;
            CarGameObj.transform.rotation = Quaternion.LookRotation(pointCenter);
        }
        else
        {
            _Birthrotation.x = 0f;
            _Birthrotation.y = angle;
            _Birthrotation.z = 0f;
            CarGameObj.transform.rotation = Quaternion.Euler(_Birthrotation);
        }
		this._carposition_y = CommonDefines._carposition_y;
        // Clearing the sync data on both cars keeps stale pre-death data from pulling the car away
        // from the spawn.
        lastsyndata = null;
        CarGameObj.SetActive(true);
        if (m_VirtualCarMove != null)
        {
            m_VirtualCarMove.SetPosition_Y(0f);
            m_VirtualCarMove.sendlastsyndata = null;
            m_VirtualCarMove.transform.position = _Birthposition;
            m_VirtualCarMove.transform.rotation = CarGameObj.transform.rotation;
            m_VirtualCarMove.gameObject.SetActive(true);
        }
        if (m_CarOperationMgr != null)
        {
            m_CarOperationMgr.SetCanOperation(true);
            // A revived car with a manager can act again, and the self-blast skill display is
            // reset to 0.
            UISingleton<BattleCtrl>.Instance.SetSelfBlastSkill(0);
        }
        if (m_CarOwner != null)
        {
            m_CarOwner.SetInitData();
        }
		// Clears the water flag set by SetDropWater.
		_DropWater = false;
    }
	/// <summary>
	/// Passed to the manager on every OnReferenceUpdate.
	/// </summary>
	public bool m_VirtualCar_Stop = false;

    /// <summary>
    /// 角色死亡调用
    /// </summary>
    public void OnBeforeHide()
    {
        // Hides both cars, resets the height and sync data, and resets the manager; OnResurgence
        // reverses these steps.
        CarGameObj.SetActive(false);
		this._carposition_y = CommonDefines._carposition_y;
		lastsyndata = null;
        if (m_VirtualCarMove != null)
        {
            m_VirtualCarMove.gameObject.SetActive(false);
            m_VirtualCarMove.SetPosition_Y(0f);
            m_VirtualCarMove.sendlastsyndata = null;
        }
        if (m_CarOperationMgr != null)
        {
            m_CarOperationMgr.ResetData();
        }
    }

    /// <summary>
    /// 路点计算得到夹角
    /// </summary>
    /// <param name="_targetdir">Angle a.</param>
    /// <param name="_targetrate">Angle b.</param>
    public void GetRotationParma(int _targetdir, float _targetrate)
    {
        UpdateRotationParma(_targetdir, _targetrate);
    }

    /// <summary>
    /// 路点方向变化速度比例计算
    /// </summary>
    /// <param name="_targetdir">Angle a.</param>
    /// <param name="_targetrate">Angle b.</param>
    protected virtual void UpdateRotationParma(int _targetdir, float _targetrate)
    {
        if (m_CarOperationMgr == null)
            return;
        // A _targetdir of 0 sets the velocity factor to 1. Otherwise, a _targetrate within ±45
        // uses OnSpeedRate and anything else slows to 0.8: 30 uses OnSpeedRate, while 60 or -45
        // gives 0.8.
        if (_targetdir == 0)
        {
            m_CarOperationMgr.SetVelocityToTarget(1f);
            return;
        }
        //在正确方向内
        if (_targetrate > -45f && _targetrate < 45f)
        {
            m_CarOperationMgr.OnSpeedRate();
        }
        else
        {
            m_CarOperationMgr.SetVelocityToTarget(0.8f);
        }
    }

	/// <summary>
	/// 最最后一秒有人在外面死，最后一击的人死亡结算
	/// </summary>
	public void SetDetectionOutside()
	{
        // Reports a death with killer 0.
        m_CarEventLogic.OnSendCarDie(0);
	}

    /// <summary>
    /// 引导复原
    /// </summary>
    /// <param name="position">Position.</param>
    /// <param name="angle">Angle.</param>
    public void SetGuideObjPosition(Vector3 position, float angle)
    {
        // Resets both cars and the smoothing base, target and velocity so that UpdateMove holds
        // the new spot, then clears the sync data. A virtual car must exist.
        Quaternion rotation = Quaternion.Euler(0f, angle, 0f);
        CarGameObj.transform.rotation = rotation;
        CarGameObj.transform.position = position;
        m_VirtualCarMove.transform.position = position;
        m_VirtualCarMove.transform.rotation = rotation;
        m_ReceivePosition = position;
        transformposition = position;
        SmoothDampvelocity = Vector3.zero;
        m_VirtualCarMove.sendlastsyndata = null;
        ClientNetWork.Instance().OnClearSyndata();
    }
}
