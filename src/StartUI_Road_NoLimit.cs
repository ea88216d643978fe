/*
 * Endless road for the start screen: the children road0 onward each jump ahead once they fall 40
 * units behind the player. Each one is placed _dis (18.5) past the last piece moved, so the pieces
 * leapfrog in turn.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class StartUI_Road_NoLimit : UnityEngine.MonoBehaviour
{
	private UnityEngine.Transform[] _roadArr;

	private UnityEngine.GameObject _player;

	private float _lastZ;

	private float _dis;

	public StartUI_Road_NoLimit() : base()
	{
		this._dis = 18.5f;
	}

	public virtual void Awake()
	{
		this._roadArr = new UnityEngine.Transform[this.transform.childCount];
		this._player = UnityEngine.GameObject.FindGameObjectWithTag("Player");
		int i = 0;
		while (i < this.transform.childCount)
		{
			this._roadArr[i] = this.transform.FindChild("road" + i);
			// _lastZ ends as the z of the last child, so the children are expected in rising z
			// order.
			this._lastZ = this._roadArr[i].transform.position.z;
			i++;
		}
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		int i = 0;
		while (i < this._roadArr.Length)
		{
			if (!(this._roadArr[i].transform.position.z >= this._player.transform.position.z - 40f))
			{
				UnityEngine.Vector3 position;
				position = this._roadArr[i].transform.position;
				// If the last piece is at z 100, this one moves to 118.5.
				position.z = this._lastZ + this._dis;
				this._roadArr[i].transform.position = position;
				this._lastZ = this._roadArr[i].transform.position.z;
			}
			i++;
		}
	}
}
