/*
 * A single lazily created instance holds a fixed table of comma-separated car entries and keeps
 * player progress in PlayerPrefs: level records under "level_" keys, car ownership under "car"
 * plus the index, and the coin balance under "Coin". Prices come from the fourth field that
 * getCarData returns, and both checkCarIsOwn and buyCar read them. checkCarIsOwn can call buyCar
 * to grant a free car the first time it is checked.
 */
using UnityEngine;

[System.Serializable]
public class GameDataManager {
	private UnityScript.Lang.Array _carDataList ;
	[System.NonSerialized]
	private static  GameDataManager _instance ;
	
	public GameDataManager (){
		_carDataList = new string[]{"3,3,3,0","3,4,3,1250","4,4,3,2500","4,4,4,3500","4,4,4,4500","4,4,4,6666"};
	}

	/// <summary>
	/// Passing MAIN_GAME_SCENE loads that name with Constant.selectLevel appended. Any other name
	/// is loaded as given, and an empty result loads nothing.
	/// </summary>
	public virtual  void LoadScene ( string  sceneName  ){
		string name  = Constant.MAIN_GAME_SCENE;
		if( ( sceneName) ==  Constant.MAIN_GAME_SCENE  )   {
			name = ( ( Constant.MAIN_GAME_SCENE) +  Constant.selectLevel );
		}else{
			name = sceneName;
		}
		Debug.Log(sceneName +  " // LoadScene:" + name);
		if( ( name) !=  string.Empty  )   {
			Application.LoadLevel(name);
		}
	}

	public virtual  void QuitGame (){
		Adunion4Unity.Instance.closeBannerAd() ;
		Adunion4Unity.Instance.destroy() ;
		Application.Quit();
	}

	/// <summary>
	/// Lower values count as better. It returns true only when a record already exists and val is
	/// strictly smaller. The first value stored for a level returns false.
	/// </summary>
	public virtual  bool checkNewRecord ( int level  ,  float  val  ){
		if( PlayerPrefs.HasKey("level_" +  level) )  {
			var score  = PlayerPrefs.GetFloat("level_" +  level);
			if( ( val) <  score   )   {
				PlayerPrefs.SetFloat("level_" +  level ,  val );
				return true;
			}
		}else{
			PlayerPrefs.SetFloat("level_" +  level ,  val );
		}
		return false;
	}

	/// <summary>
	/// Returns -1 when no record is stored for the level.
	/// </summary>
	public virtual  float getLevelScore ( float  level  ){
		return !PlayerPrefs.HasKey("level_" +  level)  ? -1f : PlayerPrefs.GetFloat("level_" +  level);
	}

	/// <summary>
	/// Splits the entry by commas, so index 1 yields "3","4","3","1250". The table has entries at
	/// indexes 0 to 5.
	/// </summary>
	public virtual  UnityScript.Lang.Array getCarData ( int  index  ){

		var entry =  _carDataList[ index ];
		if( !( ( entry as string) != null ) ) entry = Boo.Lang.Runtime.RuntimeServices.Coerce( entry , typeof(string) );
		var text  = ( ( string)entry ).Split(new char[]{',' });
		return text;
	}

	/// <summary>
	/// A stored flag of 1 means the car is owned. With no flag, the car counts as owned only when
	/// its price is 0 and buyCar succeeds, and that purchase stores the flag for later calls.
	/// </summary>
	public virtual  bool checkCarIsOwn ( int  index  ){

		var data =  getCarData(index)[ 3 ];
		if( !( ( data as string) != null ) ) data = Boo.Lang.Runtime.RuntimeServices.Coerce( data , typeof(string) );
		var text  = ( ( string)data );
		var price  = UnityScript.Lang.UnityBuiltins.parseInt(text +  0f);
		if( PlayerPrefs.HasKey("car" +  index) )  {
			if( ( PlayerPrefs.GetInt("car" +  index) ) ==  1   )   {
				return true;
			}
		}else{
			if ( ( price) ==  0 && buyCar(index)   )   {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// With 3000 coins, index 2 (cost 2500) succeeds and leaves 500. Index 3 (cost 3500) returns
	/// false and changes nothing.
	/// </summary>
	public virtual  bool buyCar ( int  index  ){

		var data =  getCarData(index)[ 3 ];
		if( !( ( data as string) != null ) ) data = Boo.Lang.Runtime.RuntimeServices.Coerce( data , typeof(string) );
		var text  = ( ( string)data );
		var cost  = UnityScript.Lang.UnityBuiltins.parseInt(text);
		Debug.Log("BuyCar..." +  getPlayerCoin() +  " Cost:" + cost);
		int val ;
		if( ( getPlayerCoin ()) >=  cost   )   {
			Debug.Log("BuySuccess! ");
			PlayerPrefs.SetInt("Coin" ,  ( ( PlayerPrefs.GetInt("Coin") - cost ) ));
			PlayerPrefs.SetInt("car" +  index ,  1 );
			val  = 1;
		}else{
			val  = 0;
		}
		return (  ( val) !=  0 );
	}

	public virtual  int getPlayerCoin (){
		return (PlayerPrefs.GetInt("Coin") );
	}

	public static  GameDataManager getInstance (){
		if( null ==  _instance )   {
			_instance  = new GameDataManager();
		}
		return _instance ;
	}
}
