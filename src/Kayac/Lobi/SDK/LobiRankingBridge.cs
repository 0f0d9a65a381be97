/*
 * Exposes a static ranking-display entry point whose body does nothing when called.
 */
using UnityEngine;

namespace Kayac.Lobi.SDK {
	public class LobiRankingBridge {
		public static void PresentRanking() {
		}
	}
}
