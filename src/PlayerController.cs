/// <summary>
/// Controls one rider, either the player or an AI, and registers it with PlayerManager in Awake.
/// Each frame getController ramps a normalized speed and steers, toward a jittered guide point for
/// AI or from tilt or keys for the player. It then pitches the body from ground heights sampled
/// ahead and behind and applies a velocity change toward the target speed. Pos triggers advance
/// checkpoint progress, and completion tags drive lap counting. The reset coroutine restores the
/// spawn pose and releases the rider after 4 s. PlayerManager supplies the pause flag, the player's
/// speed and the race time.
/// </summary>
public class PlayerController : UnityEngine.MonoBehaviour
{
	public bool isAI;
	public float angularDrag;
	public float power = 8f;
	public UnityEngine.AudioSource audioSource;
	public bool isAcc;
	public float speed;
	public int curRound;
	public int curRank;
	public UnityEngine.Texture2D[] textures;
	public UnityEngine.AudioSource winSnd;
	public UnityEngine.AudioSource lostSnd;
	private UnityEngine.Transform _transform;
	private UnityEngine.Vector3 _localPosition;
	private UnityEngine.Vector3 _localEulerAngle;
	/// <summary>
	/// Caps speed while isAcc is set. Otherwise _deSpeed (1) caps it.
	/// </summary>
	private float _maxSpeed = 1.8f;
	private float _deSpeed = 1f;
	private bool _start;
	private bool _grounded = true;
	private UnityEngine.Vector3 eulerAngle;
	private UnityEngine.Vector3 moveDirection;
	public float horiz;
	private UnityEngine.Vector3 _camePostion;
	private UnityEngine.Quaternion _cameRotation;
	private UnityEngine.Vector3 _nextPoint;
	private int _curPointIndex;
	private UnityEngine.GameObject _motor;
	private int _playerCount = 0;
	private UnityEngine.AnimationState _curAnimation;
	private float _costTime = 0;
	private float _totalTime = 0;
	/// <summary>
	/// Holds the duration of each finished lap, pushed by checkMission.
	/// </summary>
	private UnityScript.Lang.Array _costTimeArr;
	private int _index;
	/// <summary>
	/// Index of the last Pos checkpoint taken in order. It is reset to 0 at reset and after each
	/// counted lap.
	/// </summary>
	private int _curPos = 0;
	public string myName = string.Empty;
	private bool _isPlayFire = true;
	/// <summary>
	/// Records the completion tags crossed as "1" or "2" strings, in order. checkMission reads them
	/// in pairs.
	/// </summary>
	private UnityScript.Lang.Array _missionFlagArr;
	private float airTime = 0;
	private float h;
	private object lastDirection;
	private int forward;
	
	
	public void  Awake()
	{
		_transform = gameObject.transform;
		_motor = UnityEngine.GameObject.Find(@"Motor");
		_transform.rigidbody.angularDrag = angularDrag;
		_transform.rigidbody.centerOfMass = new UnityEngine.Vector3(0, 0, 0);
		// When addPlayer returns -1, _index keeps its current value.
		int index = PlayerManager.getInstance().addPlayer(_transform);
		_index = ((index != -1)?index:_index);
		if (!isAI) {
			myName = @"YOU";
			// selectCar is 1-based, so car 1 uses textures[0]. Each car step also adds 0.3 power;
			// for example, car 3 with power 8 gives 8.9.
			_motor.transform.FindChild("bike_crb").renderer.material.mainTexture = textures[Constant.selectCar - 1];
			if (null != audioSource && audioSource.isPlaying) {
				audioSource.Stop();
			}
			if (null == audioSource) {
				audioSource = ((UnityEngine.AudioSource) gameObject.GetComponent(typeof(UnityEngine.AudioSource)));
			}
			power = power + Constant.selectCar * 0.3f;
		} else {
			myName = Utils.getName();
			// AI riders get a random power in the range 3.5 to 8.5.
			power = UnityEngine.Random.Range(3.5f, 8.5f);
		}
		// reset restores the spawn pose saved here.
		_localPosition = _transform.position;
		_localEulerAngle = _transform.eulerAngles;
	}
	
