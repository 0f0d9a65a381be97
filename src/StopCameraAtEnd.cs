/*
 * Each frame, if this object is inside the main camera's view plus a 0.1 margin, sends "PauseX" to
 * the main camera and to a second camera found by name.
 */
using UnityEngine;

public class StopCameraAtEnd : MonoBehaviour
{
		private Camera _setCamera = null;
		private float margin = 0.1f;
		private float negativeMargin;
		private float positiveMargin;
		void Start ()
		{
				if (_setCamera == null) {
						_setCamera = Camera.main;
				}
				negativeMargin = 0.0f - margin;
				positiveMargin = 1.0f + margin;
		
		}

		void Update ()
		{
				//カメラ外にオブジェクトがあるか判定　一つでもあればreturnする
				if (isOutOfScreen ()) {
				
				} else {
						//Camera停止命令
						Camera.main.SendMessage ("PauseX");
						//ステレオカメラ対応
						if (GameObject.Find ("Main Camera_Perspective") != null) {
								
								GameObject.Find ("Main Camera_Perspective").SendMessage ("PauseX");
						}
				}
		}

		bool isOutOfScreen ()
		{
				Vector3 posTemp = _setCamera.WorldToViewportPoint (this.transform.position);
				posTemp.z = this.transform.position.z;
				// Viewport space runs 0 to 1, so x = 1.05 still counts as on screen while x = 1.1
				// is out.
				if (posTemp.x <= negativeMargin || posTemp.x >= positiveMargin || posTemp.y <= negativeMargin || posTemp.y >= positiveMargin) {
						//画面外にいる
						return true;
				} else {
						//画面内にいる
						return false;
				}
	
	
		}

}
