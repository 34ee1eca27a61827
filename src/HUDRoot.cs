/*
 * Awake stores this object's GameObject in a static field that other code can read.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/HUD Root")]
public class HUDRoot:MonoBehaviour {

    public static GameObject go;

    void Awake () {
        go = gameObject;
    }
}
