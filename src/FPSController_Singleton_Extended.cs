/*
 * Subclass of FPSController_Singleton that adds no members of its own.
 */
using UnityEngine;

public class FPSController_Singleton_Extended : FPSController_Singleton {
    
}
