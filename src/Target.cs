using DG.Tweening;
using UnityEngine;

/// <summary>
/// Tweens 1 unit up from where it stands and back, half a second each way, looping forever.
/// </summary>
public class Target : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        transform.DOMoveY(transform.position.y + 1, 0.5f).SetLoops(-1, LoopType.Yoyo);
	}
}
