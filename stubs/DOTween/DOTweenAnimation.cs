// Stand-in for DOTween Pro's DOTweenAnimation component (Demigiant): only what the game's prefabs use.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    // A scale-in animation: in Start the object's scale goes to zero, then after `delay` it tweens
    // to endValueV3 over `duration` and onComplete is invoked.
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public Vector3 endValueV3 = Vector3.one;
        public UnityEvent onComplete = new UnityEvent();

        void Start()
        {
            transform.localScale = Vector3.zero;
            DOTween.Sequence()
                .AppendInterval(delay)
                .Append(transform.DOScale(endValueV3, duration).SetEase(easeType))
                .OnComplete(() => { if (onComplete != null) onComplete.Invoke(); });
        }
    }
}