	public void playFire()
	{
		// _isPlayFire starts true, so playFire does nothing until stopFire has run once. The flag
		// prevents the same type from being sent twice in a row.
		if (_isPlayFire) {
			return ;
		}
		UnityEngine.GameObject.Find(@"Fire").SendMessage(@"setCurType", 1);
		UnityEngine.GameObject.Find(@"ScreenLine").SendMessage(@"setCurType", 1);
		_isPlayFire = true;
	}
	
	public void stopFire()
	{
		if (!_isPlayFire) {
			return ;
		}
		UnityEngine.GameObject.Find(@"Fire").SendMessage(@"setCurType", 0);
		UnityEngine.GameObject.Find(@"ScreenLine").SendMessage(@"setCurType", 0);
		_isPlayFire = false;
	}
	
	public void  OnTriggerEnter(UnityEngine.Collider collision)
	{
		if (!isAI)
			print(string.Empty + @"currentPos:" + collision.gameObject.name);
		if (collision.gameObject.tag == Constant.MISSION_TAG) {
			// Only CompleteTag2 runs the lap check. CompleteTag1 just records the crossing.
			if (collision.gameObject.name == @"CompleteTag1") {
				_missionFlagArr.Push(@"1");
			} else if (collision.gameObject.name == @"CompleteTag2") {
				_missionFlagArr.Push(@"2");
				checkMission();
			}
		} else if (collision.gameObject.tag == Constant.POS_TAG) {
			string name = collision.gameObject.name;
			// The checkpoint number is the part of the name after its first four characters, and a
			// non-numeric rest makes Int32.Parse throw. Only the next checkpoint (current + 1)
			// counts, so skipped or repeated ones are ignored.
			string posNum = name.Substring(4, name.Length - 4);
			if (System.Int32.Parse(posNum) - _curPos != 1) {
				return ;
			}
			// An AI rider takes its next steering target each time it passes a checkpoint in
			// order.
			if (isAI)
				getNextPoint();
			_curPos = System.Int32.Parse(posNum);
		}
	}
	
	//检查玩家是否完成了该任务
	private void  checkMission()
	{
		// Flags are read in pairs from the start, with lap starting at 1. Each "12" adds a lap,
		// each "21" removes one, and an odd trailing flag is dropped. For example, 1,2,1,2 gives
		// lap 3.
		string tempMissionFlag = _missionFlagArr.Join(string.Empty);
		if (tempMissionFlag.Length < 2)
			return ;
		int strLength = tempMissionFlag.Length % 2 != 0?tempMissionFlag.Length - 1:tempMissionFlag.Length;
		int lap = 1;
		for (int i = 0; i < strLength; i += 2) {
			string one = tempMissionFlag.Substring(i, 2);
			//如果是顺向圈
			if (@"12" == one) {
				lap += 1;
			}
			//逆向取值
			else if (@"21" == one) {
				lap -= 1;
			}
		}
		// Only a lap exactly one above curRound counts, such as lap 2 while curRound is 1. The lap
		// time is the race time minus the sum of earlier laps.
		if (lap - curRound == 1) {
			_curPos = 0;
			//如果该任务的总圈数，就不再增加curRound，否则会出现小圈数
			if (curRound != (Constant.TOTAL_ROUND + 1))
				curRound = lap;
			//计算单圈用时
			_costTime = PlayerManager.getInstance().getCurTime() - _totalTime;
			// _totalTime now equals the race time. For example, at 95.0 after 40.0 of earlier
			// laps, 55.0 is pushed as this lap.
			_totalTime += _costTime;
			_costTimeArr.Push(_costTime);
			_costTime = 0;
			checkRoad();
		}
	}
	
	//检查玩家是否完成比赛
	private void  checkRoad()
	{
		// Reaching the last lap notifies the player's UI. Going past it, to TOTAL_ROUND + 1,
		// finishes the race for this rider.
		if (curRound == Constant.TOTAL_ROUND) {
			if (!isAI)
				MainGameUI.instance.lastLap();
		} else if (curRound == Constant.TOTAL_ROUND + 1) {
			missionComplete();
		}
	}
	
