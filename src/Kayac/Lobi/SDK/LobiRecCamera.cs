/*
 * Component with no members of its own beyond what MonoBehaviour provides.
 */
using UnityEngine;

namespace Kayac.Lobi.SDK {
	public class LobiRecCamera : MonoBehaviour {
	}
}
