/*
 * Pulses the object endlessly by tweening its scale out to a uniform factor and back, with sine
 * easing.
 */
using UnityEngine;
using DG.Tweening;

public class ButtonPulse : MonoBehaviour
{
    [SerializeField] private float time = 0.5f;
    [SerializeField] private float scale = 1.1f;

    private void Start()
    {
        transform.DOScale(Vector3.one * scale, time).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }
}
