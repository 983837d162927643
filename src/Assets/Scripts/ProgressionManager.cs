/*
 * Declares a memberless class whose behavior comes entirely from its Singleton base.
 */
using UnityEngine;

public class ProgressionManager : Singleton<ProgressionManager>
{
}
