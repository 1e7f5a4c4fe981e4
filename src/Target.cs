using DG.Tweening;
using UnityEngine;

/// <summary>
/// Tweens to world Y = 1 and back, half a second each way, looping forever.
/// </summary>
public class Target : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        transform.DOMoveY(1, 0.5f).SetLoops(-1, LoopType.Yoyo);
	}
}
