using UnityEngine;

/// <summary>
/// Moves its object with iTween: up once, or back and forth for the Dossun doors and MoveHorizon.
/// </summary>
public class Move : MonoBehaviour
{
	public void MoveUp(float amount, float time){
		iTween.MoveBy (gameObject, iTween.Hash ("y", amount, "time", time));
	}

	public void MoveUp_PingPong(float amount, float time){
		iTween.MoveBy (gameObject, iTween.Hash ("y", amount, "time", time, "looptype", iTween.LoopType.pingPong));
	}

	public void MoveLeft_PingPong(float amount, float time){
		iTween.MoveBy (gameObject, iTween.Hash ("x", amount, "time", time, "looptype", iTween.LoopType.pingPong));
	}

	public void MoveHorizon(){
		iTween.MoveBy (gameObject, iTween.Hash ("x", 3f, "time", 3f, "looptype", iTween.LoopType.pingPong));
	}
}
