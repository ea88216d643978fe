/*
 * A single lazily created instance drives the human player's car speed, nitrous, race timer,
 * ranking and mission result. Input handlers only set flags; Fresh applies them in a fixed order:
 * refill nitrous, update speed, then advance the timer. UpdateS assigns ranks to all registered
 * cars and periodically calls adjustPower on each of them. The game starts paused, so input and
 * the timer take effect only after onResumeClick. initGame must run before restart, mission or
 * timeout handling, because those use the GameController.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerManager {
	private UnityScript.Lang.Array _playerArr ;
	private PlayerController _player ;
	private float _speed ;
	private bool _isAcc ;
	private bool _isN2O ;
	private bool _isBreak ;
	/// <summary>
	/// Nitrous amount, refilled by 0.01 per unpaused Fresh and capped at _maxN2O (10). getN2O
	/// reports it as a fraction, so 5 gives 0.5.
	/// </summary>
	private float _N2ONum ;
	private float _maxN2O ;
	/// <summary>
	/// Speed ceiling while nitrous burns. initGame adds 0.05 per selected car index on every call,
	/// so selectCar 3 gives 1.40 after one call.
	/// </summary>
	public float N2OSpeed ;
	/// <summary>
	/// Speed ceiling when no nitrous is burning.
	/// </summary>
	public float AccSpeed ;
	private GameController _gameController ;
	public bool isPause ;
	/// <summary>
	/// True once the stop animation has played for the current standstill, so it plays only once.
	/// </summary>
	private bool _stop ;
	/// <summary>
	/// Seconds accumulated while unpaused.
	/// </summary>
	private float _time ;
	[System.NonSerialized]
	private static  PlayerManager _instance ;

	public PlayerManager (){
		_maxN2O = 10;
		N2OSpeed = 1.25f;
		AccSpeed = 1.0f;
		isPause = true;
		_stop = true;
	}

	public virtual  void onResumeClick (){
		isPause = false;
	}

	public virtual  void onRestartClick (){
		_gameController.StartCoroutine_Auto(_gameController.resetGame());
	}

	/// <summary>
	/// Ignored while paused, so held input does not build speed during a pause.
	/// </summary>
	public virtual  void onAccPress (){
		if( isPause )   {
			return ;
		}
		_isAcc = true;
		playIdleAni();
	}

	public virtual  void onAccOver (){
		_isAcc = false;
	}

	public virtual  void onPauseClick (){
		isPause = true;
	}

	public virtual  void onBreakPress (){
		_isBreak = true;
	}

	public virtual  void onBreakOver (){
		_isBreak = false;
	}

	public virtual  void onN2OPress (){
		if( isPause )   {
			return ;
		}
		_isN2O = true;
		playIdleAni();
		if( ( _N2ONum) >  0.01f )   {
		}
	}

	/// <summary>
	/// Ends both nitrous and plain acceleration and stops the fire effect.
	/// </summary>
	public virtual  void onN2OOver (){
		_isN2O = false;
		_isAcc = false;
		_player.stopFire();
	}

	public virtual  bool isN2OSpeed (){
		return _isN2O && _N2ONum >  0.01f;
	}

	 /// <summary>
	 /// While paused, speed is frozen unless the player has completed, in which case it drains 0.05
	 /// per call. Unpaused: braking drains 0.01, accelerating adds 0.005, and no input coasts down
	 /// 0.002, each floored at 0. Braking skips the ceiling and standstill checks below.
	 /// </summary>
	 void updatePlayerSpeed (){
		if( null ==  _player )   {
			return ;
		}
		if( isPause )   {
			if( _player.isComplete () )   {
				_speed -= 0.05f;
				if( _speed <  0 )   {
					_speed = 0;
				}
			}
		}else{
			if( _isBreak )   {
				_speed -= 0.01f;
				if( _speed <  0 )   {
					_speed = 0;
				}
			}else{
				var n2OSpeed  = this.AccSpeed;
				if( _isAcc )   {
					_speed += 0.005f;
				}else{
					if( _isN2O )   {
						// Burning costs 0.03 per call against the 0.01 refill in updateN2O, a net
						// loss of 0.02. A full tank of 10 therefore lasts about 500 calls before
						// control falls back to plain acceleration.
						if( ( _N2ONum) >  0.01f   )   {
							_player.playFire();
							_speed += 0.01f;
							_N2ONum -= 0.03f;
							n2OSpeed = this.N2OSpeed;
						}else{
							_player.stopFire();
							_speed += 0.005f;
							_isN2O = false;
							_isAcc = true;
						}
					}else{
						_speed -= 0.002f;
						if( _speed <  0 )   {
							_speed = 0;
						}
					}
				}
				// Above the ceiling, speed closes 10% of the gap per call instead of snapping. At
				// ceiling 1.0 and speed 1.2 it becomes 1.18, so speed eases down after nitrous
				// ends.
				if( _speed >=  n2OSpeed )   {
					_speed += ( (n2OSpeed - _speed)*0.1f );
				}

				if( _speed ==  0 )   {
					if( !_stop )   {
						playStopAni();
						_stop = true;
					}
				}else{
					_stop = false;
				}
			}
		}
	}

	 void playIdleAni (){
		if( null !=  _player )   {
			_player.playIdleAni();
		}
	}

	 void playStopAni (){
		if( null !=  _player )   {
			_player.playStopAni();
		}
	}

	/// <summary>
	/// A non-AI car becomes the player-controlled car before the duplicate scan, so the
	/// reassignment happens even when -1 is returned. A new AI car returns its 1-based position in
	/// the list; a non-AI car returns 0.
	/// </summary>
	public virtual  int addPlayer ( Transform  player  ){
		if( null ==  _playerArr )   {
			this._playerArr  = new UnityScript.Lang.Array();
		}
		if( !((PlayerController) player.GetComponent(typeof(PlayerController))).isAI )   {
			this._player  = (PlayerController)player.GetComponent(typeof(PlayerController));
        }
        for( var i  = 0;i < _playerArr.length;i ++ )   {
			if( ( _playerArr[ i ]) ==  (object)player   )   {
				return -1;
			}
			// Null entries are removed during the scan, and the entry shifted into index i is
			// checked next.
			if( ( _playerArr[ i ] as Transform) ==  null   )   {
				_playerArr.RemoveAt(i--);
			}
		}
		_playerArr.Push(player);

		Debug.Log("_playerArr.length:" +  _playerArr.length);
		return ((PlayerController)player.GetComponent(typeof(PlayerController))).isAI ? _playerArr.length : 0;
	}

	public virtual  void initGame (){

		// Requires an object named "Game" carrying a GameController.
		_gameController =  (GameController) GameObject.Find("Game").GetComponent(typeof(GameController));
		N2OSpeed += Constant.selectCar* 0.05f;
	}

	/// <summary>
	/// Only the human player's completion judges the mission; AI completions are ignored.
	/// </summary>
	public virtual  void playerCompleteMission ( PlayerController  playerController  ){
		if( playerController ==  _player )   {
			checkMission();
		}
	}

	 /// <summary>
	 /// Saves the cost time as a record before judging. A speed mission passes when the cost time
	 /// is at most missionTarget. A rank mission passes when curRank is at most missionTarget, so
	 /// with target 3 finishing 2nd passes. Other mission types only pause.
	 /// </summary>
	 void checkMission (){
		GameDataManager.getInstance().checkNewRecord(Constant.selectLevel ,  _player.getCostTime());
		var result  = false;
		isPause = true;

		var missionType =  Constant.MISSION_TYPE ;
		if( missionType ==  Constant.SPEED_MISSION )  {
			result = ( !(_player.getCostTime()> Constant.missionTarget) );
			if ( _player )   {
				_player.playAniAndSnd(result);
			}
			_gameController.StartCoroutine_Auto(_gameController.missionComplete(result));
			Debug.Log("目标时间：" +  Constant.missionTarget +  "；花费时间：" +  _player.getCostTime());
		} else if( missionType ==  Constant.RANK_MISSION )  {
			result = (  ( _player.curRank) <=  Constant.missionTarget );
			if ( _player )   {
				_player.playAniAndSnd(result);
			}
			_gameController.StartCoroutine_Auto(_gameController.missionComplete(result));
			Debug.Log("目标排名：" +  Constant.missionTarget +  "；完成排名：" +  _player.curRank);
		}
	}

	public virtual  void init (){
		initGame();
	}

	public virtual  void UpdateS (){
		getCurRank();
		rndEnemySpeed();
	}

	 /// <summary>
	 /// _time % 10 truncated is 0 during the first second of each 10-second span. At _time 20.4
	 /// every car adjusts power on each call in that second; at 15.0 none does.
	 /// </summary>
	 void rndEnemySpeed (){
		Transform t  = null;
		if( UnityScript.Lang.UnityBuiltins.parseInt(_time %10) ==  0 )   {
			for( var i  = 0;i < _playerArr.length;i ++ )   {
				var item =  _playerArr[ i ];
				if( !( item is Transform ) ) item = Boo.Lang.Runtime.RuntimeServices.Coerce( item , typeof(Transform) );
				t = ( (Transform)item );

                ((PlayerController) t.GetComponent(typeof(PlayerController))).adjustPower();
			}
		}
	}

	 /// <summary>
	 /// Compares every ordered pair (i, j) and swaps the entries when the car at i wins: finished
	 /// beats unfinished; among finished cars, lower cost time wins; otherwise more rounds, then a
	 /// higher position, then on an equal position a smaller distance to the next point.
	 /// </summary>
	 void getCurRank (){
		Transform t  = null;
		Transform a  = null;
		Transform b  = null;
		var l  = _playerArr.length;

		for( var i  = 0;i < l;i ++ )   {
			for( var j  = 0;j < l;j ++ )   {
				if( ( _playerArr[ i ] as Transform) ==  null ||  ( _playerArr[ j ] as Transform) ==  null  )   {
                    continue;
				}
				var first =  _playerArr[ i ];
				if( !( first is Transform ) ) first = Boo.Lang.Runtime.RuntimeServices.Coerce( first , typeof(Transform) );
				a = ( (Transform)first );

				var second =  _playerArr[ j ];
				if( !( second is Transform ) ) second = Boo.Lang.Runtime.RuntimeServices.Coerce( second , typeof(Transform) );
				b = ( (Transform)second );

				var playerA = (PlayerController) a.GetComponent(typeof(PlayerController));
				var playerB = (PlayerController) b.GetComponent(typeof(PlayerController));
				var swap = false;

				if( playerA.isComplete() && !playerB.isComplete() )   {
					swap = true;
				}else if( playerA.isComplete() && playerB.isComplete() )   {
					swap = playerA.getCostTime() < playerB.getCostTime();
				}else if( playerA.getRound() >  playerB.getRound() )   {
					swap = true;
				}else if( playerA.getRound() ==  playerB.getRound() )   {
					if( playerA.getCurPos() > playerB.getCurPos() )   {
						swap = true;
					}else if( playerA.getCurPos() ==  playerB.getCurPos() )   {
						swap = playerA.getNextPosDistance() < playerB.getNextPosDistance();
					}
				}

				if( swap )   {
					t = a;
					_playerArr[i] = _playerArr[j];
					_playerArr[j] = t;
				}
			}
		}
		// Rank is the list index plus one. Null entries are skipped but still take up an index.
		for( var i  = 0;i < l;i ++ )   {
			if( ( _playerArr[ i ] as Transform) ==  null   )   {
                continue;
			}
			var item =  _playerArr[ i ];
			if( !( item is Transform ) ) item = Boo.Lang.Runtime.RuntimeServices.Coerce( item , typeof(Transform) );
			a = ( (Transform)item );

			 ((PlayerController) a.GetComponent(typeof(PlayerController))).setRank(i + 1);
		}
	}

	public virtual  UnityScript.Lang.Array getPlayers (){
		return _playerArr ;
	}

	/// <summary>
	/// Nitrous is refilled before the speed update reads it.
	/// </summary>
	public virtual  void Fresh (){
		updateN2O();
		updatePlayerSpeed();
		updateTime();
	}

	 void updateTime (){
		if( isPause )   {
			return ;
		}
		// In a speed mission, reaching missionTarget pauses the game and reports failure. Because
		// it pauses, later calls return early and the failure is reported only once.
		if( Constant.MISSION_TYPE == Constant.SPEED_MISSION  &&  _time >= Constant.missionTarget   )   {
			isPause = true;
			_gameController.StartCoroutine_Auto(_gameController.missionComplete(false));
		}
		_time += Time.deltaTime;
	}

	public virtual  float getCurTime (){
		return _time ;
	}

	 void updateN2O (){
		if( isPause )   {
			return ;
		}
		_N2ONum += 0.01f;
		if( _N2ONum >= _maxN2O )   {
			_N2ONum = _maxN2O;
		}
	}

	 /// <summary>
	 /// Requires objects named "Time" and "RankT" carrying GUIText. The lap is shown 1-based as
	 /// curRound + 1.
	 /// </summary>
	 void printPlayerRank (){
		if( null ==  _player )   {
			return ;
		}
		var guiText  = GameObject.Find("Time").guiText;

		var costTime =  _player.getAllCostTime("String");
		if( !( ( costTime as string) != null ) ) costTime = Boo.Lang.Runtime.RuntimeServices.Coerce( costTime , typeof(string) );
		guiText.text = (System.String)costTime;
		GameObject.Find("RankT").guiText.text = "Lap: " + (_player.curRound + 1) + "/" + Constant.TOTAL_ROUND + "\n" + "Pos: " + _player.curRank + "/" + _playerArr.length + "\n" + "Way:" + _player.getDirection();
	}

	public virtual  bool getPlayerDirection (){
		return (_player.getDirection() );
	}

	public virtual  string getPlayerRank (){
		return _player.curRank + "/" + _playerArr.length;
	}

	public virtual  int getPlayerPos (){
		return (_player.getCurPos() );
	}

	public virtual  int getPlayerRound (){
		return (_player.getRound() );
	}

	public virtual  string getPlayerLap (){
		return _player.curRound + "/" + Constant.TOTAL_ROUND;
	}

	/// <summary>
	/// Random.Range with integer arguments returns -1 or 0. With power 10 and speed 1.0 the text is
	/// "150" or "149", and a stopped car shows 0 with no jitter.
	/// </summary>
	public virtual  string getPlayerSpeedToKm (){
		return UnityScript.Lang.UnityBuiltins.parseInt(_player.power* 15*  _speed + ( _speed <= 0 ? 0 : UnityEngine.Random.Range(-1 ,  1) )) + string.Empty;
	}

	public virtual  System.Object getPlayerCostTime ( string  v  ){
		return (_player.getAllCostTime(v) );
	}

	/// <summary>
	/// Clears speed, time and nitrous but leaves the pause and stop flags unchanged. Destroyed cars
	/// are dropped and each remaining car runs its own reset coroutine.
	/// </summary>
	public virtual  void reset (){
		_speed = 0;
		_time = 0;
		_N2ONum = 0;

		Transform t  = null;
		// Walks a copy, so removing destroyed cars leaves the walk over the rest intact.
		IEnumerator e = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(_playerArr.Slice(0, _playerArr.length));
		while( e.MoveNext() ){
			var item =  e.Current;
			if( !( item is Transform ) ) item = Boo.Lang.Runtime.RuntimeServices.Coerce( item , typeof(Transform) );
			t = ( (Transform)item );
			if( t ==  null   )   {
				_playerArr.Remove(t);
			}else{
				((PlayerController) t.GetComponent(typeof(PlayerController))).StartCoroutine_Auto(((PlayerController) t.GetComponent(typeof(PlayerController))).reset());
			}
		}
	}

	public virtual  float getPlayerSpeed (){
		return ( _speed );
	}

	/// <summary>
	/// Negative values are clamped to 0.
	/// </summary>
	public virtual  void setPlayerSpeed ( float  v  ){
		if( v <  0 )   {
			v = 0;
		}
		_speed = v;
	}

	public virtual  float getN2O (){
		return ( ( _N2ONum/ _maxN2O )) ;
	}

	public virtual  int getPlayerCount (){
		return _playerArr.length ;
	}

	/// <summary>
	/// Returns null until a non-AI car has been added.
	/// </summary>
	public virtual Component getPlayer (){
		return (  _player ) ;
	}

	public virtual  bool isN2O (){
		return _isN2O ;
	}

	public static  PlayerManager getInstance (){
		if( null ==  _instance )   {
			_instance  = new PlayerManager();
		}
		return _instance ;
	}
}
