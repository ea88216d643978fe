/*
 * A single lazily created instance holds guide-point positions and a list of registered players
 * that contains no duplicates. init must run first: it resets the player list and, when a
 * "GuiPoint" object exists, collects the positions. getPoint wraps an out-of-range index and
 * returns the position together with the index it used.
 */
using UnityEngine;

[System.Serializable]
public class GuidePointManager {
	private UnityScript.Lang.Array _pointArr ;
	private UnityScript.Lang.Array _playerArr ;
	[System.NonSerialized]
	private static  GuidePointManager _instance ;

	public virtual  void init (){
		_playerArr  = new UnityScript.Lang.Array();
		// Without a "GuiPoint" object, the point list stays null.
		if( ( GameObject.Find("GuiPoint")) ==  null  )   {
			return ;
		}
		_pointArr  = new UnityScript.Lang.Array();
		var arr  = GameObject.Find("GuiPoint");
		// Positions are read from objects found by the names Cube1, Cube2 and so on, one per child
		// of GuiPoint, so Cube1 lands at index 0.
		for( var i  = 0;i < arr.transform.childCount;i ++ )   {
			_pointArr.Push(GameObject.Find("Cube" +  (i + 1)).transform.position);
		}
	}

	public virtual  void registerPlayer ( GameObject  player  ){

		foreach( var e in _playerArr ){

			var item =  e;
			if( !( item is GameObject ) ) item = Boo.Lang.Runtime.RuntimeServices.Coerce( item , typeof(GameObject) );
			var o  = ( (GameObject)item );
			if( player ==  o   )   {
				return ;
			}
		}
		_playerArr.push(player);
	}

	public virtual  void Fresh (){
	}

	/// <summary>
	/// With 5 points, index -1 gives point 4 and index 5 gives point 0. With no points it returns a
	/// zero vector with index 0.
	/// </summary>
	public virtual  UnityScript.Lang.Array getPoint ( int  index  ){
		UnityScript.Lang.Array val  ;
		if( null ==  _pointArr || ( _pointArr.length ) ==  0 )  {
			val = new UnityScript.Lang.Array(new Vector3(0 ,  0 ,  0) ,  0);
		}else{
			if( index < 0 )  {
				index = ( ( (_pointArr.length)- 1 ));
			}
			if( index >=  _pointArr.length )  {
				index = 0;
			}
			var value  = (Vector3)_pointArr[ index ];
			val = new UnityScript.Lang.Array(value ,  index);
		}
		return val;
	}

	/// <summary>
	/// Compares only x and z, so height is ignored. An index past the end uses point 0, and with no
	/// point list the result is 0.
	/// </summary>
	public virtual  float getNextPointDis ( int  cur  ,  Vector3  pos  ){
		float val  ;
		if( null ==  _pointArr )   {
			val = 0;
		}else{
			if( cur >=  _pointArr.length )   {
				cur = 0;
			}

			var value  = (Vector3)_pointArr[ cur ];
			val = Vector2.Distance(new Vector2(pos.x ,  pos.z ) ,  new Vector2(value.x ,  value.z ));
		}
		return val;
	}

	public static  GuidePointManager getInstance (){
		if( null ==  _instance )   {
			_instance  = new GuidePointManager();
		}
		return _instance ;
	}
}