	public int getRound()
	{
		return curRound;
	}
	
	public int getCurPos()
	{
		return _curPos;
	}
	
	public float getNextPosDistance()
	{
		return GuidePointManager.getInstance().getNextPointDis(_curPos, _transform.position);
	}
	
	public void setRank(int pos)
	{
		curRank = pos;
	}
	
	//检查碰撞
	private void  OnCollisionEnter(UnityEngine.Collision collision)
	{
		// AI riders skip every effect here, and the player ignores contact with AI riders. An
		// obstacle sets the player speed to 0, and a wall cuts it by 10% for a non-AI rider.
		if (_transform.tag == Constant.ENEMY_TAG) {
			return ;
		} else if (_transform.tag == Constant.PLAYER_TAG) {
			if (collision.transform.tag == Constant.ENEMY_TAG) {
				return ;
			}
		}
		if (collision.transform.tag == Constant.OBSTACLE_TAG) {
			PlayerManager.getInstance().setPlayerSpeed(0);
		} else if (collision.transform.tag == Constant.WALL_TAG) {
			if (false == isAI) {
				PlayerManager.getInstance().setPlayerSpeed(PlayerManager.getInstance().getPlayerSpeed() * 0.9f);
			}
		}
	}
	
	private void  Death()
	{
		speed = 0;
	}
	
	private void  OnCollisionExit(UnityEngine.Collision collision)
	{
	}
	
	//碰撞进行中
	public void  OnCollisionStay(UnityEngine.Collision collision)
	{
		// Touching Road marks the rider grounded and clears airTime. An AI rider hitting a wall
		// faster than 5 units/s loses 10% speed on each physics step of contact.
		if (collision.transform.tag == Constant.ROAD_TAG) {
			_grounded = true;
			airTime = 0;
		} else if (collision.transform.tag == Constant.WALL_TAG) {
			if (collision.relativeVelocity.magnitude > 5 && isAI) {
				speed *= 0.9f;
			}
		}
	}
	
	//结束游戏
	private void  end()
	{
		_start = false;
	}
	
	//AI得到下一个点
	private void  getNextPoint()
	{
		// getPoint returns the point and an index that replaces _curPointIndex. The target is
		// offset randomly by up to 3 units in x and z on each call.
		_curPointIndex++;
		UnityScript.Lang.Array pointInfo = GuidePointManager.getInstance().getPoint(_curPointIndex);
		UnityEngine.Vector3 curPoint = ((UnityEngine.Vector3) pointInfo[0]);
		_nextPoint = curPoint + new UnityEngine.Vector3(UnityEngine.Random.Range(- 3f, 3f), 0, UnityEngine.Random.Range(- 3f, 3f));
		_curPointIndex = ((int) pointInfo[1]);
	}
	
	//获取当前的点和下一个点的方位
	public bool getDirection()
	{
		UnityScript.Lang.Array pointInfo = GuidePointManager.getInstance().getPoint(_curPos);
		UnityEngine.Vector3 curPoint = ((UnityEngine.Vector3) pointInfo[0]);
		// Returns true when the current checkpoint's guide point lies in front of the rider,
		// meaning the dot product with forward is positive.
		float f = UnityEngine.Vector3.Dot(_transform.forward, curPoint - _transform.localPosition);
		return f > 0;
	}
	
	//重置赛车数据
	public System.Collections.IEnumerator reset()
	{
		// Clears lap, rank, checkpoint and timing state, sleeps the rigidbody and puts the rider
		// back at its spawn pose.
		_start = false;
		speed = 0;
		curRound = 1;
		curRank = 1;
		_curPos = 0;
		_playerCount = PlayerManager.getInstance().getPlayerCount();
		_transform.rigidbody.Sleep();
		_costTime = 0;
		_totalTime = 0;
		_missionFlagArr = new UnityScript.Lang.Array();
		_costTimeArr = new UnityScript.Lang.Array();
		_transform.eulerAngles = _localEulerAngle;
		_transform.position = _localPosition;
		if (!isAI) {
			
			stopFire();
			try {
				// A failing animation call is logged so the rest of the reset still runs.
				_motor.animation.Play(@"upMotor");
			} catch (System.Exception e) {
				UnityEngine.Debug.Log(e);
			}
			// Both branches wait 4 s before setting _start. The AI branch also restarts from index
			// -1, so getNextPoint fetches point 0.
			yield return new UnityEngine.WaitForSeconds(4);
			_start = true;
		} else {
			yield return new UnityEngine.WaitForSeconds(4);
			_curPointIndex = -1;
			_transform.position = _localPosition;
			getNextPoint();
			_start = true;
		}
	}
	
