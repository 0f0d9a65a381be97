using UnityEngine;

public class Rotation : MonoBehaviour
{
	/// <summary>
	/// Turns the object on z by amount of a whole turn over time seconds.
	/// </summary>
	public void Rotate(float amount, float time){
		iTween.RotateBy (gameObject, iTween.Hash ("z", amount, "time", time));
	}
}
