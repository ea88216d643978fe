/*
 * Spins a bike model in a selection list. Each copy's 1-based id picks its skin from textures, and
 * only the copy whose id - 1 equals Globe.list_currentIndex turns and animates.
 */
using System;
using UnityEngine;

[Serializable]
public class Roll : MonoBehaviour
{
	public int id;
	public Texture2D[] textures;
	private Transform _transform;
	// Use this for initialization
	public virtual void Start ()
	{
		_transform = gameObject.transform;
		_transform.FindChild("bike_crb").renderer.material.mainTexture = textures[id - 1];
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(Globe.list_currentIndex != id - 1)
		{
			animation.Stop();
			// Unselected bikes ease back to the identity rotation, closing deltaTime * 5 of the
			// remaining turn each frame, about 0.08 at 60 fps.
			_transform.rotation = Quaternion.Slerp(_transform.rotation,Quaternion.identity,Time.deltaTime * 5);
		}else
		{
			animation.Play();
			_transform.Rotate(0,1,0);
		}
	}
}