	public void  playIdleAni()
	{
		_motor.animation.Play(@"idle");
	}
	
	public void  playStopAni()
	{
		_motor.animation.Stop();
	}
	
	private System.Collections.IEnumerator updateTime()
	{
		// Adds 0.01 after each 0.01 s wait, and stops once the rider is stopped or the game is
		// paused.
		while (_start && !PlayerManager.getInstance().isPause) {
			_costTime += 0.01f;
			yield return new UnityEngine.WaitForSeconds(0.01f);
		}
	}
	
	public void  adjustPower()
	{
		//调整AI赛车的动力
		if (isAI) {
			// AI riders ahead of the player (by lap, then checkpoint) lose power and riders behind
			// gain it, scaled by the size of the checkpoint gap. Power below 6 is re-rolled to
			// between 5 and 8.
			if ((curRound > PlayerManager.getInstance().getPlayerRound()) || (curRound == PlayerManager.getInstance().getPlayerRound() && _curPos > PlayerManager.getInstance().getPlayerPos())) {
				// For example, an AI rider 3 checkpoints ahead loses between 1.5 and 3 power.
				power -= UnityEngine.Random.Range(0.5f, 1f) * System.Math.Abs(_curPos - PlayerManager.getInstance().getPlayerPos());
				if (power < 6f) {
					power = UnityEngine.Random.Range(5f, 8f);
				}
			} else if ((curRound < PlayerManager.getInstance().getPlayerRound()) || (_curPos < PlayerManager.getInstance().getPlayerPos())) {
				// For example, an AI rider 2 checkpoints behind gains between 1 and 2 power. A tie
				// on both lap and checkpoint falls through to a fresh roll between 5 and 8.5.
				power += UnityEngine.Random.Range(0.5f, 1f) * System.Math.Abs(PlayerManager.getInstance().getPlayerPos() - _curPos);
			} else {
				power = UnityEngine.Random.Range(5f, 8.5f);
			}
		}
	}
	
	public object getAllCostTime(object v)
	{
		// The result is a number unless v equals "String", in which case Utils.timeToString
		// formats the same sum.
		if (!(isComplete()))
			_costTime = PlayerManager.getInstance().getCurTime();
		return !@"String".Equals(v) ? (object) (_totalTime + _costTime) : Utils.timeToString(_totalTime + _costTime);
	}
	
	public bool isComplete()
	{
		return curRound == (Constant.TOTAL_ROUND + 1);
	}
	
	public float getCostTime()
	{
		float result;
		// Equal values return _totalTime. A larger _costTime is first added into _totalTime, so 10
		// and 12 give 22. Otherwise _totalTime is returned unchanged.
		if (_totalTime == _costTime) {
			result = _totalTime;
		} else {
			if (!(_totalTime >= _costTime)) {
				_totalTime += _costTime;
			}
			result = _totalTime;
		}
		return result;
	}
	
	private void  Update()
	{
		getController();
	}
	
	private void  adjustAIPosition()
	{
		if (!_grounded) {
			airTime += UnityEngine.Time.deltaTime;
		}
		UnityEngine.Debug.Log(airTime);
	}
	
	/** 完成任务 **/
	private void  missionComplete()
	{
		// Clearing _start lets the rider coast to a stop. Only the player's finish is reported to
		// PlayerManager.
		_start = false;
		if (_transform.tag == Constant.PLAYER_TAG) {
			print(@"玩家完成游戏.");
			PlayerManager.getInstance().playerCompleteMission(this);
		} else if (_transform.tag == Constant.ENEMY_TAG) {
			print(@"AI完成游戏.");
		}
	}
	
