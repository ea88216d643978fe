/*
 * Holds a user's name, age and height strings, set together by setUserData; hand is not set there.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class UserData : UnityEngine.MonoBehaviour
{
	public string mName;

	public string age;

	public string height;

	public string hand;

	public UserData() : base()
	{
	}

	public virtual void setUserData(string _name, string _age, string _height)
	{
		this.age = _age;
		this.height = _height;
		this.mName = _name;
	}
}
