using UnityEngine;

/// <summary>
/// Subclass of ExplosionSphereController that adds no members of its own.
/// </summary>
public class ExplosionSphereController_Extended : ExplosionSphereController {
}