	public void  playAniAndSnd(bool isWin)
	{
		_motor.animation.Play(@"complete");
		// A loss, or a win without winSnd, plays lostSnd if it is set.
		if (isWin && winSnd) {
			winSnd.Play();
		} else if (lostSnd) {
			lostSnd.Play();
		}
	}
		
	private void  getController()
	{
		// While paused, no force is applied, and the player's engine sound is stopped.
		if (PlayerManager.getInstance().isPause) {
			if (!isAI)
				stopEngineSound();
			return ;
		}
		//计算赛车的速度
		if (_start) {
			// Speed rises 0.005 per frame while started, so it reaches the 1.8 cap after 360
			// frames. Once stopped it falls 0.01 per frame, and at 0 the method returns before
			// applying forces.
			speed = speed + 0.005f;
		} else {
			speed = speed - 0.01f;
			if (!(speed > 0)) {
				speed = 0;
				return ;
			}
		}
		float deSpeed = _deSpeed;
		if (_transform.rigidbody.useGravity)
			_transform.rigidbody.AddForce(new UnityEngine.Vector3(0, - 2, 0), UnityEngine.ForceMode.VelocityChange);
		float pitchAngle;
		UnityEngine.Vector3 localEulerAngles;
		float nextPointDir;
		float maxRotateAngle;
		if (isAI) {
			// The target is taken at the rider's own height, so nextPointDir is the sideways share
			// of the direction, from -1 to 1. It gives up to 30 degrees of lean and up to 15
			// degrees of yaw per frame.
			UnityEngine.Vector3 dir_1 = _transform.InverseTransformPoint(new UnityEngine.Vector3(_nextPoint.x, _transform.position.y, _nextPoint.z));
			nextPointDir = dir_1.x / dir_1.magnitude;
			localEulerAngles = _transform.localEulerAngles;
			localEulerAngles.z = - nextPointDir * 30;
			localEulerAngles.y = localEulerAngles.y + nextPointDir * 15;
			_transform.localEulerAngles = localEulerAngles;
		} else {
			switch (UnityEngine.Application.platform){
				case UnityEngine.RuntimePlatform.Android:
					// On Android, tilt steers and exactly one touch accelerates. Elsewhere, the
					// horizontal axis times 0.4 steers and the up arrow accelerates.
					h = - UnityEngine.Input.acceleration.y;
					isAcc = UnityEngine.Input.touchCount == 1;
					break;
				default:
					h = UnityEngine.Input.GetAxis(@"Horizontal") * 0.4f;
					isAcc = UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow);
					break;
			}
			// horiz keeps the raw value, while h is clamped to the range -1 to 1 below.
			horiz = h;
			if (!(h < 1)) {
				h = 1;
			}
			if (!(h > - 1)) {
				h = - 1;
			}
			localEulerAngles = _transform.localEulerAngles;
			//最大的旋转角度
			maxRotateAngle = 60f;
			localEulerAngles.z = - h * maxRotateAngle;
			localEulerAngles.y = localEulerAngles.y + h * 2;
			// In NO_LIMIT missions, a yaw between 60 and 330 degrees (the side through 180) is
			// turned back by 3h. So the net turn there is -h instead of +2h.
			if (Constant.MISSION_TYPE == Constant.NO_LIMIT_MISSION) {
				if ((localEulerAngles.y > 60) && (localEulerAngles.y < 180)) {
					localEulerAngles.y = localEulerAngles.y - h * 3;
				}
				if ((localEulerAngles.y < 330) && (localEulerAngles.y > 180)) {
					localEulerAngles.y = localEulerAngles.y - h * 3;
				}
			}
			_transform.eulerAngles = localEulerAngles;
		}
		//先保持y轴不动，调整x轴的角度，达到车头抬起效果
		forward = 0;
		// forward is the sign of the heading's world z, and the pitch is measured along z. A
		// heading with z exactly 0 gets pitch 0.
		if (!(_transform.forward.z <= 0))
			forward = 1;
		else if (!(_transform.forward.z >= 0))
			forward = - 1;
		UnityEngine.Vector3 headPoint = Utils.getHeight(_transform.position, forward);
		UnityEngine.Vector3 tailPoint = Utils.getHeight(_transform.position, - forward);
		if (forward == 1)
			pitchAngle = Utils.getAngleBetweenPoint(tailPoint.z, tailPoint.y, headPoint.z, headPoint.y);
		else if (forward == - 1)
			pitchAngle = Utils.getAngleBetweenPoint(headPoint.z, headPoint.y, tailPoint.z, tailPoint.y);
		else 
			pitchAngle = 0;
		// If either height sample is Vector3.zero, pitch is left unchanged and the rider is marked
		// not grounded.
		if (!(headPoint == UnityEngine.Vector3.zero) && !(tailPoint == UnityEngine.Vector3.zero)) {
			float angleX = pitchAngle * - forward;
			UnityEngine.Vector3 temp = _transform.localEulerAngles;
			temp.x = angleX;
			_transform.localEulerAngles = temp;
			_grounded = true;
		} else {
			_grounded = false;
		}
		// Speed is capped at 1.8 while accelerating and at 1 otherwise.
		if (isAcc)
			deSpeed = _maxSpeed;
		if (!(speed <= deSpeed))
			speed = deSpeed;
		UnityEngine.Vector3 targetSpeed;
		// AI forward speed is power * 4 * speed, so power 6 at speed 1 gives 24. The player uses
		// PlayerManager's speed instead, and h adds a small sideways part.
		if (isAI) 
			targetSpeed = new UnityEngine.Vector3(h, 0, power * 10 * 0.4f * speed);
		else 
			targetSpeed = new UnityEngine.Vector3(h, 0, PlayerManager.getInstance().getPlayerSpeed() * power * 10 * 0.4f);
		targetSpeed = _transform.TransformDirection(targetSpeed);
		UnityEngine.Vector3 velocity = rigidbody.velocity;
		UnityEngine.Vector3 speedChange = targetSpeed - velocity;
		// The world-space change per frame is limited to 10 on x and z, and y is zeroed so
		// vertical motion is left to gravity and the push above.
		speedChange.x = UnityEngine.Mathf.Clamp(speedChange.x, - 10, 10);
		speedChange.z = UnityEngine.Mathf.Clamp(speedChange.z, - 10, 10);
		speedChange.y = 0;
		_transform.rigidbody.AddForce(speedChange, UnityEngine.ForceMode.VelocityChange);
		if (!isAI)
			playEngineSound();
	}
		
	private void  stopEngineSound()
	{
		if (audioSource != null && audioSource.isPlaying) {
			audioSource.Stop();
		}
	}
		
	private float motorRPM;
	private float idleRPM = 500f;
	private float killEngine;
	private float killEngineSoundTimeout = 3f;
	
	private void  playEngineSound()
	{
		// rpm is 700 times the player speed, floored at 500. Pitch is 1 + (rpm - 500) / 500,
		// clamped to the range 1 to 10. For example, speed 1.5 gives rpm 1050 and pitch 2.1.
		motorRPM = (PlayerManager.getInstance().getPlayerSpeed() * 700);
		motorRPM = UnityEngine.Mathf.Max(motorRPM, idleRPM);
		if (audioSource != null) {
			float pitch = UnityEngine.Mathf.Clamp(1f + (motorRPM - idleRPM) / idleRPM, 1, 10f);
			audioSource.pitch = pitch;
			if (motorRPM > idleRPM + 1 || PlayerManager.getInstance().getPlayerSpeed() > 0) {
				if (!audioSource.isPlaying) {
					audioSource.Play();
				}
				// Sound keeps playing for 3 s after the last moving frame and stops only if speed
				// is 0 after that.
				killEngine = UnityEngine.Time.time + killEngineSoundTimeout;
			} else if (audioSource.isPlaying && UnityEngine.Time.time > killEngine && (PlayerManager.getInstance().getPlayerSpeed() == 0)) {
				audioSource.Stop();
			}
		}
	}
	
	public bool getStart()
	{
		return _start;
	}
}
